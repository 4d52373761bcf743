/*
 * Exposes each event of one EditText as an IObservable so it can be composed with Rx operators.
 * Every property builds a new cold observable on each read, and nothing touches the view until
 * someone subscribes. Subscribing adds a handler that forwards each event argument to OnNext, and
 * disposing removes exactly that handler. Each subscriber therefore has its own handler, and the
 * view holds none once all subscriptions are disposed. The sequences never complete or error; they
 * end only when their subscription is disposed.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Text;
using Android.Views;

namespace Android.Widget;

/// <summary>
/// Every observable attaches to this one EditText. The wrapper stores nothing else and keeps no
/// subscriptions of its own.
/// </summary>
internal class RxEditTextEvents(EditText data)
{
    /// <summary>
    /// The expression body runs on every property read, so two reads give two independent
    /// observables. The subscribe lambda below runs once per Subscribe call.
    /// </summary>
    public IObservable<View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow => Observable.Create<View.ViewAttachedToWindowEventArgs>(obs =>
    {
        // OnNext is called inside the handler, so subscribers run synchronously on whichever
        // thread raises the event, before the raiser continues.
        EventHandler<View.ViewAttachedToWindowEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.ViewAttachedToWindow += eventHandler;
        // The returned disposable captures the same handler instance, which is what lets -= remove
        // it; a newly written lambda would not match.
        return Disposable.Create(() => data.ViewAttachedToWindow -= eventHandler);
    });

    public IObservable<View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow => Observable.Create<View.ViewDetachedFromWindowEventArgs>(obs =>
    {
        EventHandler<View.ViewDetachedFromWindowEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.ViewDetachedFromWindow += eventHandler;
        return Disposable.Create(() => data.ViewDetachedFromWindow -= eventHandler);
    });

    public IObservable<View.LayoutChangeEventArgs> LayoutChange => Observable.Create<View.LayoutChangeEventArgs>(obs =>
    {
        EventHandler<View.LayoutChangeEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.LayoutChange += eventHandler;
        return Disposable.Create(() => data.LayoutChange -= eventHandler);
    });

    public IObservable<View.UnhandledKeyEventEventArgs> UnhandledKeyEvent => Observable.Create<View.UnhandledKeyEventEventArgs>(obs =>
    {
        EventHandler<View.UnhandledKeyEventEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.UnhandledKeyEvent += eventHandler;
        return Disposable.Create(() => data.UnhandledKeyEvent -= eventHandler);
    });

    public IObservable<View.CapturedPointerEventArgs> CapturedPointer => Observable.Create<View.CapturedPointerEventArgs>(obs =>
    {
        EventHandler<View.CapturedPointerEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.CapturedPointer += eventHandler;
        return Disposable.Create(() => data.CapturedPointer -= eventHandler);
    });

    /// <summary>
    /// Click uses the non-generic EventHandler, so this sequence carries plain EventArgs rather
    /// than a view-specific argument type.
    /// </summary>
    public IObservable<EventArgs> Click => Observable.Create<EventArgs>(obs =>
    {
        EventHandler eventHandler = (_, e) => obs.OnNext(e);
        data.Click += eventHandler;
        return Disposable.Create(() => data.Click -= eventHandler);
    });

    public IObservable<View.ContextClickEventArgs> ContextClick => Observable.Create<View.ContextClickEventArgs>(obs =>
    {
        EventHandler<View.ContextClickEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.ContextClick += eventHandler;
        return Disposable.Create(() => data.ContextClick -= eventHandler);
    });

    public IObservable<View.CreateContextMenuEventArgs> ContextMenuCreated => Observable.Create<View.CreateContextMenuEventArgs>(obs =>
    {
        EventHandler<View.CreateContextMenuEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.ContextMenuCreated += eventHandler;
        return Disposable.Create(() => data.ContextMenuCreated -= eventHandler);
    });

    public IObservable<View.DragEventArgs> Drag => Observable.Create<View.DragEventArgs>(obs =>
    {
        EventHandler<View.DragEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.Drag += eventHandler;
        return Disposable.Create(() => data.Drag -= eventHandler);
    });

    public IObservable<View.GenericMotionEventArgs> GenericMotion => Observable.Create<View.GenericMotionEventArgs>(obs =>
    {
        EventHandler<View.GenericMotionEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.GenericMotion += eventHandler;
        return Disposable.Create(() => data.GenericMotion -= eventHandler);
    });

    public IObservable<View.HoverEventArgs> Hover => Observable.Create<View.HoverEventArgs>(obs =>
    {
        EventHandler<View.HoverEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.Hover += eventHandler;
        return Disposable.Create(() => data.Hover -= eventHandler);
    });

    /// <summary>
    /// Event arguments are passed through unchanged, so subscribers get the same object the view
    /// raised. Any property they set on it is visible to the raiser once OnNext returns.
    /// </summary>
    public IObservable<View.KeyEventArgs> KeyPress => Observable.Create<View.KeyEventArgs>(obs =>
    {
        EventHandler<View.KeyEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.KeyPress += eventHandler;
        return Disposable.Create(() => data.KeyPress -= eventHandler);
    });

    public IObservable<View.LongClickEventArgs> LongClick => Observable.Create<View.LongClickEventArgs>(obs =>
    {
        EventHandler<View.LongClickEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.LongClick += eventHandler;
        return Disposable.Create(() => data.LongClick -= eventHandler);
    });

    public IObservable<View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback => Observable.Create<View.LongClickUseDefaultHapticFeedbackEventArgs>(obs =>
    {
        EventHandler<View.LongClickUseDefaultHapticFeedbackEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.LongClickUseDefaultHapticFeedback += eventHandler;
        return Disposable.Create(() => data.LongClickUseDefaultHapticFeedback -= eventHandler);
    });

    public IObservable<View.ScrollChangeEventArgs> ScrollChange => Observable.Create<View.ScrollChangeEventArgs>(obs =>
    {
        EventHandler<View.ScrollChangeEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.ScrollChange += eventHandler;
        return Disposable.Create(() => data.ScrollChange -= eventHandler);
    });

    public IObservable<View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange => Observable.Create<View.SystemUiVisibilityChangeEventArgs>(obs =>
    {
        EventHandler<View.SystemUiVisibilityChangeEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.SystemUiVisibilityChange += eventHandler;
        return Disposable.Create(() => data.SystemUiVisibilityChange -= eventHandler);
    });

    public IObservable<View.TouchEventArgs> Touch => Observable.Create<View.TouchEventArgs>(obs =>
    {
        EventHandler<View.TouchEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.Touch += eventHandler;
        return Disposable.Create(() => data.Touch -= eventHandler);
    });

    /// <summary>
    /// FocusChange emits both when the view gains focus and when it loses it, so subscribers must
    /// read the argument to tell which.
    /// </summary>
    public IObservable<View.FocusChangeEventArgs> FocusChange => Observable.Create<View.FocusChangeEventArgs>(obs =>
    {
        EventHandler<View.FocusChangeEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.FocusChange += eventHandler;
        return Disposable.Create(() => data.FocusChange -= eventHandler);
    });

    /// <summary>
    /// For each edit, the three text observables fire in the order the view raises them:
    /// BeforeTextChanged, then TextChanged, then AfterTextChanged.
    /// </summary>
    public IObservable<AfterTextChangedEventArgs> AfterTextChanged => Observable.Create<AfterTextChangedEventArgs>(obs =>
    {
        EventHandler<AfterTextChangedEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.AfterTextChanged += eventHandler;
        return Disposable.Create(() => data.AfterTextChanged -= eventHandler);
    });

    /// <summary>
    /// BeforeTextChanged reuses TextChangedEventArgs, the same argument type as TextChanged, so the
    /// two sequences share a type and differ only in when they fire.
    /// </summary>
    public IObservable<TextChangedEventArgs> BeforeTextChanged => Observable.Create<TextChangedEventArgs>(obs =>
    {
        EventHandler<TextChangedEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.BeforeTextChanged += eventHandler;
        return Disposable.Create(() => data.BeforeTextChanged -= eventHandler);
    });

    /// <summary>
    /// Because the handler is added on subscription, text changes made before Subscribe are not
    /// replayed; a subscriber sees only edits after it attaches.
    /// </summary>
    public IObservable<TextChangedEventArgs> TextChanged => Observable.Create<TextChangedEventArgs>(obs =>
    {
        EventHandler<TextChangedEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.TextChanged += eventHandler;
        return Disposable.Create(() => data.TextChanged -= eventHandler);
    });

    /// <summary>
    /// EditorAction carries TextView.EditorActionEventArgs because the event is declared on
    /// TextView, the EditText base class. Its arguments are forwarded unchanged like the others.
    /// </summary>
    public IObservable<TextView.EditorActionEventArgs> EditorAction => Observable.Create<TextView.EditorActionEventArgs>(obs =>
    {
        EventHandler<TextView.EditorActionEventArgs> eventHandler = (_, e) => obs.OnNext(e);
        data.EditorAction += eventHandler;
        return Disposable.Create(() => data.EditorAction -= eventHandler);
    });
}
