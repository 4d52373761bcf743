// Stand-in for the Android platform on this machine: a dialog holding a date picker with Cancel and OK buttons (android.R.id.button2 and button1); OK reports the picker's date to the callback and dismisses the dialog, Cancel cancels it.
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App;

public class DatePickerDialog : Dialog
{
    // android.R.id.button1 and button2: the positive and negative buttons of an alert dialog.
    internal const int PositiveButtonId = 16908313;
    internal const int NegativeButtonId = 16908314;

    private readonly EventHandler<DateSetEventArgs> callBack;

    // monthOfYear is from 0 (January).
    public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> callBack, int year, int monthOfYear, int dayOfMonth) : base(context)
    {
        this.callBack = callBack;
        DatePicker = new DatePicker(context);
        DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
        var cancel = new Button(context) { Id = NegativeButtonId, Text = "Cancel" };
        var ok = new Button(context) { Id = PositiveButtonId, Text = "OK" };
        cancel.Click += (_, _) => Cancel();
        ok.Click += (_, _) => OnOk();
        var buttons = new LinearLayout(context);
        buttons.AddView(cancel);
        buttons.AddView(ok);
        var content = new LinearLayout(context) { Orientation = Orientation.Vertical };
        content.AddView(DatePicker);
        content.AddView(buttons);
        SetContentView(content);
    }

    public DatePicker DatePicker { get; }

    private void OnOk()
    {
        var date = DatePicker.DateTime;
        callBack?.Invoke(this, new DateSetEventArgs(date.Year, date.Month - 1, date.Day));
        Dismiss();
    }

    public class DateSetEventArgs : EventArgs
    {
        private readonly int year;
        private readonly int month;
        private readonly int dayOfMonth;

        // month is from 0 (January).
        public DateSetEventArgs(int year, int month, int dayOfMonth)
        {
            this.year = year;
            this.month = month;
            this.dayOfMonth = dayOfMonth;
        }

        public DateTime Date => new(year, month + 1, dayOfMonth);
    }
}
