/*
 * Turns each event of one Android Button into an Rx observable that a caller can subscribe to and
 * dispose of. Every property follows the same pattern. Observable.Create defers work until
 * Subscribe. Each subscription then attaches its own handler to the button and returns a
 * disposable that detaches that same handler. The streams never call OnCompleted or OnError, so a
 * subscription ends only when its disposable is disposed. The event arguments are passed through
 * unchanged.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using static Android.Views.View;

namespace Android.Widget;

/// <summary>
/// Holds no subscription state of its own. Each property getter builds a new observable, so
/// subscribing twice, through one observable or two, attaches two separate handlers to the button.
/// </summary>
internal class RxButtonEvents(Button data)
{
    /// <summary>
    /// The only shared state: every observable below adds and removes its handlers on this one
    /// button, and the button stays reachable for as long as any of those observables is.
    /// </summary>
    private readonly Button _data = data;

    public IObservable<ViewAttachedToWindowEventArgs> ViewAttachedToWindow
    {
        get
        {
            // The lambda runs once per Subscribe call, not when the getter runs, so reading the
            // property alone leaves the button's event list untouched.
            return Observable.Create<ViewAttachedToWindowEventArgs>(obs =>
            {
                // The sender is dropped and only the event arguments reach the observer. OnNext
                // runs synchronously inside the event raise, on the thread that raised it.
                EventHandler<ViewAttachedToWindowEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.ViewAttachedToWindow += handler;
                // Removal works because the closure keeps the exact delegate instance that was
                // added; a fresh lambda here would not match it. Disposable.Create runs its action
                // at most once, so disposing twice detaches only once.
                return Disposable.Create(() => _data.ViewAttachedToWindow -= handler);
            });
        }
    }

    /// <summary>
    /// Same attach and detach pattern, for the moment the button leaves its window.
    /// </summary>
    public IObservable<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow
    {
        get
        {
            return Observable.Create<ViewDetachedFromWindowEventArgs>(obs =>
            {
                EventHandler<ViewDetachedFromWindowEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.ViewDetachedFromWindow += handler;
                return Disposable.Create(() => _data.ViewDetachedFromWindow -= handler);
            });
        }
    }

    /// <summary>
    /// The layout-change arguments are forwarded unchanged.
    /// </summary>
    public IObservable<LayoutChangeEventArgs> LayoutChange
    {
        get
        {
            return Observable.Create<LayoutChangeEventArgs>(obs =>
            {
                EventHandler<LayoutChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.LayoutChange += handler;
                return Disposable.Create(() => _data.LayoutChange -= handler);
            });
        }
    }

    /// <summary>
    /// Key events the button's other key handling left unhandled arrive here, one OnNext per raise.
    /// </summary>
    public IObservable<UnhandledKeyEventEventArgs> UnhandledKeyEvent
    {
        get
        {
            return Observable.Create<UnhandledKeyEventEventArgs>(obs =>
            {
                EventHandler<UnhandledKeyEventEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.UnhandledKeyEvent += handler;
                return Disposable.Create(() => _data.UnhandledKeyEvent -= handler);
            });
        }
    }

    /// <summary>
    /// Pointer-capture events; each subscriber gets its own handler on the button.
    /// </summary>
    public IObservable<CapturedPointerEventArgs> CapturedPointer
    {
        get
        {
            return Observable.Create<CapturedPointerEventArgs>(obs =>
            {
                EventHandler<CapturedPointerEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.CapturedPointer += handler;
                return Disposable.Create(() => _data.CapturedPointer -= handler);
            });
        }
    }

    /// <summary>
    /// Most common stream; it is built exactly like the others.
    /// </summary>
    public IObservable<EventArgs> Click
    {
        get
        {
            return Observable.Create<EventArgs>(obs =>
            {
                // Click uses the non-generic EventHandler, so this stream carries plain EventArgs
                // with no click-specific data.
                EventHandler handler = (sender, e) => obs.OnNext(e);
                _data.Click += handler;
                return Disposable.Create(() => _data.Click -= handler);
            });
        }
    }

    public IObservable<ContextClickEventArgs> ContextClick
    {
        get
        {
            return Observable.Create<ContextClickEventArgs>(obs =>
            {
                // Context clicks are forwarded with their arguments; the sender is not included.
                EventHandler<ContextClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.ContextClick += handler;
                return Disposable.Create(() => _data.ContextClick -= handler);
            });
        }
    }

    public IObservable<CreateContextMenuEventArgs> ContextMenuCreated
    {
        get
        {
            return Observable.Create<CreateContextMenuEventArgs>(obs =>
            {
                // Fires when a context menu is being built for the button; the observer receives
                // the creation arguments as the event supplied them.
                EventHandler<CreateContextMenuEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.ContextMenuCreated += handler;
                return Disposable.Create(() => _data.ContextMenuCreated -= handler);
            });
        }
    }

    public IObservable<DragEventArgs> Drag
    {
        get
        {
            return Observable.Create<DragEventArgs>(obs =>
            {
                // Every drag callback raised on the button becomes one OnNext, in the order
                // raised.
                EventHandler<DragEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.Drag += handler;
                return Disposable.Create(() => _data.Drag -= handler);
            });
        }
    }

    public IObservable<GenericMotionEventArgs> GenericMotion
    {
        get
        {
            return Observable.Create<GenericMotionEventArgs>(obs =>
            {
                // Generic motion events pass through one-to-one, with no filtering or throttling.
                EventHandler<GenericMotionEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.GenericMotion += handler;
                return Disposable.Create(() => _data.GenericMotion -= handler);
            });
        }
    }

    public IObservable<HoverEventArgs> Hover
    {
        get
        {
            return Observable.Create<HoverEventArgs>(obs =>
            {
                // Hover arguments are forwarded unmodified.
                EventHandler<HoverEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.Hover += handler;
                return Disposable.Create(() => _data.Hover -= handler);
            });
        }
    }

    public IObservable<KeyEventArgs> KeyPress
    {
        get
        {
            return Observable.Create<KeyEventArgs>(obs =>
            {
                // Every KeyPress raise produces one OnNext; key-down and key-up are not separated
                // here.
                EventHandler<KeyEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.KeyPress += handler;
                return Disposable.Create(() => _data.KeyPress -= handler);
            });
        }
    }

    public IObservable<LongClickEventArgs> LongClick
    {
        get
        {
            return Observable.Create<LongClickEventArgs>(obs =>
            {
                // The observer receives the same arguments object the event was raised with.
                EventHandler<LongClickEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.LongClick += handler;
                return Disposable.Create(() => _data.LongClick -= handler);
            });
        }
    }

    public IObservable<LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback
    {
        get
        {
            return Observable.Create<LongClickUseDefaultHapticFeedbackEventArgs>(obs =>
            {
                // A separate event from LongClick above; subscribing to one does not attach a
                // handler to the other.
                EventHandler<LongClickUseDefaultHapticFeedbackEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.LongClickUseDefaultHapticFeedback += handler;
                return Disposable.Create(() => _data.LongClickUseDefaultHapticFeedback -= handler);
            });
        }
    }

    public IObservable<ScrollChangeEventArgs> ScrollChange
    {
        get
        {
            return Observable.Create<ScrollChangeEventArgs>(obs =>
            {
                // Scroll changes are forwarded as raised, without merging consecutive events.
                EventHandler<ScrollChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.ScrollChange += handler;
                return Disposable.Create(() => _data.ScrollChange -= handler);
            });
        }
    }

    public IObservable<SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange
    {
        get
        {
            return Observable.Create<SystemUiVisibilityChangeEventArgs>(obs =>
            {
                // System UI visibility changes reach the observer through the same
                // per-subscription handler.
                EventHandler<SystemUiVisibilityChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.SystemUiVisibilityChange += handler;
                return Disposable.Create(() => _data.SystemUiVisibilityChange -= handler);
            });
        }
    }

    public IObservable<TouchEventArgs> Touch
    {
        get
        {
            return Observable.Create<TouchEventArgs>(obs =>
            {
                // Touch arguments are forwarded; disposing the subscription removes only this
                // subscriber's handler, and any other touch handlers on the button remain.
                EventHandler<TouchEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.Touch += handler;
                return Disposable.Create(() => _data.Touch -= handler);
            });
        }
    }

    public IObservable<FocusChangeEventArgs> FocusChange
    {
        get
        {
            return Observable.Create<FocusChangeEventArgs>(obs =>
            {
                // Focus gained and focus lost arrive on the same stream, as separate OnNext calls.
                EventHandler<FocusChangeEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.FocusChange += handler;
                return Disposable.Create(() => _data.FocusChange -= handler);
            });
        }
    }

    public IObservable<Android.Text.AfterTextChangedEventArgs> AfterTextChanged
    {
        get
        {
            return Observable.Create<Android.Text.AfterTextChangedEventArgs>(obs =>
            {
                // The text-watcher events come from the button itself; a stream emits only if that
                // event is raised.
                EventHandler<Android.Text.AfterTextChangedEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.AfterTextChanged += handler;
                return Disposable.Create(() => _data.AfterTextChanged -= handler);
            });
        }
    }

    public IObservable<Android.Text.TextChangedEventArgs> BeforeTextChanged
    {
        get
        {
            return Observable.Create<Android.Text.TextChangedEventArgs>(obs =>
            {
                // BeforeTextChanged uses TextChangedEventArgs, the same type as TextChanged, so
                // the argument type alone cannot tell the two streams apart.
                EventHandler<Android.Text.TextChangedEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.BeforeTextChanged += handler;
                return Disposable.Create(() => _data.BeforeTextChanged -= handler);
            });
        }
    }

    public IObservable<Android.Text.TextChangedEventArgs> TextChanged
    {
        get
        {
            return Observable.Create<Android.Text.TextChangedEventArgs>(obs =>
            {
                // Attached to the TextChanged event itself, unlike the stream above.
                EventHandler<Android.Text.TextChangedEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.TextChanged += handler;
                return Disposable.Create(() => _data.TextChanged -= handler);
            });
        }
    }

    public IObservable<TextView.EditorActionEventArgs> EditorAction
    {
        get
        {
            return Observable.Create<TextView.EditorActionEventArgs>(obs =>
            {
                // Editor actions are forwarded in the same way; like every stream here, this one
                // keeps its handler attached until the subscription is disposed.
                EventHandler<TextView.EditorActionEventArgs> handler = (sender, e) => obs.OnNext(e);
                _data.EditorAction += handler;
                return Disposable.Create(() => _data.EditorAction -= handler);
            });
        }
    }
}
