/*
 * Root of the picker hierarchy. Subclasses implement Pick and report outcomes by calling OnPicked
 * or OnCanceled, which raise the Picked and Canceled events. Nothing is raised when no handler is
 * subscribed.
 */
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker
{
    public abstract class Picker<TData> : IPicker<TData>
        where TData : class
    {
        public abstract void Pick(TData? prefilledData = null);

        public event EventHandler<PickerEventArgs<TData>>? Picked;

        public event EventHandler? Canceled;

        public virtual void OnPicked(PickerEventArgs<TData> e)
        {
            Picked?.Invoke(this, e);
        }

        public virtual void OnCanceled()
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }
}
