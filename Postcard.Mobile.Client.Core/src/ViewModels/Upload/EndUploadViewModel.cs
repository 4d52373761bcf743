namespace Postcard.Mobile.Client.Core.ViewModels.Upload
{
    using System;
    using System.Collections.Generic;
    using System.Reactive;
    using Postcard.Mobile.Client.Core.Delegate.Upload;
    using Postcard.Mobile.Client.Core.LocalizedModel.Upload;
    using Postcard.Mobile.Client.Core.Models;
    using ReactiveUI;
    using ReactiveUI.Fody.Helpers;
    using System.Runtime.Serialization;

    /// <summary>
    /// End upload view model.
    /// </summary>
    [DataContract]
    public class EndUploadViewModel : BaseRxViewModelLocalized<EndUploadLocalizedModel>
    {
        /// <summary>
        /// The weak delegate.
        /// </summary>
        private WeakReference<IEndUploadViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Gets or sets the card ids.
        /// </summary>
        /// <value>The card ids.</value>
        [DataMember]
        public List<int> CardIds { get; set; }

        /// <summary>
        /// Gets or sets the state of the payment.
        /// </summary>
        /// <value>The state of the payment.</value>
        [DataMember]
        public PaymentState PaymentState { get; set; }

        /// <summary>
        /// Gets or sets the credits.
        /// </summary>
        /// <value>The credits.</value>
        [DataMember]
        public double Credits { get; set; }

        /// <summary>
        /// Gets or sets the order identifier.
        /// </summary>
        /// <value>The order identifier.</value>
        [DataMember]
        public string OrderId { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the identifier phone.
        /// </summary>
        /// <value>The identifier phone.</value>
        [DataMember]
        public string PhoneId { get; set; }

        /// <summary>
        /// Gets or sets the new identifier phone.
        /// </summary>
        /// <value>The new identifier phone.</value>
        [DataMember]
        public string NewPhoneId { get; set; }

        /// <summary>
        /// Gets or sets the sub title.
        /// </summary>
        /// <value>The sub title.</value>
        [IgnoreDataMember]
        [Reactive]
        public string SubTitle { get; set; }

        /// <summary>
        /// Gets or sets the main title.
        /// </summary>
        /// <value>The main title.</value>
        [IgnoreDataMember]
        [Reactive]
        public string MainTitle { get; set; }

        /// <summary>
        /// Sets the delegate.
        /// </summary>
        /// <value>The delegate.</value>
        [IgnoreDataMember]
        public IEndUploadViewModelDelegate Delegate
        {
            private get
            {
                IEndUploadViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<IEndUploadViewModelDelegate>(value);
            }
        }

        /// <summary>
        /// Gets the resend card command.
        /// </summary>
        /// <value>The resend card command.</value>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> ResendCardCommand => ReactiveCommand.Create(() =>
        {
            this.Delegate?.OnResendCard(this);
        });

        /// <summary>
        /// Gets the rating app command.
        /// </summary>
        /// <value>The rating app command.</value>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> RatingAppCommand => ReactiveCommand.Create(Delegate.RatingAppCommand);

        /// <summary>
        /// Gets the check payment process command.
        /// </summary>
        /// <value>The check payment process command.</value>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> CheckPaymentProcessCommand => ReactiveCommand.Create(() =>
        {
            this.Delegate?.OnCheckPaymentProcess(this);
        });
        
        public ReactiveCommand<Unit, Unit> ShareOnFacebookCommand => ReactiveCommand.Create(() =>
        {
            this.Delegate?.OnShareOnFacebookButtonTapped(this);
        });
    }
}
