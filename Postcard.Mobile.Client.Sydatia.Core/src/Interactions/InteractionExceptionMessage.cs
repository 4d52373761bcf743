/*
 * Carries a title and message, both defaulting to empty rather than null.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.Interactions
{
    public class InteractionExceptionMessage
    {
        public string Title { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;
    }
}
