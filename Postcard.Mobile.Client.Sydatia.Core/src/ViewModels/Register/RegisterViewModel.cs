/*
 * Holds the state of a registration form: reactive fields for user details, password, birth date
 * and terms acceptance, plus one error string per field. The constructor derives BirthdayFormatted
 * from BirthDate and wires Email, Password and ConfirmPassword so that editing one clears its
 * error. Two commands forward clicks to a weakly held delegate and do nothing when it is gone.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Globalization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Register;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Register;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Register
{
    public class RegisterViewModel : BaseRxViewModelLocalized<RegisterLocalizedModel>
    {
        private WeakReference<IRegisterViewModelDelegate> _weakDelegate;

        readonly ObservableAsPropertyHelper<string> _birthdayFormatted;

        public IRegisterViewModelDelegate Delegate
        {
            private get
            {
                // Yields null when unset or collected; both commands use null-conditional calls,
                // so they then do nothing.
                IRegisterViewModelDelegate w = null;
                _weakDelegate?.TryGetTarget(out w);
                return w;
            }
            set => _weakDelegate = new WeakReference<IRegisterViewModelDelegate>(value);
        }

        public RegisterViewModel()
        {
            // For example, 1 January 1980 becomes 01/01/1980, a null BirthDate yields null, and
            // the invariant culture keeps the slashes whatever the device culture is.
            this.WhenAnyValue(vm => vm.BirthDate)
                .Select(d =>
                {
                    var dateFormat = "dd/MM/yyyy";
                    return d?.ToString(dateFormat, CultureInfo.InvariantCulture);
                }).ToProperty(this, nameof(BirthdayFormatted), out _birthdayFormatted);
            ConfigureBindings();
        }

        private void ConfigureBindings()
        {
            // WhenAnyValue also emits the current value on subscribe, so these errors are cleared
            // at construction too; the first-name, last-name and terms errors are not cleared
            // here.
            this.WhenAnyValue(x => x.Email).Subscribe(value => EmailError = null);
            this.WhenAnyValue(x => x.Password).Subscribe(value => PasswordError = null);
            this.WhenAnyValue(x => x.ConfirmPassword).Subscribe(value => ConfirmPasswordError = null);
        }

        /// <summary>
        /// A missing delegate yields a completed task, so the command finishes without doing
        /// anything.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ConnectClickCommand => ReactiveCommand.CreateFromTask(() => Delegate?.OnConnectClickAsync() ?? Task.CompletedTask);

        public ReactiveCommand<Unit, Unit> ConsultCguClickCommand => ReactiveCommand.Create(() => Delegate?.OnConsultCguClick());

        public string BirthdayFormatted => _birthdayFormatted.Value;

        [Reactive]
        public string Email { get; set; }
        [Reactive]
        public string Password { get; set; }
        [Reactive]
        public string ConfirmPassword { get; set; }
        [Reactive]
        public DateTime? BirthDate { get; set; }
        [Reactive]
        public bool IsLoading { get; set; }
        [Reactive]
        public string Firstname { get; set; }
        [Reactive]
        public string Lastname { get; set; }

        public DateTime DefaultBirthday => new DateTime(1980, 1, 1);

        public string UrlCgu => LocalizedModel.UrlCgu;
        [Reactive]
        public bool CguAcceptance { get; set; }

        [Reactive]
        public string FirstnameError { get; set; }
        [Reactive]
        public string LastnameError { get; set; }
        [Reactive]
        public string EmailError { get; set; }
        [Reactive]
        public string PasswordError { get; set; }
        [Reactive]
        public string ConfirmPasswordError { get; set; }
        [Reactive]
        public string CguAcceptanceError { get; set; }
    }
}
