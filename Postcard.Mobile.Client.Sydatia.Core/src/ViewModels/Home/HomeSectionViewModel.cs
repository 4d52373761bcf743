/*
 * Base for home screen sections, each supplying its own heading title.
 */
namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;

public abstract class HomeSectionViewModel : BaseRxViewModel
{
    public abstract string Title { get; }
}
