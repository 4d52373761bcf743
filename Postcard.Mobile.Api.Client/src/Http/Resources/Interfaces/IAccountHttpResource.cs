/*
 * Account operations against the server, each asynchronous with an optional cancellation token.
 * Most return the generic HttpResourceResponse, while registration and user-info calls return
 * binding models and take a version number. The calls cover login and logout, registration,
 * password recovery, email change, credit transfer, reading and updating user info, accepting the
 * terms and deleting the account.
 */
using Postcard.Mobile.Api.BindingModels;
using Postcard.Mobile.Api.Client.Http.Resources.Response;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Http.Resources.Interfaces
{
    public interface IAccountHttpResource
	{
        Task<HttpResourceResponse> LoginAsync(string email, string password, CancellationToken cancellationToken = default);
        Task<HttpResourceResponse> LogoutAsync(CancellationToken cancellationToken = default);
		/// <summary>
		/// Registration both takes and returns a UserRegisterBindingModel rather than the generic
		/// response.
		/// </summary>
		Task<UserRegisterBindingModel> CreateAsync(int version, UserRegisterBindingModel userRegister, CancellationToken cancellationToken = default);
		Task<HttpResourceResponse> PasswordRecoveryAsync(string email, CancellationToken cancellationToken = default);
		Task<HttpResourceResponse> EmailChangeAsync(string email, CancellationToken cancellationToken = default);
		Task<HttpResourceResponse> CreditsTransferAsync(string email, CancellationToken cancellationToken = default);
		/// <summary>
		/// Reading and updating user info both return UserInfosBindingModel; the update sends the
		/// separate UserInfosUpdateBindingModel shape.
		/// </summary>
		Task<UserInfosBindingModel> UserInfosAsync(int version, CancellationToken cancellationToken = default);
		Task<UserInfosBindingModel> UpdateUserInfosAsync(int version, UserInfosUpdateBindingModel userInfos, CancellationToken cancellationToken = default);
		Task<HttpResourceResponse> AcceptCguAsync(CancellationToken cancellationToken = default);
		Task<HttpResourceResponse> DeleteAsync(CancellationToken cancellationToken = default);
	}
}
