/*
 * AddTextCrossController attaches itself as delegate to an AddTextViewModel and finds the view
 * model's currently selected colour in its sectioned colour grid. It then asks the view, on the UI
 * thread, to select that section and row.
 */
using AutoMapper;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Services;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization
{
	public class AddTextCrossController : BaseCrossController<AddTextViewModel>, IAddTextViewModelDelegate
	{
		/// <summary>
		/// Weak, so the controller never keeps its view delegate alive; the getter returns null if
		/// it was never set or has been collected.
		/// </summary>
		WeakReference<IAddTextCrossControllerDelegate> _weakDelegate;
		IDispatcherHelper DispatcherHelper { get; }

		public AddTextCrossController(IDispatcherHelper dispatcherHelper)
		{
			DispatcherHelper = dispatcherHelper;
		}

		public IAddTextCrossControllerDelegate Delegate
		{
			get
			{
				IAddTextCrossControllerDelegate target = null;
				_weakDelegate?.TryGetTarget(out target);
				return target;
			}
			set
			{
				_weakDelegate = new WeakReference<IAddTextCrossControllerDelegate>(value);
			}
		}

		public override AddTextViewModel ViewModel
		{
			get
			{
				return base.ViewModel;
			}
			set
			{
				// Equal assignments return early, so the delegate is neither detached nor
				// reattached.
				if (ViewModel == value)
				{
					return;
				}
				if (ViewModel != null)
				{
					ViewModel.Delegate = null;
				}

				if (value == null)
				{
					return;
				}

				// Once a non-null view model is stored, this controller becomes its delegate.
				base.ViewModel = value;
				ViewModel.Delegate = this;
			}
		}

		public void RetrieveSelectedColor()
		{
			int argb = ViewModel.SelectedColor.ToArgb();
			// An ARGB of 0 is treated as no selection and falls back to the first colour of the
			// first section.
			if (argb == 0)
			{
				argb = ViewModel.Colors[0][0].Color.ToArgb();
			}

			int sectionIndex = 0;
			int rowIndex = 0;

			AddTextItemViewModel selectedItem = null;
			// Scans sections in order and stops at the first item with the same ARGB. For example,
			// with [[red, blue], [green]] and green selected, the result is section 1, row 0. If
			// nothing matches, SelectedItem becomes null.
			foreach (var section in ViewModel.Colors)
			{
				rowIndex = 0;
				foreach (var item in section)
				{
					if (item.Color.ToArgb() == argb)
					{
						selectedItem = item;
						break;
					}
					rowIndex++;
				}

				if (selectedItem != null)
				{
					break;
				}

				sectionIndex++;
			}

			ViewModel.SelectedItem = selectedItem;

			// The lambda captures the final indices, and the delegate call runs on the UI thread
			// through the dispatcher helper.
			DispatcherHelper.CheckBeginInvokeOnUI(() =>
			{
				Delegate?.SelectItemAt(sectionIndex, rowIndex);
			});
		}
	}
}
