/*
 * Wraps the events of one ConstraintLayout as cold IObservable streams built with
 * Observable.Create, so each raised event reaches the subscriber as an OnNext value carrying only
 * the event arguments, with the sender dropped. Each property getter builds a new observable and
 * touches the view only when someone subscribes. Subscribing adds a handler, and disposing the
 * subscription removes that same handler. The wrapped layout is the only shared state and is fixed
 * at construction. No stream ever calls OnCompleted or OnError, so each one ends only when its
 * subscriber disposes it.
 */
using System;
using System.Reactive.Linq;
using Android.Runtime;
using ReactiveUI;

namespace AndroidX.ConstraintLayout.Widget;

// ReSharper disable once InconsistentNaming
class RxConstraintLayoutEvents
{
    /// <summary>
    /// Every stream reads this layout when it is subscribed, not when the property is read. It is
    /// set once and never replaced, so all subscriptions from one instance attach to the same view.
    /// </summary>
    private readonly ConstraintLayout _data;

    /// <summary>
    /// The argument is not checked. If it is null, construction still succeeds, and the first
    /// subscription to any stream throws when it tries to add its handler.
    /// </summary>
    public RxConstraintLayoutEvents(ConstraintLayout data)
    {
        _data = data;
    }

    /// <summary>
    /// Each read of this property returns a distinct observable, but nothing is attached until
    /// Subscribe. Reading the property and dropping the result therefore costs nothing and leaves
    /// no handler on the view.
    /// </summary>
    public IObservable<Android.Views.View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow
    {
        get
        {
            // Observable.Create runs the lambda once per subscription, so two subscribers get two
            // separate handlers. Each subscriber sees every event once, and disposing one leaves
            // the other attached.
            return Observable.Create<Android.Views.View.ViewAttachedToWindowEventArgs>(
                obs =>
                {
                    // The delegate is kept in a local so that the removal below passes the exact
                    // instance that was added. A fresh lambda with the same body would be a
                    // different delegate and would leave the original attached, together with the
                    // observer it captures.
                    EventHandler<Android.Views.View.ViewAttachedToWindowEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.View)_data).ViewAttachedToWindow += handler;
                    // Disposable.Create runs its action at most once, so disposing a subscription
                    // twice removes the handler only once. Disposal is also the only way to
                    // detach, because the stream never terminates.
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).ViewAttachedToWindow -= handler);
                });
        }
    }

    /// <summary>
    /// Same subscribe and dispose pairing as the attach stream. A subscriber that wants both events
    /// must subscribe to each, and each subscription owns its own handler.
    /// </summary>
    public IObservable<Android.Views.View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow
    {
        get
        {
            return Observable.Create<Android.Views.View.ViewDetachedFromWindowEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.ViewDetachedFromWindowEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.View)_data).ViewDetachedFromWindow += handler;
                    // Without this removal, the observer would stay reachable from the view's
                    // event list for as long as the layout lives.
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).ViewDetachedFromWindow -= handler);
                });
        }
    }

    /// <summary>
    /// Each OnNext carries the LayoutChangeEventArgs exactly as the view raised them. Nothing is
    /// filtered or deduplicated, so a layout pass that reports the same bounds still produces a
    /// value.
    /// </summary>
    public IObservable<Android.Views.View.LayoutChangeEventArgs> LayoutChange
    {
        get
        {
            return Observable.Create<Android.Views.View.LayoutChangeEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.LayoutChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).LayoutChange += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).LayoutChange -= handler);
                });
        }
    }

    /// <summary>
    /// The handler only forwards the arguments and never modifies them, so whatever those arguments
    /// report back to the view is left as raised.
    /// </summary>
    public IObservable<Android.Views.View.UnhandledKeyEventEventArgs> UnhandledKeyEvent
    {
        get
        {
            return Observable.Create<Android.Views.View.UnhandledKeyEventEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.UnhandledKeyEventEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).UnhandledKeyEvent += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).UnhandledKeyEvent -= handler);
                });
        }
    }

    /// <summary>
    /// Follows the same pattern: one handler per subscription, added on subscribe and removed on
    /// dispose.
    /// </summary>
    public IObservable<Android.Views.View.CapturedPointerEventArgs> CapturedPointer
    {
        get
        {
            return Observable.Create<Android.Views.View.CapturedPointerEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.CapturedPointerEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).CapturedPointer += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).CapturedPointer -= handler);
                });
        }
    }

    /// <summary>
    /// This is the one stream typed as plain EventArgs, because Click uses the non-generic
    /// EventHandler. Subscribers receive the arguments object and no information about the sender.
    /// </summary>
    public IObservable<EventArgs> Click
    {
        get
        {
            return Observable.Create<EventArgs>(
                obs =>
                {
                    // The non-generic EventHandler matches the Click event's delegate type. A
                    // generic handler would not compile against it.
                    EventHandler handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).Click += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).Click -= handler);
                });
        }
    }

    /// <summary>
    /// The cast picks the event declared on View. For a ConstraintLayout it is an upcast and cannot
    /// fail.
    /// </summary>
    public IObservable<Android.Views.View.ContextClickEventArgs> ContextClick
    {
        get
        {
            return Observable.Create<Android.Views.View.ContextClickEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.ContextClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).ContextClick += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).ContextClick -= handler);
                });
        }
    }

    /// <summary>
    /// Exposes ContextMenuCreated as it is named on View. The arguments object is forwarded to
    /// subscribers unchanged.
    /// </summary>
    public IObservable<Android.Views.View.CreateContextMenuEventArgs> ContextMenuCreated
    {
        get
        {
            return Observable.Create<Android.Views.View.CreateContextMenuEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.CreateContextMenuEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).ContextMenuCreated += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).ContextMenuCreated -= handler);
                });
        }
    }

    /// <summary>
    /// Each drag callback becomes one OnNext. A single drag gesture can therefore emit many values
    /// before the subscriber disposes.
    /// </summary>
    public IObservable<Android.Views.View.DragEventArgs> Drag
    {
        get
        {
            return Observable.Create<Android.Views.View.DragEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.DragEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).Drag += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).Drag -= handler);
                });
        }
    }

    /// <summary>
    /// Same one-handler-per-subscription pattern, with the cast to View selecting the base event.
    /// </summary>
    public IObservable<Android.Views.View.GenericMotionEventArgs> GenericMotion
    {
        get
        {
            return Observable.Create<Android.Views.View.GenericMotionEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.GenericMotionEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).GenericMotion += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).GenericMotion -= handler);
                });
        }
    }

    /// <summary>
    /// Hover events are forwarded one to one. Nothing is throttled or batched here, so any rate
    /// limiting belongs to the subscriber.
    /// </summary>
    public IObservable<Android.Views.View.HoverEventArgs> Hover
    {
        get
        {
            return Observable.Create<Android.Views.View.HoverEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.HoverEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).Hover += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).Hover -= handler);
                });
        }
    }

    /// <summary>
    /// Key events arrive with their KeyEventArgs untouched, so a subscriber can read the key code
    /// and action directly.
    /// </summary>
    public IObservable<Android.Views.View.KeyEventArgs> KeyPress
    {
        get
        {
            return Observable.Create<Android.Views.View.KeyEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.KeyEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).KeyPress += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).KeyPress -= handler);
                });
        }
    }

    /// <summary>
    /// LongClick and the haptic-feedback variant below are separate events, and each needs its own
    /// subscription.
    /// </summary>
    public IObservable<Android.Views.View.LongClickEventArgs> LongClick
    {
        get
        {
            return Observable.Create<Android.Views.View.LongClickEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.LongClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).LongClick += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).LongClick -= handler);
                });
        }
    }

    /// <summary>
    /// Uses the long generic handler type declared by View for this event. Apart from the event
    /// name, attach and detach work exactly as in the other streams.
    /// </summary>
    public IObservable<Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback
    {
        get
        {
            return Observable.Create<Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.View)_data).LongClickUseDefaultHapticFeedback += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).LongClickUseDefaultHapticFeedback -= handler);
                });
        }
    }

    /// <summary>
    /// Scroll changes emit one value per callback, with the ScrollChangeEventArgs passed through
    /// unchanged.
    /// </summary>
    public IObservable<Android.Views.View.ScrollChangeEventArgs> ScrollChange
    {
        get
        {
            return Observable.Create<Android.Views.View.ScrollChangeEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.ScrollChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).ScrollChange += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).ScrollChange -= handler);
                });
        }
    }

    /// <summary>
    /// Follows the same pattern. Each subscription adds exactly one handler and removes it on
    /// dispose.
    /// </summary>
    public IObservable<Android.Views.View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange
    {
        get
        {
            return Observable.Create<Android.Views.View.SystemUiVisibilityChangeEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.SystemUiVisibilityChangeEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.View)_data).SystemUiVisibilityChange += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).SystemUiVisibilityChange -= handler);
                });
        }
    }

    /// <summary>
    /// Every touch callback becomes an OnNext, so one gesture emits a run of values. Subscribers
    /// that need only some of them must filter the stream themselves.
    /// </summary>
    public IObservable<Android.Views.View.TouchEventArgs> Touch
    {
        get
        {
            return Observable.Create<Android.Views.View.TouchEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.TouchEventArgs> handler = (sender, e) => obs.OnNext(e);
                    ((Android.Views.View)_data).Touch += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).Touch -= handler);
                });
        }
    }

    /// <summary>
    /// Focus gains and losses both arrive on this one stream, and the FocusChangeEventArgs tell
    /// them apart.
    /// </summary>
    public IObservable<Android.Views.View.FocusChangeEventArgs> FocusChange
    {
        get
        {
            return Observable.Create<Android.Views.View.FocusChangeEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.View.FocusChangeEventArgs> handler = (sender, e) => obs.OnNext(e);

                    ((Android.Views.View)_data).FocusChange += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.View)_data).FocusChange -= handler);
                });
        }
    }

    /// <summary>
    /// From here on, the cast is to ViewGroup, because these child and animation events are
    /// declared there rather than on View. The upcast still cannot fail for a ConstraintLayout.
    /// </summary>
    public IObservable<Android.Views.ViewGroup.ChildViewAddedEventArgs> ChildViewAdded
    {
        get
        {
            return Observable.Create<Android.Views.ViewGroup.ChildViewAddedEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.ViewGroup.ChildViewAddedEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.ViewGroup)_data).ChildViewAdded += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.ViewGroup)_data).ChildViewAdded -= handler);
                });
        }
    }

    /// <summary>
    /// Pairs with ChildViewAdded. Each child removal produces one value on every active
    /// subscription.
    /// </summary>
    public IObservable<Android.Views.ViewGroup.ChildViewRemovedEventArgs> ChildViewRemoved
    {
        get
        {
            return Observable.Create<Android.Views.ViewGroup.ChildViewRemovedEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.ViewGroup.ChildViewRemovedEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.ViewGroup)_data).ChildViewRemoved += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.ViewGroup)_data).ChildViewRemoved -= handler);
                });
        }
    }

    /// <summary>
    /// The animation streams use the argument types nested in Animation, although the events are
    /// raised through the ViewGroup cast above.
    /// </summary>
    public IObservable<Android.Views.Animations.Animation.AnimationEndEventArgs> AnimationEnd
    {
        get
        {
            return Observable.Create<Android.Views.Animations.Animation.AnimationEndEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.Animations.Animation.AnimationEndEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.ViewGroup)_data).AnimationEnd += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.ViewGroup)_data).AnimationEnd -= handler);
                });
        }
    }

    /// <summary>
    /// Follows the same attach-on-subscribe and detach-on-dispose pairing as every other stream in
    /// the class.
    /// </summary>
    public IObservable<Android.Views.Animations.Animation.AnimationRepeatEventArgs> AnimationRepeat
    {
        get
        {
            return Observable.Create<Android.Views.Animations.Animation.AnimationRepeatEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.Animations.Animation.AnimationRepeatEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.ViewGroup)_data).AnimationRepeat += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.ViewGroup)_data).AnimationRepeat -= handler);
                });
        }
    }

    /// <summary>
    /// This is the last stream and works like the others. Because no stream completes, a subscriber
    /// that waits for the first start must end its own subscription, for example by taking one
    /// value.
    /// </summary>
    public IObservable<Android.Views.Animations.Animation.AnimationStartEventArgs> AnimationStart
    {
        get
        {
            return Observable.Create<Android.Views.Animations.Animation.AnimationStartEventArgs>(
                obs =>
                {
                    EventHandler<Android.Views.Animations.Animation.AnimationStartEventArgs> handler = (sender,
                        e) => obs.OnNext(e);
                    ((Android.Views.ViewGroup)_data).AnimationStart += handler;
                    return System.Reactive.Disposables.Disposable.Create(() =>
                        ((Android.Views.ViewGroup)_data).AnimationStart -= handler);
                });
        }
    }
}
