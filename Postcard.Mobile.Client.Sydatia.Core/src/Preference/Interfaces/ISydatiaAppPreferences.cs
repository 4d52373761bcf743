/*
 * Declares two read-write settings: a migration flag and a last contact sync time.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Preference.Interfaces;

public interface ISydatiaAppPreferences
{
    bool IsMigrated { get; set; }
    DateTimeOffset LastContactSync { get; set; }
}
