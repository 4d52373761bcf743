namespace Postcard.Mobile.Client.Core.ViewModels.SplashInfos
{
    using System.Runtime.Serialization;
    using Quaritro.Xamarin.CrossPlatform;
    using Microsoft.Extensions.DependencyInjection;
    using Postcard.Mobile.Client.Core.Delegate;
    using ReactiveUI;
    using ReactiveUI.Fody.Helpers;

    /// <summary>
    /// Presentation tutorial item view model.
    /// </summary>
    [DataContract]
    public class SplashInfosItemViewModel : BaseRxViewModel
    {
        /// <summary>
        /// The image.
        /// </summary>
        private string _image;

        /// <summary>
        /// Gets or sets the presentation text identifier.
        /// </summary>
        /// <value>The text line one identifier.</value>
        [DataMember]
        public string TextLineOneId { get; set; }

        /// <summary>
        /// Gets the presentation text line one.
        /// </summary>
        /// <value>The text line one.</value>
        [IgnoreDataMember]
        public string TextLineOne => L.ResourceManager.GetString(TextLineOneId) ?? string.Empty;

        /// <summary>
        /// Gets or sets the image.
        /// </summary>
        /// <value>The image.</value>
        [DataMember]
        public string Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        /// <summary>
        /// Gets or sets the step.
        /// </summary>
        /// <value>The step.</value>
        [Reactive]
        [DataMember]
        public int Step { get; set; }
    }
}
