/*
 * Declares the database's full path and a reset whose hardReset flag defaults to false.
 */
using Postcard.Mobile.Api.BindingModels.Contact;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IDatabaseConfigurationService
{
    string FullPath { get; }

    void ResetDatabase(bool hardReset = false);
}
