// Stand-in for the Android platform on this machine: a date picker in spinner mode: month, day and year spinners (framework ids month, day, year), each shown as its value in a field the person can type into (a month by its number or short name); the date stays between the minimum and maximum dates.
using System.Globalization;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget;

public class DatePicker : FrameLayout
{
    // com.android.internal.R.id's month, day and year, as this stand-in numbers them.
    internal const int MonthId = 16909400;
    internal const int DayId = 16909401;
    internal const int YearId = 16909402;

    private EditText monthSpinner;
    private EditText daySpinner;
    private EditText yearSpinner;
    private bool showing;
    private DateTime date = DateTime.Today;
    private DateTime minDate = new(1900, 1, 1);
    private DateTime maxDate = new(2100, 12, 31);

    public DatePicker(Context context) : base(context)
    {
        AddSpinners(context);
    }

    public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        AddSpinners(context);
    }

    // The dates are milliseconds since 1970 in this phone's time zone.
    public long MinDate
    {
        get => ToMilliseconds(minDate);
        set
        {
            minDate = FromMilliseconds(value);
            SetDate(date);
        }
    }

    public long MaxDate
    {
        get => ToMilliseconds(maxDate);
        set
        {
            maxDate = FromMilliseconds(value);
            SetDate(date);
        }
    }

    // The date shown, at midnight.
    public DateTime DateTime => date;

    // month is from 0 (January); a day past the month's end runs into the next month, as Java's calendar does.
    public void UpdateDate(int year, int month, int dayOfMonth) => SetDate(new DateTime(year, 1, 1).AddMonths(month).AddDays(dayOfMonth - 1));

    private static long ToMilliseconds(DateTime date) => new DateTimeOffset(date).ToUnixTimeMilliseconds();

    private static DateTime FromMilliseconds(long milliseconds) => DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime.Date;

    private void AddSpinners(Context context)
    {
        var spinners = new LinearLayout(context);
        monthSpinner = new EditText(context) { Id = MonthId };
        daySpinner = new EditText(context) { Id = DayId };
        yearSpinner = new EditText(context) { Id = YearId };
        foreach (var spinner in new[] { monthSpinner, daySpinner, yearSpinner })
        {
            spinner.AfterTextChanged += (_, _) => OnTyped();
            spinners.AddView(spinner);
        }
        AddView(spinners);
        SetDate(date);
    }

    private void SetDate(DateTime value)
    {
        date = value < minDate ? minDate : value > maxDate ? maxDate : value;
        showing = true;
        monthSpinner.Text = date.ToString("MMM", CultureInfo.CurrentCulture);
        daySpinner.Text = date.Day.ToString(CultureInfo.CurrentCulture);
        yearSpinner.Text = date.Year.ToString(CultureInfo.CurrentCulture);
        showing = false;
    }

    // The person typed into a spinner: the picker takes the date the three show, or shows its own again when they show none.
    private void OnTyped()
    {
        if (showing)
        {
            return;
        }

        var months = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedMonthNames;
        var month = int.TryParse(monthSpinner.Text, out var number) ? number : Array.FindIndex(months, m => string.Equals(m, monthSpinner.Text, StringComparison.CurrentCultureIgnoreCase)) + 1;
        SetDate(month is >= 1 and <= 12 && int.TryParse(yearSpinner.Text, out var year) && year is >= 1 and <= 9999
            && int.TryParse(daySpinner.Text, out var day) && day >= 1 && day <= DateTime.DaysInMonth(year, month) ? new DateTime(year, month, day) : date);
    }
}
