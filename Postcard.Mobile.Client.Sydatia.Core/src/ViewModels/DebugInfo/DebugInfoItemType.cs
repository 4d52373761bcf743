/*
 * Lists debug info items: version, phone id, email, device and OS.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.DebugInfo;

public enum DebugInfoItemType
{
    DebugInfoItemTypeVersionNumber,
    DebugInfoItemTypePhoneId,
    DebugInfoItemTypeEmail,
    DebugInfoItemTypeDevice,
    DebugInfoItemTypeOS
}
