/*
 * Contract for adding catcher actions with a button type, plus Register and UnRegister calls.
 */
namespace Postcard.Mobile.Api.Client.Http.Interfaces
{
	public interface IApiExceptionCatcher<T, D>
	{
		void AddAction(T catcherAction, D buttonType);

		void UnRegister();
		void Register();
	}
}
