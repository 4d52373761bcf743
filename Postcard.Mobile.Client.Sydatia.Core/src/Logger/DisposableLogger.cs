/*
 * Holds a type name and a calling method name in an IDisposable whose Dispose does nothing, so a
 * using block around it only keeps the two strings.
 */
using System;
using System.Runtime.CompilerServices;

namespace Postcard.Mobile.Client.Sydatia.Core.Logger
{
    public class DisposableLogger : IDisposable
    {
        public string Type { get; }
        public string Method { get; }

        public DisposableLogger(string type, string method)
        {
            this.Type = type;
            this.Method = method;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// CallerMemberName fills method when the argument is omitted; for example,
        /// Create&lt;Foo&gt;() called inside Bar gives Type = Foo's full name and Method = "Bar".
        /// </summary>
        public static DisposableLogger Create<T>([CallerMemberName] string method = "") => new DisposableLogger(typeof(T).FullName, method);
    }
}
