/*
 * Video id together with a connection string and the offset-aware time at which its access
 * expires.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels
{
    public class VideoResponseBindingModel
    {
        public int Id { get; set; }
        public string ConnectionString { get; set; }
        public DateTimeOffset AccessExpiryTime { get; set; }
    }
}
