/*
 * Holds an optional LastAcceptance time, null until set, and a ShouldAccept flag.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Core.Models
{
    public class GCU
    {
        public DateTime? LastAcceptance { get; set; }
        public bool ShouldAccept { get; set; }
    }
}
