/*
 * Reports a hit by posting to this resource's base URI with a "Hit" path segment appended.
 */
using System.Net.Http.Formatting;
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;

namespace Postcard.Mobile.Api.Client.Http.Resources;

public class HitHttpRessource : HttpResource, IHitHttpResource
{
    public HitHttpRessource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)

    { }

    public async Task HitServerAsync(HitServerBindingModel hit, CancellationToken cancellationToken)
    {
        // SetQueryParams flattens the binding model's public properties into query-string
        // parameters, so the hit data travels in the URL rather than a request body.
        await _PostAsync( 
            baseUri  => baseUri.AppendPathSegment("Hit").SetQueryParams(hit), 
            cancellationToken: cancellationToken);
    }
}
