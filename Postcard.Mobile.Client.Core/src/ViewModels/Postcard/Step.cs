namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public enum Step
    {
        /// <summary>
        /// step 1 - video
        /// </summary>
        Video = 0,
        /// <summary>
        /// step 2 - layout
        /// </summary>
        Layout,
        /// <summary>
        /// step 3 - photo
        /// </summary>
        Photo,
        /// <summary>
        /// step 4 - customization
        /// </summary>
        Customization,
        /// <summary>
        /// step 5 - verso
        /// </summary>
        Verso,
        /// <summary>
        /// step 6 - resend
        /// </summary>
        Resend
    }
}
