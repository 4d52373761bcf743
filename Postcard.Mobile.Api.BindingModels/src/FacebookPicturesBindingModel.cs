/*
 * Wraps a sequence of picture items, each giving a height, a width and a source.
 */
using System.Collections.Generic;

namespace Postcard.Mobile.Api.BindingModels
{
    public class FacebookPicturesBindingModel
    {
        public IEnumerable<FacebookPictureItemBindingModel> Pictures { get; set; }
    }
}
