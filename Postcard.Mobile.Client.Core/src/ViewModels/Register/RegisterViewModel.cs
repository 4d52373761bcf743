/*
 * Holds the registration form state: names, credentials, birth date, terms acceptance and one
 * error string per field. The constructor derives BirthdayFormatted from BirthDate and wires the
 * email and password errors to clear whenever their input changes. The connect and terms commands
 * forward to a delegate held through a weak reference, so this view model does not keep the
 * delegate alive.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Postcard.Mobile.Client.Core.Delegate.Register;
using Postcard.Mobile.Client.Core.LocalizedModel.Register;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Register;

public class RegisterViewModel : BaseRxViewModelLocalized<RegisterLocalizedModel>
{
    private readonly ObservableAsPropertyHelper<string?> _birthdayFormatted;
    /// <summary>
    /// Starts with no target, so Delegate reads as null until one is assigned.
    /// </summary>
    private WeakReference<IRegisterViewModelDelegate> _weakDelegate = new(null!);

    public IRegisterViewModelDelegate? Delegate
    {
        private get
        {
            IRegisterViewModelDelegate? realDelegate = null;
            // realDelegate stays null when the target was never set or has been collected.
            _weakDelegate?.TryGetTarget(out realDelegate);
            return realDelegate;
        }
        set => _weakDelegate = new WeakReference<IRegisterViewModelDelegate>(value!);
    }

    public RegisterViewModel()
    {
        _birthdayFormatted = this.WhenAnyValue(vm => vm.BirthDate)
            .Select(d =>
            {
                var format = "dd/MM/yyyy";
                // For example, 5 March 1990 gives "05/03/1990", and a null date gives null. The
                // invariant culture keeps "/" as the separator whatever the device culture is.
                return d?.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
            })
            .ToProperty(this, nameof(BirthdayFormatted));

        ConfigureBindings();
    }
    
    private void ConfigureBindings()
    {
        // WhenAnyValue also emits the current value on subscription, so these errors are cleared
        // once at construction too.
        this.WhenAnyValue(vm => vm.Email).Subscribe(_ => EmailError = null);
        this.WhenAnyValue(vm => vm.Password).Subscribe(_ => PasswordError = null);
        this.WhenAnyValue(vm => vm.ConfirmPassword).Subscribe(_ => ConfirmPasswordError = null);
    }

    public ReactiveCommand <Unit, Unit> ConnectClickCommand =>
        ReactiveCommand.CreateFromTask(() => Delegate?.OnConnectClickAsync()!);

    /// <summary>
    /// The null-conditional call skips the handler when no delegate is attached.
    /// </summary>
    public ReactiveCommand<Unit, Unit> ConsultCguClickCommand =>
        ReactiveCommand.Create(() => Delegate?.OnConsultCguClick());

    public string? BirthdayFormatted => _birthdayFormatted.Value;

    [Reactive]
    public string? Email { get; set; }

    [Reactive]
    public string? Password { get; set; }

    [Reactive]
    public string? ConfirmPassword { get; set; }

    [Reactive]
    public DateTime? BirthDate { get; set; }

    [Reactive]
    public bool IsLoading { get; set; }

    [Reactive]
    public string? Firstname { get; set; }

    [Reactive]
    public string? Lastname { get; set; }

    public DateTime DefaultBirthday => new DateTime(1980,1,1);

    /// <summary>
    /// Read from the localized model on every access and not raised as a change.
    /// </summary>
    public string? UrlCgu => LocalizedModel.UrlCgu;

    [Reactive]
    public bool CguAcceptance { get; set; }

    /// <summary>
    /// Unlike the email and password errors, the name and terms errors are not reset by
    /// ConfigureBindings when their field changes.
    /// </summary>
    [Reactive]
    public string? FirstnameError { get; set; }

    [Reactive]
    public string? LastnameError { get; set; }

    [Reactive]
    public string? EmailError { get; set; }

    [Reactive]
    public string? PasswordError { get; set; }

    [Reactive]
    public string? ConfirmPasswordError { get; set; }

    [Reactive]
    public string? CguAcceptanceError { get; set; }
}
