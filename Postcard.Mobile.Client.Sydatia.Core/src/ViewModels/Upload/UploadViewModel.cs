/*
 * Tracks an upload of cards in progress. The card ids are serialized, while the progress value and
 * status message are not. The message starts as the localized sending text. The cancel command
 * hands the CancellationTokenSource it is given to the weakly referenced delegate.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Runtime.Serialization;
using System.Threading;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;

[DataContract]
public class UploadViewModel : BaseRxViewModelLocalized<UploadLocalizedModel>
{
    /// <summary>
    /// A plain field without DataMember, so it is not serialized and raises no change notification.
    /// </summary>
    public bool UploadStarted;
    WeakReference<IUploadViewModelDelegate>? _weakDelegate;

    [IgnoreDataMember]
    public IUploadViewModelDelegate? Delegate
    {
        private get
        {
            IUploadViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<IUploadViewModelDelegate>(value!);
    }
    
    [DataMember]
    public List<int>? CardIds { get; set; }
    [IgnoreDataMember]
    [Reactive]
    public float Progress { get; set; }
    [IgnoreDataMember]
    [Reactive]
    public string? UploadMessage { get; set; }

    public UploadViewModel()
    {
        // This constructor sets no model first, so reading LocalizedModel here resolves it from
        // the service locator.
        UploadMessage = LocalizedModel.SendingMessage;
    }

    public ReactiveCommand<CancellationTokenSource, Unit> UploadCancelledClickCommand => ReactiveCommand.Create<CancellationTokenSource>((ct) => Delegate?.OnUploadCancelled(ct));
}
