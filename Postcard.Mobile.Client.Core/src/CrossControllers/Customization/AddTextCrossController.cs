/*
 * Finds which entry of a sectioned color list matches the view model's selected color. It stores
 * that entry as the selected item and reports its section and row to a weakly held delegate. The
 * controller registers itself as the view model's delegate whenever a new view model is assigned,
 * so a view model must be set before RetrieveSelectedColor runs.
 */
using System;
using Postcard.Mobile.Client.Core.Delegate.Customization;
using Postcard.Mobile.Client.Core.Services;
using Postcard.Mobile.Client.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Core.CrossControllers.Customization
{
    public class AddTextCrossController
        : BaseCrossController<AddTextViewModel>
        , IAddTextViewModelDelegate
    {
        #region Underlying variables
        /// <summary>
        /// Held weakly so this controller does not keep its delegate alive; the getter yields null
        /// once the target is collected or before any set.
        /// </summary>
        private System.WeakReference<IAddTextCrossControllerDelegate> _weakDelegate;
        #endregion Underlying variables

        #region Computed properties

        IDispatcherHelper DispatcherHelper { get; }

        #endregion Computed properties

        #region Constructor
        public AddTextCrossController(IDispatcherHelper dispatcherHelper)
        {
            DispatcherHelper = dispatcherHelper;
        }
        #endregion Constructor

        public IAddTextCrossControllerDelegate Delegate
        {
            get
            {
                IAddTextCrossControllerDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new System.WeakReference<IAddTextCrossControllerDelegate>(value);
            }
        }

        public override AddTextViewModel ViewModel
        {
            set
            {
                if (ViewModel == value) return;

                if (ViewModel != null)
                {
                    ViewModel.Delegate = null;
                }

                // Assigning null only detaches the current view model; base.ViewModel keeps its
                // old value.
                if (value == null) return;
                base.ViewModel = value;

                ViewModel.Delegate = this;
            }
            get => base.ViewModel;
        }

        public void RetrieveSelectedColor()
        {
            int colorToSelect = ViewModel.SelectedColor.ToArgb();
            // An ARGB value of 0 counts as no selection and falls back to the first color of the
            // first section, which must exist.
            if (colorToSelect == 0)
            {
                colorToSelect = ViewModel.Colors[0][0].Color.ToArgb();
            }

            var sectionIndex = 0;
            var rowIndex = 0;
            AddTextItemViewModel result = null;

            foreach (var section in ViewModel.Colors)
            {
                rowIndex = 0;
                foreach (var color in section)
                {
                    if (color.Color.ToArgb() == colorToSelect)
                    {
                        result = color;
                        break;
                    }
                    rowIndex++;
                }

                if (result is not null)
                {
                    break;
                }
                sectionIndex++;
            }

            ViewModel.SelectedItem = result;
            // The lambda reads sectionIndex and rowIndex after both loops end, so a match at the
            // second row of the first section sends (0, 1); with no match SelectedItem is set to
            // null.
            DispatcherHelper.CheckBeginInvokeOnUI(() => Delegate?.SelectItemAt(sectionIndex, rowIndex));
        }
    }
}
