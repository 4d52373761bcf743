/*
 * Defines the rows of a debug-info list. A base item holds a title, an editable detail and a type.
 * Each subclass overrides the virtual getters to give a localized title and its matching enum
 * value. Detail stays settable, so whoever builds the list fills it in.
 */
using Postcard.Mobile.Client.Core.LocalizedModel.DebugInfo;

namespace Postcard.Mobile.Client.Core.ViewModels.DebugInfo
{
    public class DebugInfoItemViewModel : BaseRxViewModelLocalized<DebugInfoLocalizedModel>
    {
        /// <summary>
        /// This is get-only with no initializer here, so a plain base instance returns null; only
        /// the subclass overrides give it a value.
        /// </summary>
        public virtual string Title { get; }

        public virtual string Detail { get; set; }

        public virtual DebugInfoItemType Type { get; }
    }
    
    public class DebugInfoItemVersionNumber : DebugInfoItemViewModel
    {
        public override string Title => LocalizedModel.VersionNumber;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeVersionNumber;
    }
    
    public class DebugInfoItemPhoneId : DebugInfoItemViewModel
    {
        public override string Title => LocalizedModel.PhoneId;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypePhoneId;
    }
    
    public class DebugInfoItemEmail : DebugInfoItemViewModel
    {
        public override string Title => LocalizedModel.Email;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeEmail;
    }
    
    public class DebugInfoItemDevice : DebugInfoItemViewModel
    {
        public override string Title => LocalizedModel.Device;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeDevice;
    }
    
    public class DebugInfoItemOS : DebugInfoItemViewModel
    {
        public override string Title => LocalizedModel.OS;

        public override DebugInfoItemType Type => DebugInfoItemType.DebugInfoItemTypeOS;
    }
}
