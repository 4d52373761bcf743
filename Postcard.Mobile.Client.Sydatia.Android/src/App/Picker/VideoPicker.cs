namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using global::Android.Content;
    using global::Android.Net;
    using global::Android.App;

    /// <summary>
    /// Defines the <see cref="VideoPicker" />.
    /// </summary>
    public class VideoPicker : BasePicker<Uri>
    {
        #region  Constants

        private const int RequestCode = 129;

        #endregion

        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPicker"/> class.
        /// </summary>
        public VideoPicker(IComponentWrapper componentWrapper) : base(componentWrapper)
        {
        }

        #endregion

        #region  Methods

        /// <summary>
        /// The ProvideIntent.
        /// </summary>
        /// <returns>The <see cref="Intent"/>.</returns>
        public override Intent ProvideIntent()
        {
            var intent = new Intent("android.intent.action.OPEN_DOCUMENT");
            intent.AddCategory("android.intent.category.OPENABLE");
            intent.SetType("video/*");
            return Intent.CreateChooser(intent, "");
        }

        /// <summary>
        /// The ProvideRequestCode.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public override int ProvideRequestCode()
        {
            return RequestCode;
        }

        /// <summary>
        /// The OnCanceled.
        /// </summary>
        /// <param name="data">The <see cref="Intent"/>.</param>
        public override void OnCanceled(Intent data)
        {
            OnCanceled();
        }

        /// <summary>
        /// The OnOk.
        /// </summary>
        /// <param name="data">The <see cref="Intent"/>.</param>
        public override void OnOk(Intent data)
        {
            OnPicked(new PickerEventArgs<Uri>() { Data = data.Data });
        }

        #endregion
    }
}
