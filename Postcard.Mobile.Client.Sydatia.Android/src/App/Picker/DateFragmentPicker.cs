/*
 * Shows a DatePickerFragment for choosing a date, optionally prefilled and bounded by a minimum
 * and a maximum date. Pick creates a new fragment on every call, subscribes to its DatePicked and
 * Canceled events and shows it through the FragmentManager. Those events become Picked, carrying a
 * DateFragmentData, and Canceled.
 */
using System;
using System.Linq;
using Android.App;
using Postcard.Mobile.Client.Sydatia.Android.App.Fragment;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public class DateFragmentPicker : BaseFragmentPicker<DateFragmentData, DatePickerParams>
    {
        public DateFragmentPicker(AndroidX.Fragment.App.FragmentManager fragmentManager)
            : base(fragmentManager)
        {
        }

        public override void Pick(DateFragmentData? prefilledData = null, params DatePickerParams[]? parameters)
        {
            // Without a FragmentManager nothing is shown and no event is raised.
            if (FragmentManager is null)
            {
                return;
            }

            var datePickerFragment = new DatePickerFragment();
            datePickerFragment.DatePicked += DatePickerFragmentOnDatePicked;
            datePickerFragment.PrefillDate = prefilledData?.DateTime;
            // Only the first DatePickerParams is used. With null or no parameters, both bounds
            // stay null.
            datePickerFragment.MinDate = parameters?.FirstOrDefault()?.MinDate;
            datePickerFragment.MaxDate = parameters?.FirstOrDefault()?.MaxDate;
            datePickerFragment.Canceled += DatePickerFragmentOnCanceled;
            // The fragment is shown under its type name as the tag.
            datePickerFragment.Show(FragmentManager, nameof(DatePickerFragment));
        }

        private void DatePickerFragmentOnCanceled(object? sender, EventArgs eventArgs)
        {
            OnCanceled();
        }

        private void DatePickerFragmentOnDatePicked(
            object? sender,
            DatePickerDialog.DateSetEventArgs dateSetEventArgs)
        {
            OnPicked(
                new PickerEventArgs<DateFragmentData>
                {
                    Data = new DateFragmentData
                    {
                        DateTime = dateSetEventArgs.Date
                    }
                });
        }
    }

    public class DateFragmentData
    {
        public DateTime? DateTime { get; set; }
    }

    public class DatePickerParams
    {
        public DateTime? MinDate { get; set; }
        public DateTime? MaxDate { get; set; }
    }
}
