/*
 * Declares a single synchronous, parameterless ApplyMigrations call.
 */
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Sydatia.Core.Services.Interfaces;

public interface IMigrationService
{
    void ApplyMigrations();
}
