/*
 * Wraps the account endpoints under api/account, and each call appends one path segment, plus
 * optional query parameters, to that prefix through Flurl. Calls that only need success pass the
 * raw response through EnsureSuccessStatusCode and return it, so a 401 surfaces as
 * NotLoggedInException and any 5xx as ServerErrorException. The user-info calls deserialize the
 * body through the As helpers. Registration checks for 409 Conflict itself before reading the
 * body.
 */
using System.Net;
using Flurl;
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Exceptions;
using Postcard.Mobile.Api.Client.Http.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Interfaces;
using Postcard.Mobile.Api.Client.Http.Resources.Response;

namespace Postcard.Mobile.Api.Client.Http.Resources
{
	public class AccountHttpResource : HttpResource, IAccountHttpResource
	{
		public AccountHttpResource(HttpPostcardClient client, string relativeUri) : base(client, relativeUri)
		{
		}

		public async Task<HttpResourceResponse> LoginAsync(string email, string password, CancellationToken cancellationToken = default)
		{
			// The credentials go in the request body, written by the default formatter, not in the
			// query string.
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("Login"), new Credentials { UserName = email, Password = password }, cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public async Task<HttpResourceResponse> LogoutAsync(CancellationToken cancellationToken = default)
		{
			// Uses the body-less _PostAsync overload, which sends the shared zero-length content.
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("Logout"), cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public async Task<UserRegisterBindingModel> CreateAsync(int version, UserRegisterBindingModel userRegister, CancellationToken cancellationToken = default)
		{
			// The version goes in the query string: version 3 gives
			// api/account/Register?version=3.
			var response = await _PostAsync(baseUri => baseUri.AppendPathSegment("Register").SetQueryParam("version", version), userRegister, cancellationToken: cancellationToken);

			// Conflict is checked before AsAsync, so it becomes AccountAlreadyExistException
			// carrying the e-mail; AsAsync's status check turns any other failure into the usual
			// exceptions.
			if (response.HttpResponse.StatusCode == HttpStatusCode.Conflict)
			{
				throw new AccountAlreadyExistException(userRegister.Email);
			}

			return await response.AsAsync<UserRegisterBindingModel>();
		}

		public async Task<HttpResourceResponse> PasswordRecoveryAsync(string email, CancellationToken cancellationToken = default)
		{
			// The address travels as an email query parameter that Flurl encodes, and no body is
			// sent; EmailChange and CreditsTransfer below follow the same shape.
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("PasswordRecovery").SetQueryParam("email", email), cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public async Task<HttpResourceResponse> EmailChangeAsync(string email, CancellationToken cancellationToken = default)
		{
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("EmailChange").SetQueryParam("email", email), cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public async Task<HttpResourceResponse> CreditsTransferAsync(string email, CancellationToken cancellationToken = default)
		{
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("CreditsTransfer").SetQueryParam("email", email), cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public Task<UserInfosBindingModel> UserInfosAsync(int version, CancellationToken cancellationToken = default)
		{
			// The GET here and the PUT below share the UserInfos segment and version parameter,
			// and both throw on a failure status before reading the body.
			return _GetAsync(baseUri => baseUri.AppendPathSegment("UserInfos").SetQueryParam("version", version), cancellationToken: cancellationToken).As<UserInfosBindingModel>();
		}

		public Task<UserInfosBindingModel> UpdateUserInfosAsync(int version, UserInfosUpdateBindingModel userInfos, CancellationToken cancellationToken = default)
		{
			return _PutAsync(baseUri => baseUri.AppendPathSegment("UserInfos").SetQueryParam("version", version), userInfos, cancellationToken: cancellationToken).As<UserInfosBindingModel>();
		}

		public async Task<HttpResourceResponse> AcceptCguAsync(CancellationToken cancellationToken = default)
		{
			return (await _PostAsync(baseUri => baseUri.AppendPathSegment("AcceptCgu"), cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}

		public async Task<HttpResourceResponse> DeleteAsync(CancellationToken cancellationToken = default)
		{
			// Uses the identity URL factory, so the DELETE goes to api/account itself with no
			// extra segment.
			return (await _DeleteAsync(cancellationToken: cancellationToken)).EnsureSuccessStatusCode();
		}
	}
}
