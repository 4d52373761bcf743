/*
 * Declares the language source that AuthorizationServiceConfiguration puts into its base URL, and
 * the client facade grouping every HTTP resource. Overlays and Stickers share
 * IResourcesHttpResource, so any difference between them lies in the instances supplied.
 */
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;

namespace Postcard.Mobile.Api.Client
{
    public interface ILangProviderService
    {
        string Language();
    }

    public interface IPostcardClient
    {
        IAccountHttpResource Account { get; }
		IHitHttpResource Hit { get; }
		ICardHttpResource Card { get; }
		ICardApiHttpResource CardApi { get; }
		IShareHttpResource Share { get; }
		IVideoHttpResource Video { get; }
		IResourcesHttpResource Overlays { get; }
		IResourcesHttpResource Stickers { get; }
		IContactHttpResource Contacts { get; }
    }
}
