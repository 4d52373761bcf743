/*
 * Holds the debug-info rows to show and the fixed recipient address exposed as ToEmail.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Client.Core.ViewModels.DebugInfo
{
    public class DebugInfoViewModel : BaseRxViewModel
    {
        public IEnumerable<DebugInfoItemViewModel> DebugInfoItemsViewModel { get; set; }
        public string ToEmail => "support@helpdesk.example";
    }
}
