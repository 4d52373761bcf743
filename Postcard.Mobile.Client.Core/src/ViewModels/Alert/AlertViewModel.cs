/*
 * Serializable alert state with two button actions. Title, message, icon and both action types are
 * data members. Each button label comes from an optional serialized override or, failing that,
 * from localized text chosen by action type. The two commands report clicks back to a delegate
 * held only weakly, so the alert never keeps its owner alive.
 */
using ReactiveUI;
using System;
using System.Reactive;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Core.Delegate.Alert;
using Postcard.Mobile.Client.Core.LocalizedModel.Alert;

namespace Postcard.Mobile.Client.Core.ViewModels.Alert
{
    [DataContract]
    public class AlertViewModel : BaseRxViewModelLocalized<AlertLocalizedModel>
    {

        /// <summary>
        /// Null until Delegate is set; holds the delegate without keeping it alive.
        /// </summary>
        WeakReference<IAlertViewModelDelegate> _weakDelegate;

        [DataMember]
        public string Id { get; set; }

        public IAlertViewModelDelegate Delegate
        {
            // Returns null when no delegate was set or its target has been collected, which is why
            // callers use ?. on it.
            private get
            {
                IAlertViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set => _weakDelegate = new WeakReference<
        IAlertViewModelDelegate>(value);
        }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string IconName { get; set; }

        [DataMember]
        public AlertActionType AlertActionOneType { get; set; }

        [DataMember]
        public AlertActionType AlertActionTwoType { get; set; }

        // Text override
        // NOTE:
        // Should not be used in code, only by JSON reflection
        // Use ActionOneTitle and ActionTwoTitle instead to get the right title

        [DataMember]
        protected string _actionOneTitle { get; set; }
        [DataMember]
        protected string _actionTwoTitle { get; set; }

        // Overriding title if neceassray
        public virtual string ActionOneTitle
           => _actionOneTitle ?? AlertTitleForType(AlertActionOneType);
        /// <summary>
        /// Example: with no override and AlertActionTwoType Cancel, this returns
        /// LocalizedModel.Cancel; an empty-string override is kept, since only null falls back.
        /// </summary>
        public virtual string ActionTwoTitle
            => _actionTwoTitle ?? AlertTitleForType(AlertActionTwoType);

        /// <summary>
        /// Each read builds a new command; running it tells the delegate about the first button, or
        /// does nothing if the delegate is gone.
        /// </summary>
        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> ActionCommand => ReactiveCommand.Create(() =>
        {
       
            Delegate?.OnActionClick(this);

        });


        [IgnoreDataMember]
        public ReactiveCommand<Unit, Unit> ActionButtonTwoCommand => ReactiveCommand.Create(() =>
        {
          
            Delegate?.OnActionTwoClick(this);
        });

        public AlertViewModel()
        {
            
        }

        /// <summary>
        /// Maps an action type to its localized label; types not listed here yield an empty string
        /// rather than null.
        /// </summary>
        string AlertTitleForType(AlertActionType type)
        {
            switch (type)
            {
                case AlertActionType.Ok:
                    return LocalizedModel.Ok;
                case AlertActionType.Continue:
                    return LocalizedModel.Continue;
                case AlertActionType.Yes:
                    return LocalizedModel.Yes;
                case AlertActionType.No:
                    return LocalizedModel.No;
                case AlertActionType.Close:
                    return LocalizedModel.Close;
                case AlertActionType.Cancel:
                    return LocalizedModel.Cancel;
                case AlertActionType.Retry:
                    return LocalizedModel.Retry;
                case AlertActionType.Consult:
                    return LocalizedModel.Consult;
                case AlertActionType.Settings:
                    return LocalizedModel.Settings;
                case AlertActionType.DeleteMyAccount:
                    return LocalizedModel.DeleteMyAccount;
                case AlertActionType.ChangeAccount:
                    return LocalizedModel.ChangeAccount;
                default:
                    return string.Empty;
            }
        }
    }
}
