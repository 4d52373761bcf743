/*
 * Exposes every event of a TextButton (window attach and detach, layout, key and pointer input,
 * clicks, focus, text edits and editor actions) as an IObservable, so callers can compose them
 * with Rx operators instead of wiring handlers by hand. Each property has the same shape:
 * Observable.Create builds a cold sequence whose subscribe function attaches a fresh local handler
 * to the matching event, forwards each event argument to OnNext, and returns a disposable that
 * detaches that same handler. Nothing is attached to the button until someone subscribes, and each
 * subscription gets its own handler. No sequence ever calls OnCompleted or OnError, so disposing
 * the subscription is the only way to stop listening.
 */
using System;
using System.Reactive.Linq;
using Android.Views;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components
{
    /// <summary>
    /// Holds no state besides the wrapped button; all registration state lives in the delegates
    /// that each subscription attaches to the button's events and later removes.
    /// </summary>
    internal class RxTextButtonEvents
    {
        /// <summary>
        /// The button whose events are wrapped; the sequences touch it only at subscribe time, when
        /// the handler is attached, and at dispose time, when it is detached.
        /// </summary>
        readonly TextButton _data;

        /// <summary>
        /// Stores the reference without checking it, so a null button does not fail here but only
        /// when a sequence is subscribed and += is applied to its event.
        /// </summary>
        public RxTextButtonEvents(TextButton data) => _data = data;
        
        /// <summary>
        /// The getter builds a new observable on every access, which costs nothing until Subscribe
        /// is called. Two subscribers, whether on one instance or two, attach two separate
        /// handlers, and disposing one leaves the other attached.
        /// </summary>
        public IObservable<global::Android.Views.View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow =>
            Observable.Create<global::Android.Views.View.ViewAttachedToWindowEventArgs>
                (obs =>
                {
                    // Declared inside the subscribe lambda so that each subscription owns a
                    // distinct delegate; the -= in the returned disposable then removes exactly
                    // this one and never a handler belonging to another subscription. OnNext runs
                    // synchronously on the thread that raises the event.
                    void handler(object sender, global::Android.Views.View.ViewAttachedToWindowEventArgs e) => obs.OnNext(e);

                    // Attaching happens during Subscribe itself, so events raised before
                    // subscribing are never replayed to a late subscriber.
                    _data.ViewAttachedToWindow += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.ViewAttachedToWindow -= handler);
                });

        /// <summary>
        /// Same shape as ViewAttachedToWindow. Detaching the view from its window does not complete
        /// this or any other sequence in the class, so subscribers stay attached to the button
        /// until they dispose.
        /// </summary>
        public IObservable<global::Android.Views.View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow =>
            Observable.Create<global::Android.Views.View.ViewDetachedFromWindowEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.ViewDetachedFromWindowEventArgs e) => obs.OnNext(e);

                    // While subscribed, the button holds this handler and through it the observer,
                    // so the observer stays reachable for as long as the button does.
                    _data.ViewDetachedFromWindow += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.ViewDetachedFromWindow -= handler);
                });

        /// <summary>
        /// Passes LayoutChangeEventArgs through unchanged; any comparison of the old and new bounds
        /// is left to the subscriber.
        /// </summary>
        public IObservable<global::Android.Views.View.LayoutChangeEventArgs> LayoutChange =>
            Observable.Create<global::Android.Views.View.LayoutChangeEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.LayoutChangeEventArgs e) => obs.OnNext(e);

                    _data.LayoutChange += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.LayoutChange -= handler);
                });

        public IObservable<global::Android.Views.View.UnhandledKeyEventEventArgs> UnhandledKeyEvent =>
            Observable.Create<global::Android.Views.View.UnhandledKeyEventEventArgs>
                (obs =>
                {
                    // Each subscription forwards to its own observer, so two subscribers both
                    // receive every unhandled key event.
                    void handler(object sender, global::Android.Views.View.UnhandledKeyEventEventArgs e) => obs.OnNext(e);

                    _data.UnhandledKeyEvent += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.UnhandledKeyEvent -= handler);
                });

        public IObservable<global::Android.Views.View.CapturedPointerEventArgs> CapturedPointer =>
            Observable.Create<global::Android.Views.View.CapturedPointerEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.CapturedPointerEventArgs e) => obs.OnNext(e);

                    _data.CapturedPointer += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.CapturedPointer -= handler);
                });

        /// <summary>
        /// Click is the only event here typed with plain EventArgs, so subscribers learn only that
        /// a click happened and get no further payload.
        /// </summary>
        public IObservable<EventArgs> Click =>
            Observable.Create<EventArgs>
                (obs =>
                {
                    void handler(object sender, EventArgs e) => obs.OnNext(e);

                    _data.Click += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.Click -= handler);
                });

        public IObservable<global::Android.Views.View.ContextClickEventArgs> ContextClick =>
            Observable.Create<global::Android.Views.View.ContextClickEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.ContextClickEventArgs e) => obs.OnNext(e);

                    _data.ContextClick += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.ContextClick -= handler);
                });

        /// <summary>
        /// Emits once per context menu creation; adding items to the menu in the event args is left
        /// to the subscriber's OnNext.
        /// </summary>
        public IObservable<global::Android.Views.View.CreateContextMenuEventArgs> ContextMenuCreated =>
            Observable.Create<global::Android.Views.View.CreateContextMenuEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.CreateContextMenuEventArgs e) => obs.OnNext(e);

                    _data.ContextMenuCreated += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.ContextMenuCreated -= handler);
                });

        /// <summary>
        /// Every drag event for this button arrives on the same sequence; telling the drag phases
        /// apart is left to the subscriber.
        /// </summary>
        public IObservable<global::Android.Views.View.DragEventArgs> Drag =>
            Observable.Create<global::Android.Views.View.DragEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.DragEventArgs e) => obs.OnNext(e);

                    _data.Drag += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.Drag -= handler);
                });

        public IObservable<global::Android.Views.View.GenericMotionEventArgs> GenericMotion =>
            Observable.Create<global::Android.Views.View.GenericMotionEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.GenericMotionEventArgs e) => obs.OnNext(e);

                    _data.GenericMotion += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.GenericMotion -= handler);
                });

        public IObservable<global::Android.Views.View.HoverEventArgs> Hover =>
            Observable.Create<global::Android.Views.View.HoverEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.HoverEventArgs e) => obs.OnNext(e);

                    _data.Hover += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.Hover -= handler);
                });

        /// <summary>
        /// The handler never reads or sets Handled on the args. Because OnNext is called
        /// synchronously inside the event, a subscriber with no scheduler hop in between can still
        /// set it before control returns to the view; after ObserveOn or a similar operator the
        /// view has already read it.
        /// </summary>
        public IObservable<global::Android.Views.View.KeyEventArgs> KeyPress =>
            Observable.Create<global::Android.Views.View.KeyEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.KeyEventArgs e) => obs.OnNext(e);

                    _data.KeyPress += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.KeyPress -= handler);
                });

        /// <summary>
        /// Same synchronous rule as KeyPress: whether the long click counts as consumed depends
        /// only on what a subscriber sets on the args before OnNext returns.
        /// </summary>
        public IObservable<global::Android.Views.View.LongClickEventArgs> LongClick =>
            Observable.Create<global::Android.Views.View.LongClickEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.LongClickEventArgs e) => obs.OnNext(e);

                    _data.LongClick += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.LongClick -= handler);
                });

        public IObservable<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback =>
            Observable.Create<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs e) => obs.OnNext(e);

                    _data.LongClickUseDefaultHapticFeedback += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.LongClickUseDefaultHapticFeedback -= handler);
                });

        public IObservable<global::Android.Views.View.ScrollChangeEventArgs> ScrollChange =>
            Observable.Create<global::Android.Views.View.ScrollChangeEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.ScrollChangeEventArgs e) => obs.OnNext(e);

                    _data.ScrollChange += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.ScrollChange -= handler);
                });

        public IObservable<global::Android.Views.View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange =>
            Observable.Create<global::Android.Views.View.SystemUiVisibilityChangeEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.SystemUiVisibilityChangeEventArgs e) => obs.OnNext(e);

                    _data.SystemUiVisibilityChange += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.SystemUiVisibilityChange -= handler);
                });

        /// <summary>
        /// Touch events can arrive many times per gesture; each one becomes a separate OnNext with
        /// no batching, so any throttling or filtering belongs in the subscriber's operators.
        /// </summary>
        public IObservable<global::Android.Views.View.TouchEventArgs> Touch =>
            Observable.Create<global::Android.Views.View.TouchEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.TouchEventArgs e) => obs.OnNext(e);

                    _data.Touch += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.Touch -= handler);
                });

        /// <summary>
        /// Fires both when the button gains focus and when it loses it; subscribers read the focus
        /// flag on the args to tell the two apart.
        /// </summary>
        public IObservable<global::Android.Views.View.FocusChangeEventArgs> FocusChange =>
            Observable.Create<global::Android.Views.View.FocusChangeEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Views.View.FocusChangeEventArgs e) => obs.OnNext(e);

                    _data.FocusChange += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.FocusChange -= handler);
                });

        /// <summary>
        /// Unlike the two text sequences below, this one carries AfterTextChangedEventArgs rather
        /// than TextChangedEventArgs.
        /// </summary>
        public IObservable<global::Android.Text.AfterTextChangedEventArgs> AfterTextChanged =>
            Observable.Create<global::Android.Text.AfterTextChangedEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Text.AfterTextChangedEventArgs e) => obs.OnNext(e);

                    _data.AfterTextChanged += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.AfterTextChanged -= handler);
                });

        /// <summary>
        /// BeforeTextChanged and TextChanged carry the same argument type, so which event produced
        /// a value is known only from the sequence it was read from; merging the two loses that
        /// distinction.
        /// </summary>
        public IObservable<global::Android.Text.TextChangedEventArgs> BeforeTextChanged =>
            Observable.Create<global::Android.Text.TextChangedEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Text.TextChangedEventArgs e) => obs.OnNext(e);

                    _data.BeforeTextChanged += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.BeforeTextChanged -= handler);
                });

        public IObservable<global::Android.Text.TextChangedEventArgs> TextChanged =>
            Observable.Create<global::Android.Text.TextChangedEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Text.TextChangedEventArgs e) => obs.OnNext(e);

                    _data.TextChanged += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.TextChanged -= handler);
                });

        /// <summary>
        /// As with KeyPress, Handled on these args is left to subscribers, and only one that sets
        /// it synchronously inside OnNext affects how the editor action is treated.
        /// </summary>
        public IObservable<global::Android.Widget.TextView.EditorActionEventArgs> EditorAction =>
            Observable.Create<global::Android.Widget.TextView.EditorActionEventArgs>
                (obs =>
                {
                    void handler(object sender, global::Android.Widget.TextView.EditorActionEventArgs e) => obs.OnNext(e);

                    // Like every other sequence in this class, this one keeps emitting until its
                    // subscription is disposed and never completes on its own.
                    _data.EditorAction += handler;

                    // return Disposable
                    return System.Reactive.Disposables.Disposable.Create
                        (() => _data.EditorAction -= handler);
                });
    }
}
