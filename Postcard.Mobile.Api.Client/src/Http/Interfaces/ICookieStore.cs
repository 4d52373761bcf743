/*
 * Gives the store of PostCookie values an interface of its own, adding no members to IStore.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
	public interface ICookieStore : IStore<PostCookie>
	{
	}
}
