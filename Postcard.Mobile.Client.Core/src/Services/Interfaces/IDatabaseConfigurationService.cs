/*
 * Exposes the database file's full path and a reset whose hardReset flag defaults to false.
 */
namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IDatabaseConfigurationService
    {
        string FullPath { get; }

        void ResetDatabase(bool hardReset = false);
    }
}
