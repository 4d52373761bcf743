#pragma warning disable 1591

namespace Google.Android.Material.CheckBox {
	
	
	internal class RxMaterialCheckBoxEvents {
		
		private readonly global::Google.Android.Material.CheckBox.MaterialCheckBox _data;
		
		public RxMaterialCheckBoxEvents(global::Google.Android.Material.CheckBox.MaterialCheckBox data) {
			this._data = data;
		}
		
		public global::System.IObservable<global::Android.Views.View.ViewAttachedToWindowEventArgs> ViewAttachedToWindow {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.ViewAttachedToWindowEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.ViewAttachedToWindowEventArgs>((sender, e) => obs.OnNext(e));
					_data.ViewAttachedToWindow += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ViewAttachedToWindow -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.ViewDetachedFromWindowEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.ViewDetachedFromWindowEventArgs>((sender, e) => obs.OnNext(e));
					_data.ViewDetachedFromWindow += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ViewDetachedFromWindow -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.LayoutChangeEventArgs> LayoutChange {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.LayoutChangeEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.LayoutChangeEventArgs>((sender, e) => obs.OnNext(e));
					_data.LayoutChange += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.LayoutChange -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.UnhandledKeyEventEventArgs> UnhandledKeyEvent {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.UnhandledKeyEventEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.UnhandledKeyEventEventArgs>((sender, e) => obs.OnNext(e));
					_data.UnhandledKeyEvent += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.UnhandledKeyEvent -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.CapturedPointerEventArgs> CapturedPointer {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.CapturedPointerEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.CapturedPointerEventArgs>((sender, e) => obs.OnNext(e));
					_data.CapturedPointer += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.CapturedPointer -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::System.EventArgs> Click {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::System.EventArgs>(obs => {
					var handler = new global::System.EventHandler((sender, e) => obs.OnNext(e));
					_data.Click += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.Click -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.ContextClickEventArgs> ContextClick {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.ContextClickEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.ContextClickEventArgs>((sender, e) => obs.OnNext(e));
					_data.ContextClick += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ContextClick -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.CreateContextMenuEventArgs> ContextMenuCreated {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.CreateContextMenuEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.CreateContextMenuEventArgs>((sender, e) => obs.OnNext(e));
					_data.ContextMenuCreated += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ContextMenuCreated -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.DragEventArgs> Drag {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.DragEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.DragEventArgs>((sender, e) => obs.OnNext(e));
					_data.Drag += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.Drag -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.GenericMotionEventArgs> GenericMotion {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.GenericMotionEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.GenericMotionEventArgs>((sender, e) => obs.OnNext(e));
					_data.GenericMotion += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.GenericMotion -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.HoverEventArgs> Hover {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.HoverEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.HoverEventArgs>((sender, e) => obs.OnNext(e));
					_data.Hover += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.Hover -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.KeyEventArgs> KeyPress {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.KeyEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.KeyEventArgs>((sender, e) => obs.OnNext(e));
					_data.KeyPress += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.KeyPress -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.LongClickEventArgs> LongClick {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.LongClickEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.LongClickEventArgs>((sender, e) => obs.OnNext(e));
					_data.LongClick += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.LongClick -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs> LongClickUseDefaultHapticFeedback {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.LongClickUseDefaultHapticFeedbackEventArgs>((sender, e) => obs.OnNext(e));
					_data.LongClickUseDefaultHapticFeedback += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.LongClickUseDefaultHapticFeedback -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.ScrollChangeEventArgs> ScrollChange {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.ScrollChangeEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.ScrollChangeEventArgs>((sender, e) => obs.OnNext(e));
					_data.ScrollChange += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ScrollChange -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.SystemUiVisibilityChangeEventArgs> SystemUiVisibilityChange {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.SystemUiVisibilityChangeEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.SystemUiVisibilityChangeEventArgs>((sender, e) => obs.OnNext(e));
					_data.SystemUiVisibilityChange += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.SystemUiVisibilityChange -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.TouchEventArgs> Touch {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.TouchEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.TouchEventArgs>((sender, e) => obs.OnNext(e));
					_data.Touch += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.Touch -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Views.View.FocusChangeEventArgs> FocusChange {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Views.View.FocusChangeEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Views.View.FocusChangeEventArgs>((sender, e) => obs.OnNext(e));
					_data.FocusChange += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.FocusChange -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Text.AfterTextChangedEventArgs> AfterTextChanged {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Text.AfterTextChangedEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Text.AfterTextChangedEventArgs>((sender, e) => obs.OnNext(e));
					_data.AfterTextChanged += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.AfterTextChanged -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Text.TextChangedEventArgs> BeforeTextChanged {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Text.TextChangedEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Text.TextChangedEventArgs>((sender, e) => obs.OnNext(e));
					_data.BeforeTextChanged += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.BeforeTextChanged -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Text.TextChangedEventArgs> TextChanged {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Text.TextChangedEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Text.TextChangedEventArgs>((sender, e) => obs.OnNext(e));
					_data.TextChanged += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.TextChanged -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Widget.TextView.EditorActionEventArgs> EditorAction {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Widget.TextView.EditorActionEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Widget.TextView.EditorActionEventArgs>((sender, e) => obs.OnNext(e));
					_data.EditorAction += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.EditorAction -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Android.Widget.CompoundButton.CheckedChangeEventArgs> CheckedChange {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Android.Widget.CompoundButton.CheckedChangeEventArgs>((sender, e) => obs.OnNext(e));
					_data.CheckedChange += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.CheckedChange -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Google.Android.Material.CheckBox.MaterialCheckBox.CheckedStateChangedEventArgs> CheckedStateChanged {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Google.Android.Material.CheckBox.MaterialCheckBox.CheckedStateChangedEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Google.Android.Material.CheckBox.MaterialCheckBox.CheckedStateChangedEventArgs>((sender, e) => obs.OnNext(e));
					_data.CheckedStateChanged += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.CheckedStateChanged -= handler);
				});
			}
		}
		
		public global::System.IObservable<global::Google.Android.Material.CheckBox.MaterialCheckBox.ErrorChangedEventArgs> ErrorChanged {
			get {
				return global::System.Reactive.Linq.Observable.Create<global::Google.Android.Material.CheckBox.MaterialCheckBox.ErrorChangedEventArgs>(obs => {
					var handler = new global::System.EventHandler<global::Google.Android.Material.CheckBox.MaterialCheckBox.ErrorChangedEventArgs>((sender, e) => obs.OnNext(e));
					_data.ErrorChanged += handler;
					return global::System.Reactive.Disposables.Disposable.Create(() => _data.ErrorChanged -= handler);
				});
			}
		}
	}
}
#pragma warning restore 1591
