/*
 * Applies database migrations synchronously, with no arguments or return value.
 */
using Microsoft.EntityFrameworkCore;
using Postcard.Mobile.Data;
using Postcard.Mobile.Data.Entities;

namespace Postcard.Mobile.Client.Core.Services.Interfaces
{
    public interface IMigrationService
    {
        void ApplyMigrations();
    }
}
