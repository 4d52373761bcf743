/*
 * Gives the store of Credentials an interface of its own, adding no members to IStore.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
	public interface ICredentialsStore : IStore<Credentials>
	{
	}
}
