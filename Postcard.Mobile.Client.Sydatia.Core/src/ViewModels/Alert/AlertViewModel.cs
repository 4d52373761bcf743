/*
 * Defines the alert view model and its preset variants. The base class holds the title, message,
 * icon and up to two action types, and turns each action type into a localized button label unless
 * an explicit label was stored. It also forwards button taps to a weakly held delegate. Each
 * subclass only fills these members in its constructor from LocalizedModel, so LocalizedModel must
 * already be usable when a subclass constructor body runs. Data members are marked for
 * data-contract serialization, while the commands are excluded and are rebuilt on every read.
 */
using System.Reactive;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Alert;
using ReactiveUI;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Alert;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert
{
    [DataContract]
    public class AlertViewModel : BaseRxViewModelLocalized<AlertLocalizedModel>
    {
        #region Delegate

        /// <summary>
        /// Weak reference so the alert does not keep its delegate alive; it stays null until
        /// Delegate is first assigned.
        /// </summary>
        private System.WeakReference<IAlertViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Only the setter is public. The private getter returns null when the delegate was never
        /// set, was set to null or has been collected, and in each of those cases both commands do
        /// nothing.
        /// </summary>
        public IAlertViewModelDelegate Delegate
        {
            private get
            {
                IAlertViewModelDelegate result = null;
                // The null-conditional skips TryGetTarget before the first assignment, leaving
                // result null.
                this._weakDelegate?.TryGetTarget(out result);
                return result;
            }
            // Each assignment replaces the previous reference rather than adding a second
            // delegate.
            set => this._weakDelegate = new System.WeakReference<IAlertViewModelDelegate>(value);
        }

        #endregion

        #region Data members

        [DataMember]
        public string Id
        {
            get;
            set;
        }
        
        [DataMember]
        public string Title
        {
            get;
            set;
        }
        
        [DataMember]
        public string Message
        {
            get;
            set;
        }
        
        [DataMember]
        public string IconName
        {
            get;
            set;
        }
        
        /// <summary>
        /// Drives the first button's label through AlertTitleForType whenever _actionOneTitle is
        /// null.
        /// </summary>
        [DataMember]
        public AlertActionType AlertActionOneType
        {
            get;
            set;
        }
        
        [DataMember]
        public AlertActionType AlertActionTwoType
        {
            get;
            set;
        }
        
        /// <summary>
        /// Explicit label that overrides the type-based one; it is serialized with the public
        /// members, so a restored alert keeps the custom text.
        /// </summary>
        [DataMember]
        protected string _actionOneTitle
        {
            get;
            set;
        }
        
        [DataMember]
        protected string _actionTwoTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on each read. For example, with _actionOneTitle null and AlertActionOneType Yes
        /// it returns LocalizedModel.Yes. Because ?? only replaces null, a stored empty string is
        /// kept as the label.
        /// </summary>
        public virtual string ActionOneTitle => this._actionOneTitle ?? this.AlertTitleForType(this.AlertActionOneType);
        
        public virtual string ActionTwoTitle => this._actionTwoTitle ?? this.AlertTitleForType(this.AlertActionTwoType);
            
        /// <summary>
        /// Maps each listed action type to the matching localized string; any value not listed
        /// falls through the switch and yields an empty label.
        /// </summary>
        private string AlertTitleForType(AlertActionType type) {
            switch (type)
            {
                case AlertActionType.Ok:
                    return this.LocalizedModel.Ok;
                case AlertActionType.Continue:
                    return this.LocalizedModel.Continue;
                case AlertActionType.Yes:
                    return this.LocalizedModel.Yes;
                case AlertActionType.No:
                    return this.LocalizedModel.No;
                case AlertActionType.Close:
                    return this.LocalizedModel.Close;
                case AlertActionType.Cancel:
                    return this.LocalizedModel.Cancel;
                case AlertActionType.Retry:
                    return this.LocalizedModel.Retry;
                case AlertActionType.Consult:
                    return this.LocalizedModel.Consult;
                case AlertActionType.Settings:
                    return this.LocalizedModel.Settings;
                case AlertActionType.DeleteMyAccount:
                    return this.LocalizedModel.DeleteMyAccount;
                case AlertActionType.ChangeAccount:
                    return this.LocalizedModel.ChangeAccount;
            }
            
            return string.Empty;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Expression-bodied, so every read creates a new command instance. The command passes the
        /// alert itself to the delegate, so one delegate can tell which alert was tapped.
        /// </summary>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> ActionCommand => ReactiveCommand.Create(() =>
            {
                this.Delegate?.OnActionClick(this);
            });
        
        /// <summary>
        /// Same pattern as ActionCommand, a fresh command per read, but it calls OnActionTwoClick
        /// for the second button.
        /// </summary>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> ActionButtonTwoCommand => ReactiveCommand.Create(() =>
        {
                this.Delegate?.OnActionTwoClick(this);
            });

        #endregion
    }
    
    /// <summary>
    /// Single-button alert: only the first action type is set, so ActionOneTitle resolves to the
    /// localized Ok text.
    /// </summary>
    public class AlertNoPictureViewModel : AlertViewModel
    {
        public AlertNoPictureViewModel()
        {
            this.Title = this.LocalizedModel.NoPictureTitle;
            this.Message = this.LocalizedModel.NoPictureMessage;
            this.IconName = "alert_no_picture_icon";
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
    
    public class AlertNoRecipientViewModel : AlertViewModel
    {
        public AlertNoRecipientViewModel()
        {
            this.Title = this.LocalizedModel.NoRecipientTitle;
            this.Message = this.LocalizedModel.NoRecipientMessage;
            this.IconName = "alert_no_recipient_icon";
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
    
    public class AlertChangeLayoutViewModel : AlertViewModel
    {
        public AlertChangeLayoutViewModel()
        {
            this.Title = this.LocalizedModel.ChangeLayoutTitle;
            this.Message = this.LocalizedModel.ChangeLayoutMessage;
            this.IconName = "alert_warning_icon";
            // Two buttons, Ok then Cancel, each labeled from its type since no explicit titles are
            // stored.
            this.AlertActionOneType = AlertActionType.Ok;
            this.AlertActionTwoType = AlertActionType.Cancel;
        }
    }
    
    public class AlertProposeToAddVideoViewModel : AlertViewModel
    {
        public AlertProposeToAddVideoViewModel()
        {
            this.Title = this.LocalizedModel.ProposeToAddVideoTitle;
            // Both parts go through AppendLine, so the message is the two localized texts on
            // separate lines followed by a trailing line break.
            var message = new System.Text.StringBuilder();
            message.AppendLine(this.LocalizedModel.ProposeToAddVideoMessage);            
            message.AppendLine(this.LocalizedModel.ProposeToAddVideoMessageCredits);
            this.Message = message.ToString();
            // These explicit labels take precedence over the Yes and No type labels in
            // ActionOneTitle and ActionTwoTitle, while the types stay set.
            this._actionOneTitle = this.LocalizedModel.ProposeToAddVideoYesBtn;
            this._actionTwoTitle = this.LocalizedModel.ProposeToAddVideoNoBtn;
            this.IconName = "alert_add_video_icon";
            this.AlertActionOneType = AlertActionType.Yes;
            this.AlertActionTwoType = AlertActionType.No;
        }
    }
    
    public class AlertTransferCreditsSuccessViewModel : AlertViewModel
    {
        public AlertTransferCreditsSuccessViewModel()
        {
            this.Title = this.LocalizedModel.TransferCreditsSuccessTitle;
            this.Message = this.LocalizedModel.TransferCreditsSuccessMessage;
            this.IconName = "alert_credits_icon";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertTransferCreditsFailedViewModel : AlertViewModel
    {
        public AlertTransferCreditsFailedViewModel()
        {
            this.Title = this.LocalizedModel.TransferCreditsFailureTitle;
            this.Message = this.LocalizedModel.TransferCreditsFailureMessage;
            this.IconName = "alert_credits_icon";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertNoConnectionViewModel : AlertViewModel
    {
        public AlertNoConnectionViewModel()
        {
            this.Title = this.LocalizedModel.NoConnectionTitle;
            this.Message = this.LocalizedModel.NoConnectionMessage;
            this.IconName = "alert_no_connection";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertVideoTooLong : AlertViewModel
    {
        public AlertVideoTooLong()
        {
            this.Title = this.LocalizedModel.VideoTooLongTitle;
            this.Message = this.LocalizedModel.VideoTooLongMessage;
            this.IconName = "alert_error";
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
    
    public class AlertVideoErrorOccured : AlertViewModel
    {
        public AlertVideoErrorOccured()
        {
            this.Title = this.LocalizedModel.VideoTrimingErrorTitle;
            this.Message = this.LocalizedModel.VideoTrimingErrorMessage;
            this.IconName = "alert_error";
            this.AlertActionOneType = AlertActionType.Ok;
        }
    }
    
    public class AlertWrongCredentialsViewModel : AlertViewModel
    {
        public AlertWrongCredentialsViewModel()
        {
            this.Title = this.LocalizedModel.WrongCredentialsTitle;
            this.Message = this.LocalizedModel.WrongCredentialsMessage;
            this.IconName = "alert_error";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertErrorViewModel : AlertViewModel
    {
        /// <summary>
        /// Message text comes from the caller instead of LocalizedModel; the title is the generic
        /// PayAttention text.
        /// </summary>
        public AlertErrorViewModel(string message)
        {
            this.Title = this.LocalizedModel.PayAttention;
            this.Message = message;
            this.IconName = "alert_error";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertEmailNotVerifiedViewModel : AlertViewModel
    {
        public AlertEmailNotVerifiedViewModel(string message)
        {
            this.Title = this.LocalizedModel.PayAttention;
            this.Message = message;
            this.IconName = "alert_warning_icon";
            // ChangeAccount is the first button and Close the second, so taps reach OnActionClick
            // and OnActionTwoClick respectively.
            this.AlertActionOneType = AlertActionType.ChangeAccount;
            this.AlertActionTwoType = AlertActionType.Close;
        }
    }
    
    public class AlertDeleteMyAccountViewModel : AlertViewModel
    {
        public AlertDeleteMyAccountViewModel()
        {
            this.Title = this.LocalizedModel.DeleteMyAccountAlertTitle;
            this.Message = this.LocalizedModel.DeleteMyAccountAlertMessage;
            this.IconName = "alert_warning_icon";
            this.AlertActionOneType = AlertActionType.DeleteMyAccount;
            this.AlertActionTwoType = AlertActionType.Cancel;
        }
    }
    
    public class AlertMessageViewModel : AlertViewModel
    {
        public AlertMessageViewModel()
        {
            // Title, message and icon start empty; they are public settable members that a caller
            // can fill after construction.
            this.Title = "";
            this.Message = "";
            this.IconName = "";
            this.AlertActionOneType = AlertActionType.Close;
        }
    }
    
    public class AlertCreditsPricesViewModel : AlertViewModel
    {
        /// <summary>
        /// Localized format templates, each passed to string.Format below with a single argument.
        /// </summary>
        private string PhotoCardBelgium => this.LocalizedModel.SendingPhotoCardBelgium;
        private string PriorCardBelgium => this.LocalizedModel.SendingPriorCardBelgium;
        private string VideoCardBelgium => this.LocalizedModel.SendingVideoCardBelgium;
        private string PhotoCardForeign => this.LocalizedModel.SendingPhotoCardForeign;
        private string VideoCardForeign => this.LocalizedModel.SendingVideoCardForeign;
        
        /// <summary>
        /// Computed from LocalizedModel on each read, unlike the two content properties, which are
        /// fixed when the constructor runs.
        /// </summary>
        [DataMember]
        public string SendingBelgiumTitle => this.LocalizedModel.SendingBelgium;
        
        [DataMember]
        public string SendingBelgiumContent
        {
            get;
            set;
        }
        
        [DataMember]
        public string SendingForeignTitle => this.LocalizedModel.SendingForeign;
        
        [DataMember]
        public string SendingForeignContent
        {
            get;
            set;
        }

        public AlertCreditsPricesViewModel()
        {
            var builder = new System.Text.StringBuilder();
            // string.Format uses the current culture, so a value such as 0.25 may render as 0,25
            // where the comma is the decimal separator. AppendLine ends each line with a line
            // break.
            builder.AppendLine(string.Format(PhotoCardBelgium, 1));
            builder.AppendLine(string.Format(PriorCardBelgium, 0.25));
            builder.AppendLine(string.Format(VideoCardBelgium, 0.25));
            this.SendingBelgiumContent = builder.ToString();
            // Clearing lets the same builder produce the second block without carrying over the
            // first block's text.
            builder.Clear();
            builder.AppendLine(string.Format(PhotoCardForeign, 1.50));
            builder.AppendLine(string.Format(VideoCardForeign, 0.25));
            this.SendingForeignContent = builder.ToString();
            // Only a Continue button is set. Title and Message stay unset here; the two content
            // properties carry the text.
            this.AlertActionOneType = AlertActionType.Continue;
        }
    }
    
    public class AlertAskReturnAddressViewModel : AlertViewModel
    { 
        public AlertAskReturnAddressViewModel()
        {
            this.Title = this.LocalizedModel.AddReturnAddress;
            // Empty message; only the title and the Ok and Cancel buttons carry content.
            this.Message = "";
            this.IconName = "alert_warning_icon";
            this.AlertActionOneType = AlertActionType.Ok;
            this.AlertActionTwoType = AlertActionType.Cancel;
        }
    }
}
