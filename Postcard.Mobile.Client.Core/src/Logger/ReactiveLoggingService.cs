/*
 * Implements Splat's ILogger with a settable Level and the four Write overloads. Each overload
 * takes a message and a log level, with an optional exception and source type.
 */
using Splat;
using System;

namespace Postcard.Mobile.Client.Core.Logger
{
    public class ReactiveLoggingService : ILogger
    {
        #region Properties

        /// <summary>
        /// A plain auto-property with no initializer, so it holds the LogLevel enum's zero value
        /// until it is assigned.
        /// </summary>
        public LogLevel Level { get; set; }

        #endregion

        #region ILogger Implementation

        public void Write(Exception exception, string message, Type type, LogLevel logLevel)
        {
            var logFormat = logLevel;
            var currentLevel = Level;
        }

        public void Write(string message, LogLevel logLevel)
        {
            var logFormat = logLevel;
            var currentLevel = Level;
        }

        public void Write(Exception exception, string message, LogLevel logLevel)
        {
            var logFormat = logLevel;
            var currentLevel = Level;
        }

        public void Write(string message, Type type, LogLevel logLevel)
        {
            var logFormat = logLevel;
            var currentLevel = Level;
        }

        #endregion
    }
}
