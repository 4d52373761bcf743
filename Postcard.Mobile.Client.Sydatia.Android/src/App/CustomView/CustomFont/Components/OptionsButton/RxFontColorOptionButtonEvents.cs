/*
 * Wraps each event of one FontColorOptionButton, taken through the primary constructor and shared
 * by every property, in a cold observable built with Observable.Create. Nothing is attached to the
 * button until a stream is subscribed. Each subscription then adds its own handler, passes only
 * the event arguments to its observer, and removes that same handler when the subscription is
 * disposed. Reading a property twice gives two independent observables, and two live subscriptions
 * mean two handlers, so each event reaches every observer once. No stream ever calls OnCompleted
 * or OnError, so each one ends only when it is disposed.
 */
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Views;
using Android.Views.Animations;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;

/// <summary>
/// Rx font color option button events.
/// </summary>
class RxFontColorOptionButtonEvents(FontColorOptionButton data)
{
    // Observe View Attached
    public IObservable<View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow => Observable.Create<View.ViewAttachedToWindowEventArgs>(
        obs =>
        {
            // The sender is dropped, so observers get only e. OnNext runs synchronously inside the
            // event raise, so any exception an observer throws comes back out through the button's
            // event invocation.
            void handler(object sender, View.ViewAttachedToWindowEventArgs e) => obs.OnNext(e);
            // The handler is attached only here, at subscription time. The local function becomes
            // a delegate whose target is this subscription's closure, which holds obs.
            data.ViewAttachedToWindow += handler;
            // The -= builds a new delegate from the same method and the same closure instance.
            // Delegate equality compares method and target, so this removes exactly the handler
            // added above and leaves other subscribers' handlers in place. Disposable.Create runs
            // this action at most once, so disposing twice removes nothing extra.
            return Disposable.Create(() => data.ViewAttachedToWindow -= handler);
        });

    // Observe View Detached
    public IObservable<View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow => Observable.Create<View.ViewDetachedFromWindowEventArgs>(
        obs =>
        {
            void handler(object sender, View.ViewDetachedFromWindowEventArgs e) => obs.OnNext(e);
            // Detaching from the window does not end any subscription here. A handler stays on the
            // button until its own subscription is disposed, even after the view has left the
            // window.
            data.ViewDetachedFromWindow += handler;
            return Disposable.Create(() => data.ViewDetachedFromWindow -= handler);
        });

    // Observe View LayoutChange
    public IObservable<View.LayoutChangeEventArgs> LayoutChange => Observable.Create<View.LayoutChangeEventArgs>(
        obs =>
        {
            void handler(object sender, View.LayoutChangeEventArgs e) => obs.OnNext(e);
            // Nothing is buffered, so layout changes that happen before Subscribe are never
            // delivered to a later observer.
            data.LayoutChange += handler;
            return Disposable.Create(() => data.LayoutChange -= handler);
        });

    // Observe View UnhandledKeyEvent
    public IObservable<View.UnhandledKeyEventEventArgs> UnhandledKeyEvent => Observable.Create<View.UnhandledKeyEventEventArgs>(
        obs =>
        {
            // These arguments carry a Handled flag that is read after the handler returns, and
            // this handler never sets it. An observer that wants to change it must do so
            // synchronously inside OnNext. After an ObserveOn or any other scheduler hop, the
            // handler has already returned.
            void handler(object sender, View.UnhandledKeyEventEventArgs e) => obs.OnNext(e);
            data.UnhandledKeyEvent += handler;
            return Disposable.Create(() => data.UnhandledKeyEvent -= handler);
        });

    // Observe View CapturedPointer
    public IObservable<View.CapturedPointerEventArgs> CapturedPointer => Observable.Create<View.CapturedPointerEventArgs>(
        obs =>
        {
            // The Handled rule above applies to captured pointer arguments as well.
            void handler(object sender, View.CapturedPointerEventArgs e) => obs.OnNext(e);
            data.CapturedPointer += handler;
            return Disposable.Create(() => data.CapturedPointer -= handler);
        });

    // Observe View Click
    public IObservable<EventArgs> Click => Observable.Create<EventArgs>(
        obs =>
        {
            // Click carries plain EventArgs with no payload, so this stream only signals that a
            // click happened.
            void handler(object sender, EventArgs e) => obs.OnNext(e);
            data.Click += handler;
            return Disposable.Create(() => data.Click -= handler);
        });

    // Observe View ContextClick
    public IObservable<View.ContextClickEventArgs> ContextClick => Observable.Create<View.ContextClickEventArgs>(
        obs =>
        {
            void handler(object sender, View.ContextClickEventArgs e) => obs.OnNext(e);
            data.ContextClick += handler;
            return Disposable.Create(() => data.ContextClick -= handler);
        });

    // Observe View ContextMenuCreated
    public IObservable<View.CreateContextMenuEventArgs> ContextMenuCreated => Observable.Create<View.CreateContextMenuEventArgs>(
        obs =>
        {
            // Because OnNext runs inside the raise, an observer can fill the menu held in e while
            // the handler is still running. Work deferred to a scheduler runs only after the
            // handler has returned.
            void handler(object sender, View.CreateContextMenuEventArgs e) => obs.OnNext(e);
            data.ContextMenuCreated += handler;
            return Disposable.Create(() => data.ContextMenuCreated -= handler);
        });

    // Observe View Drag
    public IObservable<View.DragEventArgs> Drag => Observable.Create<View.DragEventArgs>(
        obs =>
        {
            void handler(object sender, View.DragEventArgs e) => obs.OnNext(e);
            data.Drag += handler;
            return Disposable.Create(() => data.Drag -= handler);
        });

    // Observe View GenericMotion
    public IObservable<View.GenericMotionEventArgs> GenericMotion => Observable.Create<View.GenericMotionEventArgs>(
        obs =>
        {
            // The same synchronous Handled rule applies to generic motion, hover and drag
            // arguments.
            void handler(object sender, View.GenericMotionEventArgs e) => obs.OnNext(e);
            data.GenericMotion += handler;
            return Disposable.Create(() => data.GenericMotion -= handler);
        });

    // Observe View Hover
    public IObservable<View.HoverEventArgs> Hover => Observable.Create<View.HoverEventArgs>(
        obs =>
        {
            void handler(object sender, View.HoverEventArgs e) => obs.OnNext(e);
            data.Hover += handler;
            return Disposable.Create(() => data.Hover -= handler);
        });

    // Observe View KeyPress
    public IObservable<View.KeyEventArgs> KeyPress => Observable.Create<View.KeyEventArgs>(
        obs =>
        {
            // Key presses follow the same Handled rule as the unhandled key stream above.
            void handler(object sender, View.KeyEventArgs e) => obs.OnNext(e);
            data.KeyPress += handler;
            return Disposable.Create(() => data.KeyPress -= handler);
        });

    // Observe View LongClick
    public IObservable<View.LongClickEventArgs> LongClick => Observable.Create<View.LongClickEventArgs>(
        obs =>
        {
            // Long clicks follow the same Handled rule, so an observer that sets it must do so
            // inside OnNext.
            void handler(object sender, View.LongClickEventArgs e) => obs.OnNext(e);
            data.LongClick += handler;
            return Disposable.Create(() => data.LongClick -= handler);
        });

    // Observe View LongClickUseDefaultHapticFeedback
    public IObservable<View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback => Observable.Create<View.LongClickUseDefaultHapticFeedbackEventArgs>(
        obs =>
        {
            void handler(object sender, View.LongClickUseDefaultHapticFeedbackEventArgs e) => obs.OnNext(e);
            data.LongClickUseDefaultHapticFeedback += handler;
            return Disposable.Create(() => data.LongClickUseDefaultHapticFeedback -= handler);
        });

    // Observe View ScrollChange
    public IObservable<View.ScrollChangeEventArgs> ScrollChange => Observable.Create<View.ScrollChangeEventArgs>(
        obs =>
        {
            void handler(object sender, View.ScrollChangeEventArgs e) => obs.OnNext(e);
            data.ScrollChange += handler;
            return Disposable.Create(() => data.ScrollChange -= handler);
        });

    // Observe View SystemUiVisibilityChange
    public IObservable<View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange => Observable.Create<View.SystemUiVisibilityChangeEventArgs>(
        obs =>
        {
            void handler(object sender, View.SystemUiVisibilityChangeEventArgs e) => obs.OnNext(e);
            data.SystemUiVisibilityChange += handler;
            return Disposable.Create(() => data.SystemUiVisibilityChange -= handler);
        });

    // Observe View Touch
    public IObservable<View.TouchEventArgs> Touch => Observable.Create<View.TouchEventArgs>(
        obs =>
        {
            // The same Handled rule applies to touches. When several subscriptions are live, each
            // handler receives the same e in the order the handlers were added, so a later
            // observer sees whatever an earlier one set.
            void handler(object sender, View.TouchEventArgs e) => obs.OnNext(e);
            data.Touch += handler;
            return Disposable.Create(() => data.Touch -= handler);
        });

    // Observe View FocusChange
    public IObservable<View.FocusChangeEventArgs> FocusChange => Observable.Create<View.FocusChangeEventArgs>(
        obs =>
        {
            void handler(object sender, View.FocusChangeEventArgs e) => obs.OnNext(e);
            // Focus gains and losses both arrive on this one stream. Observers tell them apart
            // from e, not from separate streams.
            data.FocusChange += handler;
            return Disposable.Create(() => data.FocusChange -= handler);
        });

    // Observe ViewGroup ChildViewAdded
    public IObservable<ViewGroup.ChildViewAddedEventArgs> ChildViewAdded => Observable.Create<ViewGroup.ChildViewAddedEventArgs>(
        obs =>
        {
            void handler(object sender, ViewGroup.ChildViewAddedEventArgs e) => obs.OnNext(e);
            // Only children added while a subscription is live are reported. Children added
            // earlier are not replayed to a late subscriber.
            data.ChildViewAdded += handler;
            return Disposable.Create(() => data.ChildViewAdded -= handler);
        });

    // Observe ViewGroup ChildViewRemoved
    public IObservable<ViewGroup.ChildViewRemovedEventArgs> ChildViewRemoved => Observable.Create<ViewGroup.ChildViewRemovedEventArgs>(
        obs =>
        {
            void handler(object sender, ViewGroup.ChildViewRemovedEventArgs e) => obs.OnNext(e);
            // Removals are unpaired with additions here, so an observer that tracks children must
            // hold both streams open over the same span.
            data.ChildViewRemoved += handler;
            return Disposable.Create(() => data.ChildViewRemoved -= handler);
        });

    // Observe ViewGroup AnimationEnd
    public IObservable<Animation.AnimationEndEventArgs> AnimationEnd => Observable.Create<Animation.AnimationEndEventArgs>(
        obs =>
        {
            void handler(object sender, Animation.AnimationEndEventArgs e) => obs.OnNext(e);
            // The three animation streams are separate subscriptions. To pair a start with its
            // end, subscribe to both before the animation begins, because nothing raised earlier
            // is kept.
            data.AnimationEnd += handler;
            return Disposable.Create(() => data.AnimationEnd -= handler);
        });

    // Observe ViewGroup AnimationRepeat
    public IObservable<Animation.AnimationRepeatEventArgs> AnimationRepeat => Observable.Create<Animation.AnimationRepeatEventArgs>(
        obs =>
        {
            void handler(object sender, Animation.AnimationRepeatEventArgs e) => obs.OnNext(e);
            // A repeat is raised between a start and an end, so counting these gives the number of
            // repeats only if the subscription was live from the start.
            data.AnimationRepeat += handler;
            return Disposable.Create(() => data.AnimationRepeat -= handler);
        });

    // Observe ViewGroup AnimationStart
    public IObservable<Animation.AnimationStartEventArgs> AnimationStart => Observable.Create<Animation.AnimationStartEventArgs>(
        obs =>
        {
            void handler(object sender, Animation.AnimationStartEventArgs e) => obs.OnNext(e);
            // As with every stream here, disposing this subscription detaches only its own
            // handler. Other observers of AnimationStart keep receiving events.
            data.AnimationStart += handler;
            return Disposable.Create(() => data.AnimationStart -= handler);
        });
}
