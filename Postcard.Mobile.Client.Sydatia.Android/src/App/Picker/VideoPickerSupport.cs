namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using System;
    using global::Android.App;
    using global::Android.OS;
    using global::Android.Content;
    using Uri = global::Android.Net.Uri;

    /// <summary>
   /// Defines the <see cref="VideoPickerSupport" />.
   /// </summary>
    public class VideoPickerSupport : IPicker<Uri>
    {
        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPickerSupport" /> class.
        /// </summary>
        public VideoPickerSupport(IComponentWrapper componentWrapper)
        {
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.JellyBeanMr2)
            {
                BasePicker = new VideoPicker(componentWrapper);
            }
            else
            {
                BasePicker = new VideoJellyBeanMr1Support(componentWrapper);
            }

            BasePicker.Picked += (sender, args) =>
            {
                OnPicked(args);
            };

            BasePicker.Canceled += (sender, args) =>
            {
                OnCanceled();
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VideoPickerSupport" /> class.
        /// </summary>
        public VideoPickerSupport(Activity activity)
            : this(new ActivityComponentWrapper(activity))
        {
        }
        #endregion

        #region  Properties

        /// <summary>
        /// Gets or sets the Activity.
        /// </summary>
        public Activity Activity { get; set; }

        /// <summary>
        /// Gets the BasePicker.
        /// </summary>
        private BasePicker<Uri> BasePicker { get; }

        #endregion

        #region  Events

        /// <summary>
        /// Picked
        /// </summary>
        public event EventHandler<PickerEventArgs<Uri>> Picked;

        /// <summary>
        /// Canceled
        /// </summary>
        public event EventHandler Canceled;

        #endregion

        #region  Methods

        /// <summary>
        /// Pick
        /// </summary>
        /// <param name="prefilledData">The <see cref="Uri"/>.</param>
        public void Pick(Uri prefilledData = null)
        {
            BasePicker.Pick(prefilledData);
        }

        /// <summary>
        /// AddPrefilledData
        /// </summary>
        /// <param name="prefilledData">The <see cref="Uri"/>.</param>
        /// <param name="intent">The <see cref="Intent"/>.</param>
        public void AddPrefilledData(Uri prefilledData, Intent intent)
        {
            BasePicker.AddPrefilledData(prefilledData, intent);
        }

        /// <summary>
        /// Called when activity result is ready.
        /// </summary>
        public bool OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            return BasePicker.OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// Handles of Picked event.
        /// </summary>
        protected virtual void OnPicked(PickerEventArgs<Uri> e)
        {
            this.Picked?.Invoke(this, e);
        }

        /// <summary>
        /// Handles of Canceled event.
        /// </summary>
        protected virtual void OnCanceled()
        {
            this.Canceled?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
