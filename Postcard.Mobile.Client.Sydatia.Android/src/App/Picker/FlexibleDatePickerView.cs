/*
 * Birthday date view whose year is optional, with a checkbox deciding whether the year spinner of
 * the inflated DatePicker is shown. When no year is wanted, the picker is held at the leap year
 * 1904, so the reported date carries year 1904. Date pushes a value into the picker, and the
 * checkbox re-applies the year rule to the picker's current date. The save button hands the
 * picker's date to OnDoneButtonClicked.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class FlexibleDatePickerView : LinearLayout
    {
        /// <summary>
        /// 1904 is a leap year, so a yearless 29 February stays valid, and this year also marks a
        /// date as having no year.
        /// </summary>
        private const int MinLeapYear = 1904;

        private DatePicker datePicker;
        private CheckBox checkBoxEnterYear;
        private Button saveButton;

        private DateTime date = DateTime.Today;

        public FlexibleDatePickerView(Context context)
            : base(context)
        {
            Initialize(context);
        }

        public FlexibleDatePickerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(context);
        }

        public DateTime Date
        {
            get => date;
            set
            {
                if (date == value)
                {
                    return;
                }

                date = value;

                // DateTime.MinValue, the default of an unset DateTime, is replaced by today.
                if (date == DateTime.MinValue)
                {
                    date = DateTime.Today;
                }

                UpdateDatePicker(date);
            }
        }

        public Action<DateTime>? OnDoneButtonClicked { get; set; }

        /// <summary>
        /// Resolves, at runtime, the id of the platform's own "year" view inside DatePicker.
        /// </summary>
        private int YearIdentifier => Resources!.GetIdentifier("year", "id", "android");

        private View YearPickerView
        {
            get
            {
                var yearView = datePicker.FindViewById(YearIdentifier);
                if (yearView is null)
                {
                    // Throws when the DatePicker has no view with that id, so both Initialize and
                    // UpdateDatePicker fail in that case.
                    throw new NullReferenceException($"yearView with id '{YearIdentifier}' is null");
                }

                return yearView;
            }
        }

        private void Initialize(Context context)
        {
            ArgumentNullException.ThrowIfNull(context);

            var inflater = (LayoutInflater?)context.GetSystemService(Context.LayoutInflaterService);
            if (inflater is null)
            {
                throw new NullReferenceException("Inflater is null");
            }

            var view = inflater.Inflate(Resource.Layout.flexible_birthday_date_picker, this, true);
            if (view is null)
            {
                throw new NullReferenceException($"view with id '{Resource.Layout.flexible_birthday_date_picker}' is null");
            }

            datePicker = view.FindViewById<DatePicker>(Resource.Id.birthday_date_picker)!;
            checkBoxEnterYear = view.FindViewById<CheckBox>(Resource.Id.birthday_has_year)!;
            saveButton = view.FindViewById<Button>(Resource.Id.birthday_button)!;

            checkBoxEnterYear.Text = L.recipient_birthday_add_year;
            saveButton.Text = L.mp_general_ok;

            // DatePicker takes epoch milliseconds, and the DateTimeOffset uses the local offset
            // for this unspecified-kind date.
            datePicker.MinDate = new DateTimeOffset(new DateTime(1900, 1, 1)).ToUnixTimeMilliseconds();
            // The year spinner starts hidden, which matches the yearless state.
            YearPickerView.Visibility = ViewStates.Gone;

            checkBoxEnterYear.CheckedChange += (_, _) =>
            {
                // Re-reads the picker's current date so that toggling moves it into or out of
                // 1904.
                UpdateDatePicker(datePicker.DateTime);
            };

            saveButton.Click += (_, _) =>
            {
                OnDoneButtonClicked?.Invoke(datePicker.DateTime);
            };
        }

        private void UpdateDatePicker(DateTime dateTime)
        {
            // Unchecked always gives 1904. Checked keeps the year unless it is 1904, which becomes
            // the current year, so a date shown in 1904 moves to the same day this year when the
            // box is ticked.
            var year =
                checkBoxEnterYear.Checked ?
                    dateTime.Year == MinLeapYear ?
                        DateTime.Today.Year :
                        dateTime.Year :
                    MinLeapYear;

            // Android DatePicker months are zero-based, hence Month - 1.
            datePicker!.UpdateDate(year, dateTime.Month - 1, dateTime.Day);
            YearPickerView.Visibility = checkBoxEnterYear.Checked ? ViewStates.Visible : ViewStates.Gone;
        }
    }
}
