/*
 * Pairs a nullable last-acceptance timestamp with a ShouldAccept flag; null means no acceptance
 * time is set.
 */
using System;

namespace Postcard.Mobile.Api.BindingModels
{
    public class CGUBindingModel
    {
        public DateTime? LastAcceptance { get; set; }
        public bool ShouldAccept { get; set; }
    }
}
