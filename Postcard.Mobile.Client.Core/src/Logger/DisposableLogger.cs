/*
 * Captures the full name of a type and the name of the calling member in an IDisposable object
 * that can sit in a using block. Create<T> fills both values from the generic argument and the
 * call site.
 */
using System;
using System.Runtime.CompilerServices;

namespace Postcard.Mobile.Client.Core.Logger
{
    public class DisposableLogger : IDisposable
    {
        public string Type { get; }

        public string Method { get; }

        public DisposableLogger(string type, string method)
        {
            Type = type;
            Method = method;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// When method is omitted, CallerMemberName supplies the caller's name. For example,
        /// Create&lt;Foo&gt;() called inside Bar gives Method "Bar" and sets Type to Foo's
        /// namespace-qualified name.
        /// </summary>
        public static DisposableLogger Create<T>([CallerMemberName] string method = "")
        {
            var type = typeof(T).FullName;
            return new DisposableLogger(type, method);
        }
    }
}
