/*
 * Builds a new DatePickerDialog each time the dialog is created, reading PrefillDate, MinDate and
 * MaxDate at that moment. Values set later reach only a dialog created after them. The chosen date
 * comes out through DatePicked, and a dismissal without a choice comes out through Canceled.
 */
using Android.Content;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment;

/// <summary>
/// The date dialog that <see cref="Picker.DateFragmentPicker"/> shows: it opens on the prefilled
/// date (today otherwise), within the minimum and maximum dates.
/// </summary>
public class DatePickerFragment : AndroidX.Fragment.App.DialogFragment
{
    public event EventHandler<DatePickerDialog.DateSetEventArgs>? DatePicked;

    public event EventHandler? Canceled;

    public DateTime? PrefillDate { get; set; }

    public DateTime? MinDate { get; set; }

    public DateTime? MaxDate { get; set; }

    public override Dialog OnCreateDialog(Bundle? savedInstanceState)
    {
        var date = PrefillDate ?? DateTime.Today;
        // The dialog counts months from 0, so March (month 3) is passed as 2.
        var dialog = new DatePickerDialog(RequireContext(), (_, args) => DatePicked?.Invoke(this, args), date.Year, date.Month - 1, date.Day);
        if (MinDate is { } minDate)
        {
            // The limits are given to the picker as Unix milliseconds.
            dialog.DatePicker.MinDate = new DateTimeOffset(minDate).ToUnixTimeMilliseconds();
        }

        if (MaxDate is { } maxDate)
        {
            dialog.DatePicker.MaxDate = new DateTimeOffset(maxDate).ToUnixTimeMilliseconds();
        }

        return dialog;
    }

    public override void OnCancel(IDialogInterface dialog)
    {
        base.OnCancel(dialog);
        Canceled?.Invoke(this, EventArgs.Empty);
    }
}
