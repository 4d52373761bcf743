/*
 * Fans app events out to two optional analytics backends, a Facebook app-event logger and a
 * Firebase logger, both injected through the constructor and kept for the object's lifetime. Each
 * public method picks one event key and, when the event carries data, builds a parameter
 * dictionary. The Facebook call takes string values and the Firebase call takes object values, so
 * a shared parameter is built into two dictionaries. Several events go to Firebase alone. A
 * backend left null is skipped through a null-conditional call, so the service runs with either
 * backend, both or neither.
 */
using Postcard.Mobile.Client.Sydatia.Core.Analytics.FBAppEvent.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Analytics.Google.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

namespace Postcard.Mobile.Client.Sydatia.Core.Analytics
{
    /// <summary>
    /// Holds no state besides the two backends set at construction, so its methods can be called in
    /// any order.
    /// </summary>
    public class PostcardAnalyticsEventService : IPostcardAnalyticsEventService
    {
        /// <summary>
        /// Both arguments default to null, so the service can be built with only one backend.
        /// Nothing is checked here because every log method skips a null backend.
        /// </summary>
        public PostcardAnalyticsEventService(IFBAppEventService fBAppEventService = null, IFirebaseAnalyticsEventService firebaseAnalyticsEventService = null)
        {
            FBAppEventService = fBAppEventService;
            FirebaseAnalyticsEventService = firebaseAnalyticsEventService;
        }

        /// <summary>
        /// Read-only after construction; when null, Facebook events are dropped.
        /// </summary>
        private IFBAppEventService FBAppEventService { get; }

        /// <summary>
        /// Read-only after construction; when null, Firebase events are dropped.
        /// </summary>
        private IFirebaseAnalyticsEventService FirebaseAnalyticsEventService { get; }

        /// <summary>
        /// Parameterless pattern: the same key goes to Facebook, then to Firebase, each through the
        /// default null parameter dictionary.
        /// </summary>
        public void LogAddCardText()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.AddCardText);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.AddCardText);
        }

        public void LogCardReadyToSend()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.CardReadyToSend);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CardReadyToSend);
        }

        public void LogCardsSent()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.CardsSent);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CardsSent);
        }

        /// <summary>
        /// The refused, canceled and unknown send outcomes go to Firebase only. Facebook sees only
        /// the CardsSent key from LogCardsSent.
        /// </summary>
        public void LogCardsSentRefused()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CardsSentRefused);
        }

        public void LogCardsSentCanceled()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CardsSentCanceled);
        }

        public void LogCardsSentUnknown()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CardsSentUnknown);
        }

        /// <summary>
        /// Sends the chosen value under the same parameter key to both backends. Two dictionaries
        /// are needed because the Facebook interface takes string values and the Firebase one takes
        /// object values. A null value is stored as a null entry, since Dictionary accepts null
        /// values.
        /// </summary>
        public void LogCustomization(string value)
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.CustomizationChoose, new System.Collections.Generic.Dictionary<string, string>
            {
                { MPAnalyticsEvents.Param.CustomizationSelected, value }
            });
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CustomizationChoose, new System.Collections.Generic.Dictionary<string, object>
            {
                { MPAnalyticsEvents.Param.CustomizationSelected, value }
            });
        }

        /// <summary>
        /// Same two-dictionary pattern as LogCustomization, keyed by the image source parameter.
        /// </summary>
        public void LogImagePicked(string name)
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.ImagePicked, new System.Collections.Generic.Dictionary<string, string>
            {
                { MPAnalyticsEvents.Param.ImageSourceSelected, name }
            });
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.ImagePicked, new System.Collections.Generic.Dictionary<string, object>
            {
                { MPAnalyticsEvents.Param.ImageSourceSelected, name }
            });
        }

        public void LogRecipientPicked()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.RecipientPicked);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.RecipientPicked);
        }

        public void LogReturnAddress()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.ReturnAddress);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.ReturnAddress);
        }

        /// <summary>
        /// Firebase only. The card type is sent as its enum member name through ToString, and the
        /// two flags stay boxed bools, which only the object-valued Firebase dictionary can hold.
        /// For example, hasVideo true with fromPopup left at its default gives the type name, true
        /// and false.
        /// </summary>
        public void LogCreateCard(PostcardCardType postcardCardType, bool hasVideo = false, bool fromPopup = false)
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CreateCard, new System.Collections.Generic.Dictionary<string, object>()
            {
                { MPAnalyticsEvents.Param.PostcardType, postcardCardType.ToString() },
                { MPAnalyticsEvents.Param.HasVideo, hasVideo },
                { MPAnalyticsEvents.Param.FromPopup, fromPopup }
            });
        }

        /// <summary>
        /// Firebase only; the type string is passed through unchanged.
        /// </summary>
        public void LogOpenLocalNotification(string type)
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.OpenLocalNotification, new System.Collections.Generic.Dictionary<string, object>()
            {
                { MPAnalyticsEvents.Param.LocalNotificationType, type }
            });
        }

        public void LogCreateCardFromRecentContact()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.CreateCardFromRecentContact);
        }

        /// <summary>
        /// Same two-dictionary pattern, keyed by the template choice parameter.
        /// </summary>
        public void LogTemplateChoose(string name)
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.TemplateChoose, new System.Collections.Generic.Dictionary<string, string>
            {
                { MPAnalyticsEvents.Param.TemplateChoice, name }
            });
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.TemplateChoose, new System.Collections.Generic.Dictionary<string, object>
            {
                { MPAnalyticsEvents.Param.TemplateChoice, name }
            });
        }

        /// <summary>
        /// Sends the TransferCredits key to both backends.
        /// </summary>
        public void LogTransfertCredit()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.TransferCredits);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.TransferCredits);
        }

        public void LogUploadCanceled()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.UploadCanceled);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.UploadCanceled);
        }

        public void LogVideoPicked()
        {
            FBAppEventService?.LogEvent(MPAnalyticsEvents.Events.VideoPicked);
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.VideoPicked);
        }

        /// <summary>
        /// Login and LogSignIn report to Firebase only.
        /// </summary>
        public void LogLogin()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.Login);
        }

        /// <summary>
        /// Sends the SignUp event key; there is no separate sign-in key.
        /// </summary>
        public void LogSignIn()
        {
            FirebaseAnalyticsEventService?.LogEvent(MPAnalyticsEvents.Events.SignUp);
        }
    }
}
