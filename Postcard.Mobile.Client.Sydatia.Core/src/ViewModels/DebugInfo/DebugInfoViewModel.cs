/*
 * Holds the view models for a debug information screen: a container with a fixed contact address
 * and a sequence of items, plus an item base class whose subclasses each supply a localized title
 * and a type tag. Each subclass overrides only Title and Type. Detail is left for whoever builds
 * the item to fill in.
 */
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.DebugInfo;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.DebugInfo
{
    public class DebugInfoViewModel : BaseRxViewModel
    {
        #region PUBLIC_PROPERTIES

        public string ToEmail => "support@postcardhelp.example";
        public IEnumerable<DebugInfoItemViewModel> DebugInfoItemsViewModel { get; set; }

        #endregion
    }

    public class DebugInfoItemViewModel : BaseRxViewModelLocalized<DebugInfoLocalizedModel>
    {
        #region PUBLIC_PROPERTIES

        /// <summary>
        /// The base class has no setter and no value here, so a plain DebugInfoItemViewModel
        /// reports a null Title and the default Type; only the subclasses give them real values.
        /// </summary>
        public virtual string Title { get; }
        /// <summary>
        /// Detail is the only writable value, and no subclass overrides it, so its text always
        /// comes from the code that builds the item.
        /// </summary>
        public virtual string Detail { get; set; }
        public virtual DebugInfoItemType Type { get; }

        #endregion
    }

    public class DebugInfoItemVersionNumber : DebugInfoItemViewModel
    {
        #region PUBLIC_PROPERTIES

        /// <summary>
        /// Title is read from LocalizedModel on each get rather than cached, so it follows whatever
        /// that model returns at the time.
        /// </summary>
        public override string Title => LocalizedModel.VersionNumber;
        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeVersionNumber;

        #endregion
    }

    public class DebugInfoItemPhoneId : DebugInfoItemViewModel
    {
        #region PUBLIC_PROPERTIES

        public override string Title => LocalizedModel.PhoneId;
        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypePhoneId;

        #endregion
    }

    public class DebugInfoItemEmail : DebugInfoItemViewModel
    {
        #region PUBLIC_PROPERTIES

        public override string Title => LocalizedModel.Email;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeEmail;

        #endregion
    }

    public class DebugInfoItemDevice : DebugInfoItemViewModel
    {
        #region PUBLIC_PROPERTIES

        public override string Title => LocalizedModel.Device;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeDevice;

        #endregion
    }

    public class DebugInfoItemOS : DebugInfoItemViewModel
    {
        #region PUBLIC_PROPERTIES

        public override string Title => LocalizedModel.OS;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeOS;

        #endregion
    }

}
