/*
 * Adds to the base view model a localized text model of the given type. The model is either passed
 * to the constructor or resolved from the service locator the first time it is read.
 */
using Splat;
using Microsoft.Extensions.DependencyInjection;
using Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;
using ReactiveUI;
using Quaritro.Xamarin.CrossPlatform;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels;

public class BaseRxViewModelLocalized<TLocalizedModel> : BaseRxViewModel
{
    TLocalizedModel? _localizedModel;
    /// <summary>
    /// When nothing was passed in, the parameterless constructor resolves nothing. Resolution
    /// happens on the first read, and a non-null result is cached for later reads.
    /// </summary>
    public TLocalizedModel LocalizedModel => _localizedModel ??= ServiceLocator.Current.GetService<TLocalizedModel>()!;

    protected BaseRxViewModelLocalized()
    { }

    public BaseRxViewModelLocalized(TLocalizedModel localizeModel)
    {
        _localizedModel = localizeModel;
    }
}
