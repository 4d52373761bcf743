/*
 * Holds a nullable LastAcceptance time, which is null when no acceptance is recorded, and a
 * ShouldAccept flag that defaults to false.
 */
using System;

namespace Postcard.Mobile.Client.Core.Models
{
    public class GCU
    {
        #region Public Properties

        public DateTime? LastAcceptance { get; set; }

        public bool ShouldAccept { get; set; }

        #endregion
    }
}
