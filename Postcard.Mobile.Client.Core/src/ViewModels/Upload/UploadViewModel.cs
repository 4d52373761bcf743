namespace Postcard.Mobile.Client.Core.ViewModels.Upload
{
    using System;
    using System.Collections.Generic;
    using System.Reactive;
    using System.Runtime.Serialization;
    using System.Threading;
    using Postcard.Mobile.Client.Core.Delegate.Upload;
    using Postcard.Mobile.Client.Core.LocalizedModel.Upload;
    using ReactiveUI;
    using ReactiveUI.Fody.Helpers;

    /// <summary>
    /// Upload view model.
    /// </summary>
    [DataContract]
    public class UploadViewModel : BaseRxViewModelLocalized<UploadLocalizedModel>
    {
        /// <summary>
        /// The upload cancelled click command.
        /// </summary>
        public ReactiveCommand<CancellationTokenSource, Unit> UploadCancelledClickCommand => ReactiveCommand.Create<CancellationTokenSource>((CancellationTokenSource ct) =>
        {
            this.Delegate?.OnUploadCancelled(ct);
        });

        /// <summary>
        /// The weak delegate.
        /// </summary>
        private WeakReference<IUploadViewModelDelegate> _weakDelegate;

        /// <summary>
        /// Gets or sets the card ids.
        /// </summary>
        /// <value>The card ids.</value>
        [DataMember]
        public List<int> CardIds { get; set; }

        /// <summary>
        /// Gets the upload started.
        /// </summary>
        /// <value>The upload started.</value>
        public bool UploadStarted;

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        [IgnoreDataMember]
        [Reactive]
        public float Progress { get; set; }

        /// <summary>
        /// Gets or sets the upload message.
        /// </summary>
        /// <value>The upload message.</value>
        [IgnoreDataMember]
        [Reactive]
        public string UploadMessage { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UploadViewModel" /> class.
        /// </summary>
        public UploadViewModel() : base()
        {
            UploadMessage = LocalizedModel.SendingMessage;
        }

        /// <summary>
        /// Sets the delegate.
        /// </summary>
        /// <value>The delegate.</value>
        [IgnoreDataMember]
        public IUploadViewModelDelegate Delegate
        {
            private get
            {
                IUploadViewModelDelegate @delegate = null;
                _weakDelegate?.TryGetTarget(out @delegate);
                return @delegate;
            }
            set
            {
                _weakDelegate = new WeakReference<IUploadViewModelDelegate>(value);
            }
        }
    }
}
