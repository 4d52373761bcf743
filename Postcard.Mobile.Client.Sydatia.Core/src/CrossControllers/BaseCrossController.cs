/*
 * Base types for controllers that pair a view model with a platform-side handler. The non-generic
 * root exposes a Close event, raised through OnClose. One generic layer adds a settable ViewModel.
 * The other also holds a parameter model whose setter calls the abstract Initialize whenever a
 * different instance is assigned.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers;

public class BaseCrossController
{       
    public event EventHandler Close;
    protected virtual void OnClose() => Close?.Invoke(this, EventArgs.Empty);
}

public class BaseCrossController<TViewModel> : BaseCrossController
{
    #region - Properties, Variables -
    public virtual TViewModel ViewModel { get; set; }

        #endregion
    }

    public abstract class BaseCrossController<TViewModel, TParameterModel> : BaseCrossController
        where TParameterModel : class
    {
        #region - Properties, Variables -
        private TParameterModel _parameterModel;
        public virtual TViewModel ViewModel { get; set; }
        public virtual TParameterModel ParameterModel
        {
            get => _parameterModel;
            set
            {
                // With the class constraint this is a reference comparison, so assigning the same
                // instance again skips Initialize, while assigning null over a non-null value
                // still calls Initialize(null).
                if (value == _parameterModel)
                    return;
                _parameterModel = value;
                Initialize(_parameterModel);
            }
        }
        #endregion

        #region - Constructors -
        protected BaseCrossController() { }
        #endregion

        #region - Actions -
        public abstract void Initialize(TParameterModel parameterModel);
    #endregion
}
