/*
 * Relays button clicks from an alert view model to a weakly held controller delegate. Assigning
 * ViewModel detaches the old model from this controller and registers this controller on the new
 * one. Each of the two click callbacks then forwards to the matching delegate method, but only
 * while the delegate is still alive.
 */
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;

namespace Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Alert;

public class AlertCrossController<TAlertViewModel> : BaseCrossController<TAlertViewModel>, IAlertViewModelDelegate where TAlertViewModel: AlertViewModel
{
    private WeakReference<IAlertCrossControllerDelegate> _weakDelegate;

    public IAlertCrossControllerDelegate Delegate
    {
        get
        {
            IAlertCrossControllerDelegate @delegate = null;
            _weakDelegate?.TryGetTarget(out @delegate);
            return @delegate;
        }
        set => _weakDelegate = new(value);
    }

    public override TAlertViewModel ViewModel
    {
        get => base.ViewModel;
        set
        {
            if (this.ViewModel == value)
            {
                return;
            }

            if (this.ViewModel is not null)
            {
                ViewModel.Delegate = null;
            }

            // A null value detaches the current model but returns before base.ViewModel is
            // assigned, so the getter still returns the old model.
            if (value == null) return;
            base.ViewModel = value;
            ViewModel.Delegate = this;
        }
    }

    #region IAlertViewModelDelegate

    public void OnActionClick(AlertViewModel viewModel)
    {
        this.Delegate?.ActionClicked();
    }

    public void OnActionTwoClick(AlertViewModel viewModel)
    {
        this.Delegate?.ActionTwoClicked();
    }

    #endregion
}

public class AlertCrossController : AlertCrossController<AlertViewModel>
{
}
