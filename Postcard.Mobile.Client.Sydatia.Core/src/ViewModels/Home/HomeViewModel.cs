/*
 * Runs the terms-of-use check on the home screen: the commands call the verification service, and
 * the service calls back through this view model as its delegate. Each callback pushes onto a
 * private subject, which the view observes through a read-only stream. The view uses these streams
 * to show alerts, open the terms, react to a refusal or continue.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;

public class HomeViewModel : BaseRxViewModel, IUserProfileVerificationServiceDelegate
{
    /// <summary>
    /// Subjects are hot and do not replay, so a callback raised before the view subscribes is lost.
    /// </summary>
    private readonly Subject<Unit> _showAlertAcceptCGU = new();
    private readonly Subject<Unit> _showAlertNeedUpdateProfile = new();
    private readonly Subject<string> _consultCGU = new();
    private readonly Subject<Unit> _refused = new();
    private readonly Subject<Unit> _continueAction = new();

    public HomeViewModel(IUserProfileVerificationService cguAcceptanceService, ICookieStore cookieStore)
    {
        ArgumentNullException.ThrowIfNull(cguAcceptanceService, nameof(cguAcceptanceService));
        ArgumentNullException.ThrowIfNull(cookieStore, nameof(cookieStore));
        CookieStore = cookieStore;
        CguAcceptanceService = cguAcceptanceService;
        // Set before any command can run, so callbacks raised during a check already have a
        // receiver.
        CguAcceptanceService.Delegate = this;

        CheckCguAcceptance = ReactiveCommand.CreateFromTask(CheckCguAcceptanceAsync);
        AcceptCgu = ReactiveCommand.CreateFromTask(AcceptCguAsync);
        RefuseCgu = ReactiveCommand.CreateFromTask(RefuseCguAsync);
    }    

    public ReactiveCommand<Unit, Unit> AcceptCgu { get; }
    public ReactiveCommand<Unit, Unit> RefuseCgu { get; }
    public ReactiveCommand<Unit, Unit> CheckCguAcceptance { get; }

    /// <summary>
    /// AsObservable hides the subject, so subscribers cannot push values themselves.
    /// </summary>
    public IObservable<Unit> ShowAlertAcceptCGU => _showAlertAcceptCGU.AsObservable();
    public IObservable<Unit> ShowAlertNeedUpdateProfile => _showAlertNeedUpdateProfile.AsObservable();
    public IObservable<string> ConsultCGU => _consultCGU.AsObservable();
    public IObservable<Unit> Refused => _refused.AsObservable();
    public IObservable<Unit> ContinueAction => _continueAction.AsObservable();
    
    private IUserProfileVerificationService CguAcceptanceService { get; }
    private ICookieStore CookieStore { get; }

    public void OnShouldShowAlertAcceptCGU()
    {
        _showAlertAcceptCGU.OnNext(Unit.Default);
    }
    
    public void OnShouldShowAlertNeedUpdateProfile()
    {
        _showAlertNeedUpdateProfile.OnNext(Unit.Default);
    }

    public void OnContinue()
    {
        _continueAction.OnNext(Unit.Default);
    }

    /// <summary>
    /// Passes the terms address from the service to the view unchanged.
    /// </summary>
    public void OnConsultCGU(string cguUrl)
    {
        _consultCGU.OnNext(cguUrl);
    }
    
    public void OnRefused()
    {
        _refused.OnNext(Unit.Default);
    }
    
    private Task CheckCguAcceptanceAsync(CancellationToken cancellationToken)
    {
        return CguAcceptanceService.UserProfileVerificationAsync();
    }
    
    private Task AcceptCguAsync(CancellationToken cancellationToken)
    {
        return CguAcceptanceService.AcceptCGUAsync();
    }
    
    /// <summary>
    /// Cookies are cleared only after the service finishes the refusal; if OnRefuseAsync throws,
    /// the cookie store is left untouched and the command reports the error.
    /// </summary>
    private async Task RefuseCguAsync()
    {
        await CguAcceptanceService.OnRefuseAsync();
        await CookieStore.ClearAsync();
    }
}
