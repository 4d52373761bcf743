/*
 * Base for the app's ReactiveUI view models. Each instance gets an analytics event service,
 * resolved from the service locator when the object is constructed.
 */
using Splat;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using ReactiveUI;
using Quaritro.Xamarin.CrossPlatform;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels;

public class BaseRxViewModel : ReactiveObject
{
    protected IPostcardAnalyticsEventService AnalyticsEventService = ServiceLocator.Current.GetService<IPostcardAnalyticsEventService>()!;
    protected BaseRxViewModel()
    { }
}
