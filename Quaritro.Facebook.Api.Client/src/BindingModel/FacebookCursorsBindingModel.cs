/*
 * The Before and After cursor strings of a paged response.
 */
namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookCursorsBindingModel {
        public string Before { get; set; }

        public string After { get; set; }
    }
}
