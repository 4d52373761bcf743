/*
 * Holds the cursors object of a paged response's paging section.
 */
namespace Quaritro.Facebook.Api.Client.BindingModel {
    public class FacebookPagingBindingModel {
        public FacebookCursorsBindingModel Cursors { get; set; }
    }
}
