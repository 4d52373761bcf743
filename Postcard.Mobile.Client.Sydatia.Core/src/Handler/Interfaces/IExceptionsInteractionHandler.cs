/*
 * Declares exception handling in both a synchronous and an awaitable form, each taking the
 * Exception.
 */
using Postcard.Mobile.Api.Client.Exceptions;
using System;
using System.Threading.Tasks;

namespace Postcard.Mobile.Client.Sydatia.Core.Handler.Interfaces;

public interface IExceptionsInteractionHandler
{
    void Handle(Exception exception);

    Task HandleAsync(Exception exception);
}
