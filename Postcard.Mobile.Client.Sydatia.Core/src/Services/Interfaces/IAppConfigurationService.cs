/*
 * Declares read-only configuration: the available languages as a string array, a OneSignal app id,
 * and the available layouts as a List<Layout>.
 */
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.Models;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IAppConfigurationService
{
    string[] AvailableLanguages { get; }
    string OneSignalAppId { get; }
    List<Layout> AvailableLayouts { get; }
}
