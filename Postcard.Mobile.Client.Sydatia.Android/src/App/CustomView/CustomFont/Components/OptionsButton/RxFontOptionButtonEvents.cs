/*
 * Wraps each event of one FontOptionButton in an IObservable, so reactive code can compose button
 * input and lifecycle callbacks instead of attaching delegates directly. Every property builds a
 * cold observable with Observable.Create: nothing touches the button until Subscribe runs. Then a
 * fresh handler forwards the event args to that observer's OnNext. The returned disposable removes
 * exactly that handler, so each subscription owns its own attachment and disposing one leaves the
 * others wired. The streams never call OnCompleted or OnError and end only when the subscriber
 * disposes.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton
{
    /// <summary>
    /// Holds no state beyond the wrapped button. Reading a property allocates a new observable each
    /// time but attaches nothing, so reading one without subscribing has no effect on the button.
    /// </summary>
    internal class RxFontOptionButtonEvents
    {
        /// <summary>
        /// The button every stream attaches to. It is readonly and set once, so all observables
        /// from one instance always target the same view.
        /// </summary>
        private readonly FontOptionButton _data;

        /// <summary>
        /// Stores the button without checking it, so a null argument fails only when a subscription
        /// first adds a handler to it, not here.
        /// </summary>
        public RxFontOptionButtonEvents(FontOptionButton data)
        {
            _data = data;
        }

        public IObservable<global::Android.Views.View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow =>
            Observable.Create<global::Android.Views.View.ViewAttachedToWindowEventArgs>(
                obs =>
                {
                    // The sender is discarded and only the args reach the observer. The handler is
                    // a new closure per Subscribe call, so two subscribers give two distinct
                    // delegates and each event is delivered to both.
                    EventHandler<global::Android.Views.View.ViewAttachedToWindowEventArgs> handler = (sender, e) => obs.OnNext(e);
                    // Attaching happens inside the subscribe function, so it runs once per
                    // subscriber and only at Subscribe time. Events raised before that are not
                    // replayed.
                    _data.ViewAttachedToWindow += handler;
                    // Removal relies on delegate equality with the captured handler instance, so
                    // only this subscriber's delegate is removed. Disposable.Create runs the
                    // action at most once, so disposing twice does not remove it again.
                    return Disposable.Create(() => { _data.ViewAttachedToWindow -= handler; });
                });

        /// <summary>
        /// Pairs with ViewAttachedToWindow, but a subscriber needing both must subscribe to each
        /// separately, since each property attaches only its own event.
        /// </summary>
        public IObservable<global::Android.Views.View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow =>
            Observable.Create<global::Android.Views.View.ViewDetachedFromWindowEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.ViewDetachedFromWindowEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ViewDetachedFromWindow += handler;
                    return Disposable.Create(() => { _data.ViewDetachedFromWindow -= handler; });
                });

        /// <summary>
        /// OnNext is called synchronously on whichever thread raises the event, with no scheduler
        /// in between, so observers run inside the view's own callback.
        /// </summary>
        public IObservable<global::Android.Views.View.LayoutChangeEventArgs> LayoutChange =>
            Observable.Create<global::Android.Views.View.LayoutChangeEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.LayoutChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.LayoutChange += handler;
                    return Disposable.Create(() => { _data.LayoutChange -= handler; });
                });

        public IObservable<global::Android.Views.View.UnhandledKeyEventEventArgs> UnhandledKeyEvent =>
            Observable.Create<global::Android.Views.View.UnhandledKeyEventEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.UnhandledKeyEventEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.UnhandledKeyEvent += handler;
                    return Disposable.Create(() => { _data.UnhandledKeyEvent -= handler; });
                });

        public IObservable<global::Android.Views.View.CapturedPointerEventArgs> CapturedPointer =>
            Observable.Create<global::Android.Views.View.CapturedPointerEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.CapturedPointerEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.CapturedPointer += handler;
                    return Disposable.Create(() => { _data.CapturedPointer -= handler; });
                });

        /// <summary>
        /// Click is raised through the non-generic EventHandler, so this stream is typed as plain
        /// EventArgs and carries no click-specific data. Observers that need the view must use the
        /// button itself.
        /// </summary>
        public IObservable<EventArgs> Click =>
            Observable.Create<EventArgs>(
                obs =>
                {
                    // Declared as EventHandler rather than EventHandler<T> to match the event's
                    // delegate type, which a generic handler would not fit.
                    EventHandler handler = (sender, e) => obs.OnNext(e);
                    _data.Click += handler;
                    return Disposable.Create(() => { _data.Click -= handler; });
                });

        public IObservable<global::Android.Views.View.ContextClickEventArgs> ContextClick =>
            Observable.Create<global::Android.Views.View.ContextClickEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.ContextClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ContextClick += handler;
                    return Disposable.Create(() => { _data.ContextClick -= handler; });
                });

        public IObservable<global::Android.Views.View.CreateContextMenuEventArgs> ContextMenuCreated =>
            Observable.Create<global::Android.Views.View.CreateContextMenuEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.CreateContextMenuEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ContextMenuCreated += handler;
                    return Disposable.Create(() => { _data.ContextMenuCreated -= handler; });
                });

        public IObservable<global::Android.Views.View.DragEventArgs> Drag =>
            Observable.Create<global::Android.Views.View.DragEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.DragEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.Drag += handler;
                    return Disposable.Create(() => { _data.Drag -= handler; });
                });

        public IObservable<global::Android.Views.View.GenericMotionEventArgs> GenericMotion =>
            Observable.Create<global::Android.Views.View.GenericMotionEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.GenericMotionEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.GenericMotion += handler;
                    return Disposable.Create(() => { _data.GenericMotion -= handler; });
                });

        public IObservable<global::Android.Views.View.HoverEventArgs> Hover =>
            Observable.Create<global::Android.Views.View.HoverEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.HoverEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.Hover += handler;
                    return Disposable.Create(() => { _data.Hover -= handler; });
                });

        /// <summary>
        /// The args object raised by the button is handed on as the same instance. Any property a
        /// subscriber sets on it is therefore seen by the code that raised the event once the
        /// handlers return.
        /// </summary>
        public IObservable<global::Android.Views.View.KeyEventArgs> KeyPress =>
            Observable.Create<global::Android.Views.View.KeyEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.KeyEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.KeyPress += handler;
                    return Disposable.Create(() => { _data.KeyPress -= handler; });
                });

        public IObservable<global::Android.Views.View.LongClickEventArgs> LongClick =>
            Observable.Create<global::Android.Views.View.LongClickEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.LongClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.LongClick += handler;
                    return Disposable.Create(() => { _data.LongClick -= handler; });
                });

        /// <summary>
        /// The type argument spans two lines only for length. The wiring matches LongClick but uses
        /// a separate event, so subscribing to one does not attach to the other.
        /// </summary>
        public IObservable<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>
            LongClickUseDefaultHapticFeedback =>
            Observable.Create<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.LongClickUseDefaultHapticFeedback += handler;
                    // Same single-handler removal as the other streams, only split across lines.
                    return Disposable.Create(
                        () => { _data.LongClickUseDefaultHapticFeedback -= handler; });
                });

        public IObservable<global::Android.Views.View.ScrollChangeEventArgs> ScrollChange =>
            Observable.Create<global::Android.Views.View.ScrollChangeEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.ScrollChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ScrollChange += handler;
                    return Disposable.Create(() => { _data.ScrollChange -= handler; });
                });

        public IObservable<global::Android.Views.View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange =>
            Observable.Create<global::Android.Views.View.SystemUiVisibilityChangeEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.SystemUiVisibilityChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.SystemUiVisibilityChange += handler;
                    return Disposable.Create(
                        () => { _data.SystemUiVisibilityChange -= handler; });
                });

        /// <summary>
        /// As with KeyPress, the args object is passed through unchanged. Because OnNext runs
        /// synchronously, a subscriber's changes to it are made before the event invocation
        /// finishes.
        /// </summary>
        public IObservable<global::Android.Views.View.TouchEventArgs> Touch =>
            Observable.Create<global::Android.Views.View.TouchEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.TouchEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.Touch += handler;
                    return Disposable.Create(() => { _data.Touch -= handler; });
                });

        public IObservable<global::Android.Views.View.FocusChangeEventArgs> FocusChange =>
            Observable.Create<global::Android.Views.View.FocusChangeEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.View.FocusChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.FocusChange += handler;
                    return Disposable.Create(() => { _data.FocusChange -= handler; });
                });

        /// <summary>
        /// ChildViewAdded and ChildViewRemoved take ViewGroup event args while the others take View
        /// or Animation args. The attach and detach pattern is unchanged.
        /// </summary>
        public IObservable<global::Android.Views.ViewGroup.ChildViewAddedEventArgs> ChildViewAdded =>
            Observable.Create<global::Android.Views.ViewGroup.ChildViewAddedEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.ViewGroup.ChildViewAddedEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ChildViewAdded += handler;
                    return Disposable.Create(() => { _data.ChildViewAdded -= handler; });
                });

        public IObservable<global::Android.Views.ViewGroup.ChildViewRemovedEventArgs> ChildViewRemoved =>
            Observable.Create<global::Android.Views.ViewGroup.ChildViewRemovedEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.ViewGroup.ChildViewRemovedEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.ChildViewRemoved += handler;
                    return Disposable.Create(() => { _data.ChildViewRemoved -= handler; });
                });

        /// <summary>
        /// The three animation streams each attach to their own event. Observing a full start,
        /// repeat and end sequence therefore needs three subscriptions, each disposed separately.
        /// </summary>
        public IObservable<global::Android.Views.Animations.Animation.AnimationEndEventArgs> AnimationEnd =>
            Observable.Create<global::Android.Views.Animations.Animation.AnimationEndEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.Animations.Animation.AnimationEndEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.AnimationEnd += handler;
                    return Disposable.Create(() => { _data.AnimationEnd -= handler; });
                });

        public IObservable<global::Android.Views.Animations.Animation.AnimationRepeatEventArgs> AnimationRepeat =>
            Observable.Create<global::Android.Views.Animations.Animation.AnimationRepeatEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.Animations.Animation.AnimationRepeatEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.AnimationRepeat += handler;
                    return Disposable.Create(() => { _data.AnimationRepeat -= handler; });
                });

        /// <summary>
        /// Like every stream here, this one stays attached until its subscription is disposed.
        /// Until then the button's event keeps a reference to the handler and, through it, to the
        /// observer, so undisposed subscriptions keep their observers reachable from the button.
        /// </summary>
        public IObservable<global::Android.Views.Animations.Animation.AnimationStartEventArgs> AnimationStart =>
            Observable.Create<global::Android.Views.Animations.Animation.AnimationStartEventArgs>(
                obs =>
                {
                    EventHandler<global::Android.Views.Animations.Animation.AnimationStartEventArgs> handler = (sender, e) => obs.OnNext(e);
                    _data.AnimationStart += handler;
                    return Disposable.Create(() => { _data.AnimationStart -= handler; });
                });
    }
}
