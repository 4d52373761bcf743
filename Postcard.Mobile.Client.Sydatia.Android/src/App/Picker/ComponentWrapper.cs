namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    using global::Android.Content;

    /// <summary>
    /// Defines the <see cref="ComponentWrapper" />.
    /// </summary>
    public abstract class ComponentWrapper : IComponentWrapper
    {
        /// <summary>
        /// Gets the value
        /// Context.
        /// </summary>
        public abstract Context Context { get; }

        /// <summary>
        /// StartActivityForResult.
        /// </summary>
        /// <param name="intent">The <see cref="Intent"/>.</param>
        /// <param name="requestCode">The <see cref="int"/>.</param>
        public abstract void StartActivityForResult(Intent intent, int requestCode);
    }
}
