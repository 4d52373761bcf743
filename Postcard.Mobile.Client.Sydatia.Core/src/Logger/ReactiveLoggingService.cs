/*
 * Implements Splat's ILogger with four Write overloads, each with an empty body, so every message
 * or exception passed to this logger is dropped.
 */
using System;
using Splat;

namespace Postcard.Mobile.Client.Sydatia.Core.Logger
{
    public class ReactiveLoggingService : ILogger
    {
        /// <summary>
        /// Level is a plain auto-property that none of the Write overloads reads.
        /// </summary>
        public LogLevel Level { get; set; }

        public void Write(Exception exception, string message, Type type, LogLevel logLevel)
        {
        }

        public void Write(string message, LogLevel logLevel)
        {
        }

        public void Write(Exception exception, string message, LogLevel logLevel)
        {
        }

        public void Write(string message, Type type, LogLevel logLevel)
        {
        }
    }
}
