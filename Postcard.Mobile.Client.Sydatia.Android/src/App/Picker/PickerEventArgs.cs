namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using System;

    /// <summary>
    /// Defines the <see cref="PickerEventArgs{TData}" />.
    /// </summary>
    /// <typeparam name="TData"></typeparam>
    public class PickerEventArgs<TData> : EventArgs
    {
        /// <summary>
        /// Gets or sets the value
        /// Data.
        /// </summary>
        public TData Data { get; set; }
    }
}
