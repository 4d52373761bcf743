namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Net;

    /// <summary>
    /// Defines the <see cref="VideoJellyBeanMr1Support" />.
    /// </summary>
    public class VideoJellyBeanMr1Support : BasePicker<Uri>
    {
        #region  Constants

        private const int RequestCode = 129;

        #endregion

        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoJellyBeanMr1Support" /> class.
        /// </summary>
        public VideoJellyBeanMr1Support(IComponentWrapper componentWrapper)
            : base(componentWrapper)
        {
        }

        #endregion

        #region  Methods

        /// <summary>
        /// ProvideIntent
        /// </summary>
        /// <returns>The <see cref="Intent"/>.</returns>
        public override Intent ProvideIntent()
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("video/*");
            return Intent.CreateChooser(intent, "");
        }

        /// <summary>
        /// ProvideRequestCode
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public override int ProvideRequestCode()
        {
            return RequestCode;
        }

        /// <summary>
        /// OnCanceled
        /// </summary>
        /// <param name="data">The <see cref="Intent"/>.</param>
        public override void OnCanceled(Intent data)
        {
            OnCanceled();
        }

        /// <summary>
        /// OnOk
        /// </summary>
        /// <param name="data">The <see cref="Intent"/>.</param>
        public override void OnOk(Intent data)
        {
            OnPicked(new PickerEventArgs<Uri>() { Data = data.Data });
        }

        #endregion
    }
}
