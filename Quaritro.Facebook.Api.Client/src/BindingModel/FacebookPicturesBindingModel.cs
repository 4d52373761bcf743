/*
 * Reads the JSON "images" array of a picture into a list of its sizes.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookPicturesBindingModel {
        [JsonProperty(PropertyName = "images")]
        public List<FacebookPictureItemBindingModel> Pictures { get; set; }
    }
}
