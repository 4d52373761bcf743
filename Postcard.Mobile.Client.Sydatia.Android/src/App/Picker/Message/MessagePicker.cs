namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker.Message
{
    using global::Android.Content;
    using Postcard.Mobile.Data.Entities.Owned;

    /// <summary>
    /// Defines the <see cref="MessagePicker" />.
    /// </summary>
    public class MessagePicker : BasePicker<string>
    {
        #region  Constants

        private const int RequestCode = 241;

        #endregion

        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagePicker"/> class.
        /// </summary>
        public MessagePicker(IComponentWrapper componentWrapper) : base(componentWrapper)
        {
        }

        #endregion

        #region  Properties

        /// <summary>
        /// Gets or sets the FontSettings.
        /// </summary>
        public FontSettings FontSettings { get; set; }
        #endregion

        #region  Methods

        /// <summary>
        /// ProvideIntent
        /// </summary>
        /// <returns>The <see cref="Intent"/>.</returns>
        public override Intent ProvideIntent()
        {
            return new Intent(ComponentWrapper.Context, typeof(MessagePickerActivity));
        }

        /// <summary>
        /// AddPrefilledData
        /// </summary>
        /// <param name="prefilledData">The <see cref="string"/>.</param>
        /// <param name="intent">The <see cref="Intent"/>.</param>
        public override void AddPrefilledData(string prefilledData, Intent intent)
        {
            MessagePickerActivity.PrefillData(intent, prefilledData, FontSettings);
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
            OnPicked(new PickerEventArgs<string>()
                     {
                         Data = MessagePickerActivity.GetData(data)
                     }
            );
        }

        #endregion
    }
}
