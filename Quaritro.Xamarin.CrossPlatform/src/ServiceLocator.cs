namespace Quaritro.Xamarin.CrossPlatform
{
    public static class ServiceLocator
    {
        /// <summary>
        /// The provider built by the last CrossPlatform.Init; null before it runs.
        /// </summary>
        public static IServiceProvider Current { get; internal set; }
    }
}
