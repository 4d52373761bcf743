/*
 * Turns each event of one Android CheckBox into an IObservable that callers can compose with Rx
 * operators instead of attaching handlers by hand. Every property follows the same pattern: it
 * builds an observable with Observable.Create, attaches a handler to the wrapped view's event when
 * someone subscribes, forwards each event's args through OnNext, and detaches that handler when
 * the subscription is disposed. The only shared state is the wrapped view, held for the wrapper's
 * lifetime. None of the sequences ever complete or error, so a subscriber stays attached until it
 * disposes its subscription.
 */
namespace Android.Widget
{
    using System;
    using System.Reactive.Linq;
    using System.Reactive.Disposables;

    using Android.Views;
    using Android.Text;

    internal class RxCheckBoxEvents
    {
        /// <summary>
        /// The wrapped view whose events every property exposes; it is set once and is never
        /// swapped, so all observables from one wrapper watch the same CheckBox.
        /// </summary>
        private readonly CheckBox _data;

        /// <summary>
        /// No null check is made here, so a null view is accepted silently and only fails with a
        /// NullReferenceException when the first subscription tries to attach a handler.
        /// </summary>
        public RxCheckBoxEvents(CheckBox data)
        {
            _data = data;
        }

        public IObservable<View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow
        {
            get
            {
                // Observable.Create makes a cold sequence: reading the property attaches nothing,
                // and each Subscribe call runs this lambda again, so two subscribers add two
                // separate handlers to the view.
                return Observable.Create<View.ViewAttachedToWindowEventArgs>(obs =>
                {
                    // The sender is dropped and only the args are forwarded, so subscribers must
                    // use the wrapped view itself if they need the source. OnNext runs
                    // synchronously on whatever thread raises the event, since no scheduler is
                    // involved.
                    EventHandler <View.ViewAttachedToWindowEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.ViewAttachedToWindow += eventHandler;
                    // The captured local is removed rather than a new lambda, because removing a
                    // freshly built delegate would match nothing and leave the handler attached.
                    // Rx runs the Disposable.Create action at most once, so disposing twice does
                    // not unsubscribe twice.
                    return Disposable.Create(() => _data.ViewAttachedToWindow -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Pairs with ViewAttachedToWindow; the two are separate sequences, so a subscriber that
        /// wants both must subscribe to each and dispose both.
        /// </summary>
        public IObservable<View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow
        {
            get
            {
                return Observable.Create<View.ViewDetachedFromWindowEventArgs>(obs =>
                {
                    EventHandler <View.ViewDetachedFromWindowEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.ViewDetachedFromWindow += eventHandler;
                    return Disposable.Create(() => _data.ViewDetachedFromWindow -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Each layout pass that changes bounds produces one OnNext carrying the args as the view
        /// supplied them; nothing here filters out passes where the bounds are unchanged.
        /// </summary>
        public IObservable<View.LayoutChangeEventArgs> LayoutChange
        {
            get
            {
                return Observable.Create<View.LayoutChangeEventArgs>(obs =>
                {
                    EventHandler <View.LayoutChangeEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.LayoutChange += eventHandler;
                    return Disposable.Create(() => _data.LayoutChange -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Because OnNext runs inside the event handler, a subscriber that sets Handled on these
        /// args does so before the raising code regains control.
        /// </summary>
        public IObservable<View.UnhandledKeyEventEventArgs> UnhandledKeyEvent
        {
            get
            {
                return Observable.Create<View.UnhandledKeyEventEventArgs>(obs =>
                {
                    EventHandler <View.UnhandledKeyEventEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.UnhandledKeyEvent += eventHandler;
                    return Disposable.Create(() => _data.UnhandledKeyEvent -= eventHandler);
                });
            }
        }

        public IObservable<View.CapturedPointerEventArgs> CapturedPointer
        {
            get
            {
                return Observable.Create<View.CapturedPointerEventArgs>(obs =>
                {
                    EventHandler <View.CapturedPointerEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.CapturedPointer += eventHandler;
                    return Disposable.Create(() => _data.CapturedPointer -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Click uses the non-generic EventHandler, so subscribers receive plain EventArgs with no
        /// view-specific data in them.
        /// </summary>
        public IObservable<EventArgs> Click
        {
            get
            {
                return Observable.Create<EventArgs>(obs =>
                {
                    EventHandler eventHandler = (sender, e) => obs.OnNext(e);
                    _data.Click += eventHandler;
                    return Disposable.Create(() => _data.Click -= eventHandler);
                });
            }
        }

        public IObservable<View.ContextClickEventArgs> ContextClick
        {
            get
            {
                return Observable.Create<View.ContextClickEventArgs>(obs =>
                {
                    EventHandler <View.ContextClickEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.ContextClick += eventHandler;
                    return Disposable.Create(() => _data.ContextClick -= eventHandler);
                });
            }
        }

        public IObservable<View.CreateContextMenuEventArgs> ContextMenuCreated
        {
            get
            {
                return Observable.Create<View.CreateContextMenuEventArgs>(obs =>
                {
                    EventHandler <View.CreateContextMenuEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.ContextMenuCreated += eventHandler;
                    return Disposable.Create(() => _data.ContextMenuCreated -= eventHandler);
                });
            }
        }

        public IObservable<View.DragEventArgs> Drag
        {
            get
            {
                return Observable.Create<View.DragEventArgs>(obs =>
                {
                    EventHandler <View.DragEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.Drag += eventHandler;
                    return Disposable.Create(() => _data.Drag -= eventHandler);
                });
            }
        }

        public IObservable<View.GenericMotionEventArgs> GenericMotion
        {
            get
            {
                return Observable.Create<View.GenericMotionEventArgs>(obs =>
                {
                    EventHandler <View.GenericMotionEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.GenericMotion += eventHandler;
                    return Disposable.Create(() => _data.GenericMotion -= eventHandler);
                });
            }
        }

        public IObservable<View.HoverEventArgs> Hover
        {
            get
            {
                return Observable.Create<View.HoverEventArgs>(obs =>
                {
                    EventHandler <View.HoverEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.Hover += eventHandler;
                    return Disposable.Create(() => _data.Hover -= eventHandler);
                });
            }
        }

        /// <summary>
        /// As with the other events whose args have a Handled property, a subscriber that sets
        /// Handled inside OnNext does so before the event returns; operators that defer delivery,
        /// such as ObserveOn, would set it too late to matter.
        /// </summary>
        public IObservable<View.KeyEventArgs> KeyPress
        {
            get
            {
                return Observable.Create<View.KeyEventArgs>(obs =>
                {
                    EventHandler<View.KeyEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.KeyPress += eventHandler;
                    return Disposable.Create(() => _data.KeyPress -= eventHandler);
                });
            }
        }

        public IObservable<View.LongClickEventArgs> LongClick
        {
            get
            {
                return Observable.Create<View.LongClickEventArgs>(obs =>
                {
                    EventHandler <View.LongClickEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.LongClick += eventHandler;
                    return Disposable.Create(() => _data.LongClick -= eventHandler);
                });
            }
        }

        public IObservable<View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback
        {
            get
            {
                return Observable.Create<View.LongClickUseDefaultHapticFeedbackEventArgs>(obs =>
                {
                    EventHandler <View.LongClickUseDefaultHapticFeedbackEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.LongClickUseDefaultHapticFeedback += eventHandler;
                    return Disposable.Create(() => _data.LongClickUseDefaultHapticFeedback -= eventHandler);
                });
            }
        }

        public IObservable<View.ScrollChangeEventArgs> ScrollChange
        {
            get
            {
                return Observable.Create<View.ScrollChangeEventArgs>(obs =>
                {
                    EventHandler <View.ScrollChangeEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.ScrollChange += eventHandler;
                    return Disposable.Create(() => _data.ScrollChange -= eventHandler);
                });
            }
        }

        public IObservable<View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange
        {
            get
            {
                return Observable.Create<View.SystemUiVisibilityChangeEventArgs>(obs =>
                {
                    EventHandler <View.SystemUiVisibilityChangeEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.SystemUiVisibilityChange += eventHandler;
                    return Disposable.Create(() => _data.SystemUiVisibilityChange -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Touch can fire many times per gesture, and each raise becomes one OnNext with no
        /// throttling or merging, so heavy work belongs behind operators such as Sample or
        /// Throttle.
        /// </summary>
        public IObservable<View.TouchEventArgs> Touch
        {
            get
            {
                return Observable.Create<View.TouchEventArgs>(obs =>
                {
                    EventHandler <View.TouchEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.Touch += eventHandler;
                    return Disposable.Create(() => _data.Touch -= eventHandler);
                });
            }
        }

        public IObservable<View.FocusChangeEventArgs> FocusChange
        {
            get
            {
                return Observable.Create<View.FocusChangeEventArgs>(obs =>
                {
                    EventHandler <View.FocusChangeEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.FocusChange += eventHandler;
                    return Disposable.Create(() => _data.FocusChange -= eventHandler);
                });
            }
        }
        /// <summary>
        /// These text events are available because CheckBox inherits them from TextView; they track
        /// changes to the label text, not to the checked state.
        /// </summary>
        public IObservable<AfterTextChangedEventArgs> AfterTextChanged
        {
            get
            {
                return Observable.Create<AfterTextChangedEventArgs>(obs =>
                {
                    EventHandler <AfterTextChangedEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.AfterTextChanged += eventHandler;
                    return Disposable.Create(() => _data.AfterTextChanged -= eventHandler);
                });
            }
        }

        /// <summary>
        /// BeforeTextChanged and TextChanged emit the same args type, so after merging the two
        /// sequences a subscriber can no longer tell which event produced a given item.
        /// </summary>
        public IObservable<TextChangedEventArgs> BeforeTextChanged
        {
            get
            {
                return Observable.Create<TextChangedEventArgs>(obs =>
                {
                    EventHandler <TextChangedEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.BeforeTextChanged += eventHandler;
                    return Disposable.Create(() => _data.BeforeTextChanged -= eventHandler);
                });
            }
        }

        public IObservable<TextChangedEventArgs> TextChanged
        {
            get
            {
                return Observable.Create<TextChangedEventArgs>(obs =>
                {
                    EventHandler <TextChangedEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.TextChanged += eventHandler;
                    return Disposable.Create(() => _data.TextChanged -= eventHandler);
                });
            }
        }

        /// <summary>
        /// Also exposed because of the TextView base class.
        /// </summary>
        public IObservable<TextView.EditorActionEventArgs> EditorAction
        {
            get
            {
                return Observable.Create<TextView.EditorActionEventArgs>(obs =>
                {
                    EventHandler <TextView.EditorActionEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.EditorAction += eventHandler;
                    return Disposable.Create(() => _data.EditorAction -= eventHandler);
                });
            }
        }

        /// <summary>
        /// This is the only sequence tied to the checked state; each toggle yields args whose
        /// IsChecked reports the new value.
        /// </summary>
        public IObservable<CompoundButton.CheckedChangeEventArgs> CheckedChange
        {
            get
            {
                return Observable.Create<CompoundButton.CheckedChangeEventArgs>(obs =>
                {
                    // If a subscriber's OnNext throws, the exception propagates out of this
                    // handler into the code that raised CheckedChange, because nothing between the
                    // event and the observer catches it.
                    EventHandler<CompoundButton.CheckedChangeEventArgs> eventHandler = (sender, e) => obs.OnNext(e);
                    _data.CheckedChange += eventHandler;
                    return Disposable.Create(() => _data.CheckedChange -= eventHandler);
                });
            }
        }
    }
}
