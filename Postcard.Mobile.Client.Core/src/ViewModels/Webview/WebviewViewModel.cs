namespace Postcard.Mobile.Client.Core.ViewModels.Webview
{
    using System;
    using System.Collections.Generic;
    using System.Reactive;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;
    using Postcard.Mobile.Client.Core.Delegate;
    using ReactiveUI;

    /// <summary>
    /// WebView view model.
    /// </summary>
    [DataContract]
    public class WebviewViewModel : BaseRxViewModel
    {
        /// <summary>
        /// The weak delegate.
        /// </summary>
        private WeakReference<IWebviewViewModelDelegate> _weakDelegate;
        
        /// <summary>
        /// Gets or sets the card ids.
        /// </summary>
        /// <value>The card ids.</value>
        [DataMember]
        public List<int> CardIds { get; set; }

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        /// <value>The url.</value>
        [DataMember]
        public string Url { get; set; }

        /// <summary>
        /// Sets the delegate.
        /// </summary>
        /// <value>The delegate.</value>
        [IgnoreDataMember]
        public IWebviewViewModelDelegate Delegate
        {
            private get
            {
                IWebviewViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<IWebviewViewModelDelegate>(value);
            }
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WebviewViewModel"/> class.
        /// </summary>
        public WebviewViewModel()
        {
        }

        #endregion

        #region Commands

        public ReactiveCommand<Unit, Unit> StartRequestCommand => ReactiveCommand.CreateFromTask((Func<Task>)(() => Delegate.OnStartLoadUrlAsync(Url)));

        #endregion
    }
}
