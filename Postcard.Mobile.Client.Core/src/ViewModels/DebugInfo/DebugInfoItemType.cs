/*
 * Kinds of debug information entries, numbered from zero in listed order.
 */
namespace Postcard.Mobile.Client.Core.ViewModels.DebugInfo
{
	public enum DebugInfoItemType
	{
		DebugInfoItemTypeVersionNumber,	
        DebugInfoItemTypePhoneId,
		DebugInfoItemTypeEmail,
		DebugInfoItemTypeDevice,
		DebugInfoItemTypeOS
	}
}
