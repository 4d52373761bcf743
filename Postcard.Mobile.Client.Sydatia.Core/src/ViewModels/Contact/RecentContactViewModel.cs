/*
 * Holds one recent contact's names and id, derives a two-line full name and initials from the
 * names, and exposes a Send command that logs an analytics event and returns the id.
 */
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;

/// <summary>
///     The contact item showing recent sent friend information with a Send action.
/// </summary>
public class RecentContactViewModel : BaseRxViewModel
{
    [Reactive]
    public string FirstName { get; set; }

    [Reactive]
    public string LastName { get; set; }

    [ObservableAsProperty]
    public string FullName { get; }

    [ObservableAsProperty]
    public string Initials { get; }

    public string Id { get; set; }

    public ReactiveCommand<Unit, string> Send { get; set; }

    /// <summary>
    ///     The default constructor.
    /// </summary>
    public RecentContactViewModel()
    {
        // The names start empty so the FullName and Initials projections have strings to measure
        // before a mapper assigns real values.
        FirstName = string.Empty;
        LastName = string.Empty;

        Send = ReactiveCommand.Create(() =>
                                      {
                                          AnalyticsEventService.LogCreateCardFromRecentContact();
                                          return Id;
                                      });

        var nameChanges = this.WhenAnyValue(vm => vm.FirstName, vm => vm.LastName);

        // First and last name go on separate lines.
        nameChanges.Select(s => $"{s.Item1}\n{s.Item2}")
                   .ToPropertyEx(this, vm => vm.FullName);

        // Takes the first character of each name, so "Ann" and "Lee" give "AL", and "Ann" with an
        // empty last name gives "A".
        nameChanges.Select(s => $"{(s.Item1.Length > 0 ? s.Item1[0].ToString() : string.Empty)}{(s.Item2.Length > 0 ? s.Item2[0].ToString() : string.Empty)}")
                   .ToPropertyEx(this, vm => vm.Initials);
    }
}
