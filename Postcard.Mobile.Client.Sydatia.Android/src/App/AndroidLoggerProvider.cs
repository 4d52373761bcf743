using Android.Util;
using Microsoft.Extensions.Logging;
using System.Collections.ObjectModel;
using System.Text;

namespace Postcard.Mobile.Client.Sydatia.Android.App;

/// <summary>
/// Provides a implementation of the Microsoft.Extensions.Logging 
/// abstraction so that the logging from external libraries use the Android
/// logging system.
/// </summary>
public class AndroidLoggerProvider : ILoggerProvider
{
    public void Dispose()
    {
    }

    public ILogger CreateLogger(string categoryName)
    {
        return new Logger(categoryName);
    }

    /// <summary>
    /// Provides the implementation of a Microsoft.Extensions.Logging 
    /// logger and logs are written to the Android logging system.
    /// </summary>
    public class Logger : ILogger
    {
        public static IDictionary<LogLevel, LogPriority> LevelMapping =
            new ReadOnlyDictionary<LogLevel, LogPriority>(new Dictionary<LogLevel, LogPriority>
            {
                { LogLevel.Trace, LogPriority.Verbose },
                { LogLevel.Debug, LogPriority.Debug },
                { LogLevel.Information, LogPriority.Info },
                { LogLevel.Warning, LogPriority.Warn },
                { LogLevel.Error, LogPriority.Error },
                { LogLevel.Critical, LogPriority.Error },
            });

        public Logger(string categoryName)
        {
            CategoryName = categoryName;
            Tag = categoryName.Length > 23 ? categoryName.Substring(0, 23) : categoryName;
        }

        public string CategoryName
        {
            get;
        }

        public string Tag
        {
            get;
            set;
        }

        internal LogScope ScopeProvider
        {
            get;
            set;
        }


        /// <summary>
        /// Write a log message to the Android Logging System
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
            Func<TState, Exception, string> formatter)
        {
            if (logLevel == LogLevel.None)
            {
                return;
            }

            var message = formatter(state, exception);

            var builder = new StringBuilder();
            builder.Append(CategoryName);
            builder.Append(" : ");

            GetScopeInformation(builder);
            builder.Append(message);

            global::Android.Util.Log.WriteLine(LevelMapping[logLevel], Tag, builder.ToString());
        }

        /// <summary>
        /// Determine if a log message with a given level should be logged
        /// </summary>
        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        /// <summary>
        /// Create a scope for a set of log messages
        /// </summary>
        public IDisposable BeginScope<TState>(TState state)
        {
            return LogScope.Push(CategoryName, state);
        }

        void GetScopeInformation(StringBuilder builder)
        {
            var current = LogScope.Current;
            var initialLength = builder.Length;

            while (current != null)
            {
                if (initialLength == builder.Length)
                {
                    builder.Insert(initialLength, $"=> {current}");
                }
                else
                {
                    builder.Insert(initialLength, $"=> {current} ");
                }

                current = current.Parent;
            }

            // If any scopes were added, indent them and end the line.
            if (builder.Length > initialLength)
            {
                builder.Insert(initialLength, "   ");
                builder.AppendLine();
            }
        }
    }

    /// <summary>
    /// Provides a mechanism to keep track of the contextual state that can be logged.
    /// </summary>
    public class LogScope
    {
        static readonly System.Threading.AsyncLocal<LogScope> _value = new System.Threading.AsyncLocal<LogScope>();

        readonly string _name;
        readonly object _state;

        internal LogScope(string name, object state)
        {
            _name = name;
            _state = state;
        }

        public LogScope Parent
        {
            get;
            private set;
        }

        public static LogScope Current
        {
            get => _value.Value;
            set => _value.Value = value;
        }

        public static IDisposable Push(string name, object state)
        {
            var temp = Current;
            Current = new LogScope(name, state)
            {
                Parent = temp
            };

            return new DisposableScope();
        }

        public override string ToString()
        {
            return _state?.ToString();
        }

        class DisposableScope : IDisposable
        {
            public void Dispose()
            {
                Current = Current.Parent;
            }
        }
    }
}
