using System;
using System.Collections.Generic;
using System.Reactive;
using System.Runtime.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Upload;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Upload;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Upload;

/// <summary>
/// Holds the end-of-upload screen state. Card ids, payment state, credits, order id, password and
/// phone ids are data members and are serialized. The titles, delegate and commands are ignored.
/// Both commands pass this view model to the weakly referenced delegate, one to resend cards and
/// one to check the payment process.
/// </summary>
[DataContract]
public class EndUploadViewModel : BaseRxViewModelLocalized<EndUploadLocalizedModel>
{
    WeakReference<IEndUploadViewModelDelegate>? _weakDelegate;

    [IgnoreDataMember]
    public IEndUploadViewModelDelegate? Delegate
    {
        private get
        {
            IEndUploadViewModelDelegate? returnTarget = null;
            _weakDelegate?.TryGetTarget(out returnTarget);
            return returnTarget;
        }
        set => _weakDelegate = new WeakReference<IEndUploadViewModelDelegate>(value!);
    }

    [DataMember]
    public List<int>? CardIds { get; set; }
    [DataMember]
    public PaymentState PaymentState { get; set; }
    [DataMember]
    public double Credits { get; set; }
    [DataMember]
    public string? OrderId { get; set; }
    [DataMember]
    public string? Password { get; set; }
    [DataMember]
    public string? PhoneId { get; set; }
    [DataMember]
    public string? NewPhoneId { get; set; }
    [IgnoreDataMember]
    [Reactive]
    public string? SubTitle { get; set; }
    [IgnoreDataMember]
    [Reactive]
    public string? MainTitle { get; set; }
    [IgnoreDataMember]
    public ReactiveCommand<Unit, Unit> ResendCardCommand => ReactiveCommand.Create(() =>
    {
        Delegate?.OnResendCard(this);
    });
    
    [IgnoreDataMember]
    public ReactiveCommand<Unit, Unit> CheckPaymentProcessCommand => ReactiveCommand.Create(() =>
    {
        Delegate?.OnCheckPaymentProcess(this);
    });

    public EndUploadViewModel()
    { }
}
