/*
 * Card creation request that adds a list of recipients and a HitServerBindingModel record to the
 * shared card fields.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class CreateCardBindingModel : CardBaseBindingModel
    {
        public List<RecipientItemBindingModel> Recipients { get; set; }
        public HitServerBindingModel Hit { get; set; }
    }
}
