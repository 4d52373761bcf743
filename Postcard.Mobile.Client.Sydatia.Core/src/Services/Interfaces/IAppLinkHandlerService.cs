/*
 * Declares URL opening from either a string or a Uri, each returning a bool.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IAppLinkHandlerService
{
    bool OpenUrl(string url);

    bool OpenUrl(Uri uri);
}
