/*
 * Bridges ViewPager page-change callbacks from Java into .NET events. The pager calls the three
 * public interface methods, and each wraps its arguments in a fresh event-args object and hands it
 * to a protected virtual raiser, which invokes the matching event. Subscribers can therefore
 * attach handlers instead of implementing the Java interface, and subclasses can override the
 * raisers to intercept or suppress an event.
 */
using Android.Runtime;
using AndroidX.ViewPager.Widget;
using System;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard
{
    public class OnPageChangeListener : Java.Lang.Object, ViewPager.IOnPageChangeListener
    {
        #region Constructors

        public OnPageChangeListener()
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor when it must wrap an existing Java instance of
        /// this listener; it only passes the handle to Java.Lang.Object.
        /// </summary>
        public OnPageChangeListener(nint handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Events

        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public event EventHandler<PageScrolledEventArgs> PageScrolled;

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        #endregion

        #region Methods

        public void OnPageScrollStateChanged(int state)
        {
            OnPageScrollStateChanged(new PageScrollStateChangedEventArgs { State = state });
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            // A new args object is built on every callback, so a handler that keeps or changes one
            // does not affect later events.
            OnPageScrolled(new PageScrolledEventArgs
            {
                Position = position,
                PositionOffset = positionOffset,
                PositionOffsetPixels = positionOffsetPixels
            });
        }

        public void OnPageSelected(int position)
        {
            OnPageSelected(new PageSelectedEventArgs { Position = position });
        }

        protected virtual void OnPageScrollStateChanged(PageScrollStateChangedEventArgs e)
        {
            // The null-conditional call turns a callback with no subscribers into a no-op.
            PageScrollStateChanged?.Invoke(this, e);
        }

        protected virtual void OnPageScrolled(PageScrolledEventArgs e)
        {
            PageScrolled?.Invoke(this, e);
        }

        protected virtual void OnPageSelected(PageSelectedEventArgs e)
        {
            PageSelected?.Invoke(this, e);
        }

        #endregion
    }

    public class PageScrollStateChangedEventArgs : EventArgs
    {
        #region Properties

        public int State { get; set; }

        #endregion
    }

    public class PageScrolledEventArgs : EventArgs
    {
        #region Properties

        public int Position { get; set; }

        public float PositionOffset { get; set; }

        public int PositionOffsetPixels { get; set; }

        #endregion
    }

    public class PageSelectedEventArgs : EventArgs
    {
        #region Properties

        public int Position { get; set; }

        #endregion
    }
}
