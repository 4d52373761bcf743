/*
 * Declares error tracking with optional string metadata, which defaults to null, and plain message
 * logging.
 */
using System.Collections.Generic;
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services;

public interface ICrashTrackerService
{
    void TrackError(Exception ex, Dictionary<string, string> metaData = null);

    void Log(string message);
}
