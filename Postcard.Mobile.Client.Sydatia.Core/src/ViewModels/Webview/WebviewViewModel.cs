using System;
using System.Collections.Generic;
using System.Reactive;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Webview;

/// <summary>
/// Holds a URL and card ids for a web view screen, both serialized. A command asks the delegate to
/// start loading that URL asynchronously.
/// </summary>
[DataContract]
public class WebviewViewModel : BaseRxViewModel
{
    WeakReference<IWebviewViewModelDelegate>? _weakDelegate;

    [IgnoreDataMember]
    public IWebviewViewModelDelegate? Delegate
    {
        private get
        {
            IWebviewViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<IWebviewViewModelDelegate>(value!);
    }
    [DataMember]
    public List<int>? CardIds { get; set; }
    [DataMember]
    public string? Url { get; set; }

    public WebviewViewModel()
    { }

    /// <summary>
    /// Delegate and Url are dereferenced without null checks, so both must be set, with the
    /// delegate still alive, before the command runs.
    /// </summary>
    public ReactiveCommand<Unit, Unit> StartRequestCommand => ReactiveCommand.CreateFromTask(() => Delegate!.OnStartLoadUrlAsync(Url!));
}
