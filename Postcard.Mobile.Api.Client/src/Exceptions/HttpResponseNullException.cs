/*
 * Exception that carries only a message and no inner exception.
 */
using System;

namespace Postcard.Mobile.Api.Client.Exceptions
{
    public class HttpResponseNullException : Exception
    {
        public HttpResponseNullException(string message) : base(message) { }
    }
}
