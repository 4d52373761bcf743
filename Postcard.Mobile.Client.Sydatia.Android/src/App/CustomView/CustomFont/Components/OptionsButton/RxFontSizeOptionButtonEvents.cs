/*
 * Wraps each event of the given button in an observable so callers can combine them with Rx
 * operators. Every property follows the same pattern: subscribing runs the Observable.Create
 * callback, which attaches one handler that forwards the event arguments to that subscriber, and
 * disposing the subscription detaches exactly that handler. Nothing is attached until Subscribe is
 * called, and each subscriber gets its own handler. The streams only ever emit values and never
 * complete or fail, so subscriptions must be disposed to release the button's handlers.
 */
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Widget;
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using static Android.Views.View;

namespace Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton;

/// <summary>
/// The button is captured by the primary constructor parameter and kept for the object's lifetime;
/// each observable below attaches to it when subscribed, not when the property is read.
/// </summary>
internal class RxFontSizeOptionButtonEvents(FontSizeOptionButton data)
{
    /// <summary>
    /// Each read of this property builds a new cold observable, and each subscription adds its own
    /// handler: with two subscriptions the button holds two handlers, and every event reaches each
    /// subscriber once.
    /// </summary>
    public IObservable<ViewAttachedToWindowEventArgs> ViewAttachedToWindow
        => Observable.Create<ViewAttachedToWindowEventArgs>(obs => {
            // The handler is kept in a local so the removal below unsubscribes the same delegate
            // instance; a new lambda written inside the removal would not match, and the handler
            // would stay attached. The sender is dropped, so subscribers see only the event
            // arguments.
            EventHandler<ViewAttachedToWindowEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ViewAttachedToWindow += onEvent;
            // Until this handle is disposed, the button's event holds a reference to the
            // subscriber's observer; Disposable.Create runs its action at most once, so disposing
            // twice is harmless.
            return Disposable.Create(() => data.ViewAttachedToWindow -= onEvent);
        });

    /// <summary>
    /// Handlers are not tied to the view's lifetime and stay attached after it leaves the window.
    /// This stream can bound other subscriptions, for example with TakeUntil, so they end when the
    /// view detaches.
    /// </summary>
    public IObservable<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow
        => Observable.Create<ViewDetachedFromWindowEventArgs>(obs => {
            EventHandler<ViewDetachedFromWindowEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ViewDetachedFromWindow += onEvent;
            return Disposable.Create(() => data.ViewDetachedFromWindow -= onEvent);
        });

    /// <summary>
    /// Like every stream here, this one never signals completion, so operators that wait for the
    /// end, such as ToList or LastAsync, never produce a result.
    /// </summary>
    public IObservable<LayoutChangeEventArgs> LayoutChange
        => Observable.Create<LayoutChangeEventArgs>(obs => {
            EventHandler<LayoutChangeEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.LayoutChange += onEvent;
            return Disposable.Create(() => data.LayoutChange -= onEvent);
        });

    public IObservable<UnhandledKeyEventEventArgs> UnhandledKeyEvent
        => Observable.Create<UnhandledKeyEventEventArgs>(obs => {
            EventHandler<UnhandledKeyEventEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.UnhandledKeyEvent += onEvent;
            return Disposable.Create(() => data.UnhandledKeyEvent -= onEvent);
        });

    public IObservable<CapturedPointerEventArgs> CapturedPointer
        => Observable.Create<CapturedPointerEventArgs>(obs => {
            EventHandler<CapturedPointerEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.CapturedPointer += onEvent;
            return Disposable.Create(() => data.CapturedPointer -= onEvent);
        });

    /// <summary>
    /// Click is raised through the non-generic EventHandler, so this stream is typed as plain
    /// EventArgs and carries no click details, only the fact that a click happened.
    /// </summary>
    public IObservable<EventArgs> Click
        => Observable.Create<EventArgs>(obs => {
            EventHandler onEvent = (sender, e) => obs.OnNext(e);
            data.Click += onEvent;
            return Disposable.Create(() => data.Click -= onEvent);
        });

    public IObservable<ContextClickEventArgs> ContextClick
        => Observable.Create<ContextClickEventArgs>(obs => {
            EventHandler<ContextClickEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ContextClick += onEvent;
            return Disposable.Create(() => data.ContextClick -= onEvent);
        });

    public IObservable<CreateContextMenuEventArgs> ContextMenuCreated
        => Observable.Create<CreateContextMenuEventArgs>(obs => {
            EventHandler<CreateContextMenuEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ContextMenuCreated += onEvent;
            return Disposable.Create(() => data.ContextMenuCreated -= onEvent);
        });

    public IObservable<DragEventArgs> Drag
        => Observable.Create<DragEventArgs>(obs => {
            EventHandler<DragEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.Drag += onEvent;
            return Disposable.Create(() => data.Drag -= onEvent);
        });

    public IObservable<GenericMotionEventArgs> GenericMotion
        => Observable.Create<GenericMotionEventArgs>(obs => {
            EventHandler<GenericMotionEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.GenericMotion += onEvent;
            return Disposable.Create(() => data.GenericMotion -= onEvent);
        });

    public IObservable<HoverEventArgs> Hover
        => Observable.Create<HoverEventArgs>(obs => {
            EventHandler<HoverEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.Hover += onEvent;
            return Disposable.Create(() => data.Hover -= onEvent);
        });

    public IObservable<KeyEventArgs> KeyPress
        => Observable.Create<KeyEventArgs>(obs => {
            EventHandler<KeyEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.KeyPress += onEvent;
            return Disposable.Create(() => data.KeyPress -= onEvent);
        });

    /// <summary>
    /// OnNext runs synchronously inside the event, so a subscriber can still change the arguments,
    /// such as Handled, before the button's event returns.
    /// </summary>
    public IObservable<LongClickEventArgs> LongClick
        => Observable.Create<LongClickEventArgs>(obs => {
            EventHandler<LongClickEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.LongClick += onEvent;
            return Disposable.Create(() => data.LongClick -= onEvent);
        });

    public IObservable<LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback
        => Observable.Create<LongClickUseDefaultHapticFeedbackEventArgs>(obs => {
            EventHandler<LongClickUseDefaultHapticFeedbackEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.LongClickUseDefaultHapticFeedback += onEvent;
            return Disposable.Create(() => data.LongClickUseDefaultHapticFeedback -= onEvent);
        });

    public IObservable<ScrollChangeEventArgs> ScrollChange
        => Observable.Create<ScrollChangeEventArgs>(obs => {
            EventHandler<ScrollChangeEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ScrollChange += onEvent;
            return Disposable.Create(() => data.ScrollChange -= onEvent);
        });

    public IObservable<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange
        => Observable.Create<SystemUiVisibilityChangeEventArgs>(obs => {
            EventHandler<SystemUiVisibilityChangeEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.SystemUiVisibilityChange += onEvent;
            return Disposable.Create(() => data.SystemUiVisibilityChange -= onEvent);
        });

    /// <summary>
    /// A subscriber that sets Handled on the touch arguments must do so before any scheduler hop
    /// such as ObserveOn; after the hop the event has already returned and the change no longer
    /// reaches the dispatch.
    /// </summary>
    public IObservable<TouchEventArgs> Touch
        => Observable.Create<TouchEventArgs>(obs => {
            EventHandler<TouchEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.Touch += onEvent;
            return Disposable.Create(() => data.Touch -= onEvent);
        });

    public IObservable<FocusChangeEventArgs> FocusChange
        => Observable.Create<FocusChangeEventArgs>(obs => {
            EventHandler<FocusChangeEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.FocusChange += onEvent;
            return Disposable.Create(() => data.FocusChange -= onEvent);
        });

    /// <summary>
    /// Added and removed are separate streams with separate handlers, so tracking the current set
    /// of children takes a subscription to both, for example merged.
    /// </summary>
    public IObservable<ViewGroup.ChildViewAddedEventArgs> ChildViewAdded
        => Observable.Create<ViewGroup.ChildViewAddedEventArgs>(obs => {
            EventHandler<ViewGroup.ChildViewAddedEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ChildViewAdded += onEvent;
            return Disposable.Create(() => data.ChildViewAdded -= onEvent);
        });

    public IObservable<ViewGroup.ChildViewRemovedEventArgs> ChildViewRemoved
        => Observable.Create<ViewGroup.ChildViewRemovedEventArgs>(obs => {
            EventHandler<ViewGroup.ChildViewRemovedEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.ChildViewRemoved += onEvent;
            return Disposable.Create(() => data.ChildViewRemoved -= onEvent);
        });

    /// <summary>
    /// The three animation streams attach independently, and events raised before Subscribe are not
    /// replayed, so to see one run from start to end, subscribe to start and end before it begins.
    /// </summary>
    public IObservable<Animation.AnimationEndEventArgs> AnimationEnd
        => Observable.Create<Animation.AnimationEndEventArgs>(obs => {
            EventHandler<Animation.AnimationEndEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.AnimationEnd += onEvent;
            return Disposable.Create(() => data.AnimationEnd -= onEvent);
        });

    public IObservable<Animation.AnimationRepeatEventArgs> AnimationRepeat
        => Observable.Create<Animation.AnimationRepeatEventArgs>(obs => {
            EventHandler<Animation.AnimationRepeatEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.AnimationRepeat += onEvent;
            return Disposable.Create(() => data.AnimationRepeat -= onEvent);
        });

    public IObservable<Animation.AnimationStartEventArgs> AnimationStart
        => Observable.Create<Animation.AnimationStartEventArgs>(obs => {
            EventHandler<Animation.AnimationStartEventArgs> onEvent = (sender, e) => obs.OnNext(e);
            data.AnimationStart += onEvent;
            return Disposable.Create(() => data.AnimationStart -= onEvent);
        });
}
