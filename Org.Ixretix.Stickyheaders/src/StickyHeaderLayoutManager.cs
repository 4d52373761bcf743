/*
 * Exposes the Java sticky-header RecyclerView layout manager to C# by forwarding each property and
 * method across JNI to the Java object it wraps. Calls from C# go through the shared _members
 * table, which looks up and caches Java method IDs by their name-and-signature strings, passes
 * arguments in stack-allocated arrays and turns returned local references into managed peers.
 * Calls from Java into managed overrides run the other way: the runtime asks the Get...Handler
 * named in each Register attribute for a cached delegate, whose n_ method finds the managed peer
 * from the raw handle and calls the virtual C# member. The nested HeaderPosition mirrors the Java
 * enum, and the nested invoker lets any Java callback object be used as the C# interface.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Org.Ixretix.Stickyheaders
{
	// Metadata.xml XPath class reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']"
	[global::Android.Runtime.Register ("org/ixretix/stickyheaders/StickyHeaderLayoutManager", DoNotGenerateAcw=true)]
	public class StickyHeaderLayoutManager : global::AndroidX.RecyclerView.Widget.RecyclerView.LayoutManager {

		/// <summary>
		/// One table per class, keyed by the JNI class name. Every member below resolves fields,
		/// methods and constructors through it, so the JNI type string here must match the Java
		/// class exactly or every lookup fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/StickyHeaderLayoutManager", typeof (StickyHeaderLayoutManager));

		/// <summary>
		/// Hides the base layout manager's class_ref so that JNI code asking this type for its
		/// class gets the sticky-header Java class rather than the RecyclerView base class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		// Metadata.xml XPath interface reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/interface[@name='HeaderPositionChangedCallback']"
		[global::Android.Runtime.Register ("org/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback", "", "Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager/IHeaderPositionChangedCallbackInvoker")]
		public interface IHeaderPositionChangedCallback : IJavaObject {

			/// <summary>
			/// The string after the method name is the JNI signature (an int, a View and two
			/// HeaderPosition values, returning void). The third string points the runtime at the
			/// invoker's handler, which is how Java calls reach a C# implementation of this
			/// interface.
			/// </summary>
			[global::Android.Runtime.Register ("onHeaderPositionChanged", "(ILandroid/view/View;Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;)V", "GetOnHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Handler:Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager/IHeaderPositionChangedCallbackInvoker, Quaritro.Xamarin.Android.StickyHeaders")]
			void OnHeaderPositionChanged (int p0, global::Android.Views.View? p1, global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p2, global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p3);

		}

		/// <summary>
		/// Wraps a Java object that implements the callback interface but has no C# class of its
		/// own, so it can be handed out as IHeaderPositionChangedCallback and called from C#.
		/// </summary>
		[global::Android.Runtime.Register ("org/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback", DoNotGenerateAcw=true)]
		internal class IHeaderPositionChangedCallbackInvoker : global::Java.Lang.Object, IHeaderPositionChangedCallback {

			/// <summary>
			/// Describes the Java interface, not the object's concrete class; Validate uses it for
			/// the instance-of check.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback", typeof (IHeaderPositionChangedCallbackInvoker));

			/// <summary>
			/// Global reference to the wrapped object's runtime class, taken in the constructor.
			/// Method IDs are looked up against this concrete class, and Dispose releases it.
			/// </summary>
			IntPtr class_ref;

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the concrete class rather than the interface class, so base-class JNI calls
			/// resolve against the real implementing type.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Lets callers turn a raw JNI handle into the interface. The runtime reuses an
			/// existing managed peer for that handle or builds an invoker, and the transfer flag
			/// decides who releases the handle.
			/// </summary>
			public static IHeaderPositionChangedCallback? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IHeaderPositionChangedCallback> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor takes the handle, so a wrong Java object is
			/// rejected with an InvalidCastException that names its actual class, and no peer is
			/// ever built around it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "org.ixretix.stickyheaders.StickyHeaderLayoutManager.HeaderPositionChangedCallback"));
				return handle;
			}

			/// <summary>
			/// Releases the class reference before the base disposal. Setting it to zero afterwards
			/// makes a second Dispose skip the delete instead of freeing the same global reference
			/// twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate is called inside the base-constructor argument, so the check happens before
			/// the peer exists.
			/// </summary>
			public IHeaderPositionChangedCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is only valid during the current
				// native frame. It is promoted to a global reference so it survives across calls,
				// and the local one is deleted at once so it does not pile up in the local
				// reference table.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Delegate cache shared by all invokers. It holds the marshalling delegate once it has
			/// been built, so later registrations reuse the same instance.
			/// </summary>
			static Delegate? cb_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_;
#pragma warning disable 0169
			/// <summary>
			/// Named in the interface's Register attribute; the runtime calls it when binding the
			/// Java method to managed code. The delegate is created on first request only, and
			/// JNINativeWrapper wraps it so managed exceptions are handled before they cross back
			/// into Java.
			/// </summary>
			static Delegate GetOnHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Handler ()
			{
				if (cb_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_ == null)
					cb_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLL_V) n_OnHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_);
				return cb_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_;
			}

			/// <summary>
			/// Entry point for Java calling onHeaderPositionChanged on a C# implementation. Every
			/// reference argument arrives as a raw handle owned by the Java caller.
			/// </summary>
			static void n_OnHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
			{
				// DoNotTransfer is used throughout this method because the handles belong to the
				// Java call frame; taking ownership would free references Java still relies on.
				// The int argument needs no conversion.
				IHeaderPositionChangedCallback __this = global::Java.Lang.Object.GetObject<IHeaderPositionChangedCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Android.Views.View? p1 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p2 = global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (native_p2, JniHandleOwnership.DoNotTransfer)!;
				global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p3 = global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (native_p3, JniHandleOwnership.DoNotTransfer)!;
				// Dispatches to whatever C# class implements the interface, with the view and both
				// positions already turned into managed peers.
				__this.OnHeaderPositionChanged (p0, p1, p2, p3);
			}
#pragma warning restore 0169

			/// <summary>
			/// Per-instance cache of the Java method ID, zero until the first call.
			/// </summary>
			IntPtr id_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_;
			public unsafe void OnHeaderPositionChanged (int p0, global::Android.Views.View? p1, global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p2, global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition? p3)
			{
				// The ID is looked up lazily against the concrete class held in class_ref, so the
				// first call pays for the lookup and later calls reuse it.
				if (id_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_ == IntPtr.Zero)
					id_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_ = JNIEnv.GetMethodID (class_ref, "onHeaderPositionChanged", "(ILandroid/view/View;Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;)V");
				// Four slots, one per parameter in signature order. A null reference argument
				// becomes a null Java reference.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				__args [2] = new JValue (p2);
				__args [3] = new JValue (p3);
				// The call is made on the wrapped Java object itself, so its own implementation of
				// onHeaderPositionChanged runs.
				JNIEnv.CallVoidMethod (Handle, id_onHeaderPositionChanged_ILandroid_view_View_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPosition_, __args);
			}

		}

		/// <summary>
		/// Mirrors the Java enum with four constants: Natural, None, Sticky and Trailing. Instances
		/// are only obtained from Java, through the static properties, ValueOf or Values, because
		/// the constructor is internal.
		/// </summary>
		[global::Android.Runtime.Register ("org/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition", DoNotGenerateAcw=true)]
		public sealed class HeaderPosition : global::Java.Lang.Enum {

			static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition", typeof (HeaderPosition));

			[global::Android.Runtime.Register ("NATURAL")]
			public static global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition Natural {
				get {
					// Each read of this property fetches the Java static field again through the
					// cached field lookup; nothing is stored on the managed side. The same pattern
					// repeats for the other three constants.
					var obj = _members.StaticFields.GetObjectValue ("NATURAL.Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;");
					// TransferLocalRef hands the local reference from the field read to the peer,
					// which releases it, so repeated reads do not leak references.
					return Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (obj.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("NONE")]
			public static global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition None {
				get {
					var obj = _members.StaticFields.GetObjectValue ("NONE.Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;");
					return Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (obj.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("STICKY")]
			public static global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition Sticky {
				get {
					var obj = _members.StaticFields.GetObjectValue ("STICKY.Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;");
					return Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (obj.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[global::Android.Runtime.Register ("TRAILING")]
			public static global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition Trailing {
				get {
					var obj = _members.StaticFields.GetObjectValue ("TRAILING.Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;");
					return Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (obj.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Hides the inherited Java.Lang.Enum class reference so enum-specific JNI calls
			/// resolve against the HeaderPosition Java class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used only by the runtime to wrap a handle it already holds; the transfer value says
			/// whether the wrapper takes ownership of that reference.
			/// </summary>
			internal HeaderPosition (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// Maps a constant name to its enum value through the Java enum's static valueOf, so
			/// lookups by name are case-sensitive and follow Java rules.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;", "")]
			public static unsafe global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition ValueOf (string name)
			{
				// A new Java string is created for the name because JNI cannot take a C# string
				// directly.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;", __args);
					return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Runs even when valueOf throws, for example for a name that matches no
					// constant, so the temporary Java string is always released.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Returns every constant in the Java enum's declaration order.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;", "")]
			public static unsafe global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition[] Values ()
			{
				const string __id = "values.()[Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPosition;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// The Java array is turned into a new managed array. TransferLocalRef releases the
				// Java array reference once its elements are read, so changing the returned array
				// does not affect Java.
				return (global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.HeaderPosition));
			}

		}

		/// <summary>
		/// These overrides point the base Java.Lang.Object machinery at this class's member table
		/// and JNI class, so inherited helpers call methods on the sticky-header class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime when a Java-created instance needs a managed peer; it must not
		/// create a new Java object.
		/// </summary>
		protected StickyHeaderLayoutManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/constructor[@name='StickyHeaderLayoutManager' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe StickyHeaderLayoutManager () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor.
			const string __id = "()V";
			// A non-zero handle means the Java object already exists, for example when Java
			// created it and the runtime is now building its C# peer, so creating a second one is
			// skipped.
			if (Handle != IntPtr.Zero)
				return;
			// Passing GetType() lets a C# subclass get its own Java class created instead of the
			// base class, so Java calls to overridden methods reach the subclass.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Takes over the local reference to the new Java object and makes it this peer's
			// handle before the Java constructor runs.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the object allocated above; only after this does the
			// Java side exist in a fully built state.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Delegate cache for Java calling getHeaderPositionChangedCallback on a C# subclass; built
		/// once on first request.
		/// </summary>
		static Delegate? cb_getHeaderPositionChangedCallback;
#pragma warning disable 0169
		static Delegate GetGetHeaderPositionChangedCallbackHandler ()
		{
			if (cb_getHeaderPositionChangedCallback == null)
				cb_getHeaderPositionChangedCallback = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetHeaderPositionChangedCallback);
			return cb_getHeaderPositionChangedCallback;
		}

		/// <summary>
		/// Java-to-C# entry point for the callback getter. The result goes through the virtual
		/// property, so a subclass override is honoured.
		/// </summary>
		static IntPtr n_GetHeaderPositionChangedCallback (IntPtr jnienv, IntPtr native__this)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java expects a local reference it can own, so the managed result is handed back as a
			// fresh local handle.
			return JNIEnv.ToLocalJniHandle (__this.HeaderPositionChangedCallback);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setter's native entry point, filled on first registration.
		/// </summary>
		static Delegate? cb_setHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_;
#pragma warning disable 0169
		static Delegate GetSetHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_Handler ()
		{
			if (cb_setHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_ == null)
				cb_setHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_);
			return cb_setHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_;
		}

		/// <summary>
		/// Java-to-C# entry point for setHeaderPositionChangedCallback. The incoming handle is only
		/// borrowed from the Java caller.
		/// </summary>
		static void n_SetHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_headerPositionChangedCallback)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Resolves the Java callback to its managed peer, or to an invoker if it was created
			// in Java, before storing it through the virtual setter.
			StickyHeaderLayoutManager.IHeaderPositionChangedCallback? value = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager.IHeaderPositionChangedCallback> (native_headerPositionChangedCallback, JniHandleOwnership.DoNotTransfer)!;
			__this.HeaderPositionChangedCallback = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for Java calling generateDefaultLayoutParams on a C# subclass.
		/// </summary>
		static Delegate? cb_generateDefaultLayoutParams;
#pragma warning disable 0169
		static Delegate GetGenerateDefaultLayoutParamsHandler ()
		{
			if (cb_generateDefaultLayoutParams == null)
				cb_generateDefaultLayoutParams = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GenerateDefaultLayoutParams);
			return cb_generateDefaultLayoutParams;
		}

		/// <summary>
		/// Lets RecyclerView on the Java side reach a C# override when it needs default layout
		/// params for a child view.
		/// </summary>
		static IntPtr n_GenerateDefaultLayoutParams (IntPtr jnienv, IntPtr native__this)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The returned params object is passed to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.GenerateDefaultLayoutParams ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='generateDefaultLayoutParams' and count(parameter)=0]"
		[global::Android.Runtime.Register ("generateDefaultLayoutParams", "()Landroidx/recyclerview/widget/RecyclerView$LayoutParams;", "GetGenerateDefaultLayoutParamsHandler")]
		public override unsafe AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams? GenerateDefaultLayoutParams ()
		{
			// The signature must match the Java return type exactly, RecyclerView$LayoutParams, or
			// the method lookup fails.
			const string __id = "generateDefaultLayoutParams.()Landroidx/recyclerview/widget/RecyclerView$LayoutParams;";
			// Java.Interop makes a virtual call only when this object's type is the bound type
			// itself. For C# subclasses it makes a non-virtual call to the Java implementation, so
			// a subclass calling base here does not loop back into its own override. The same
			// holds for every virtual call below.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Converts the returned reference to a managed peer and releases the local reference;
			// a null Java result becomes null.
			return global::Java.Lang.Object.GetObject<AndroidX.RecyclerView.Widget.RecyclerView.LayoutParams> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getFirstVisibleFooterViewHolder; the same
		/// caching scheme serves each visibility query below.
		/// </summary>
		static Delegate? cb_getFirstVisibleFooterViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetFirstVisibleFooterViewHolder_ZHandler ()
		{
			if (cb_getFirstVisibleFooterViewHolder_Z == null)
				cb_getFirstVisibleFooterViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetFirstVisibleFooterViewHolder_Z);
			return cb_getFirstVisibleFooterViewHolder_Z;
		}

		/// <summary>
		/// The boolean arrives as a JNI boolean already marshalled to bool, so it is passed
		/// straight to the virtual C# method.
		/// </summary>
		static IntPtr n_GetFirstVisibleFooterViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetFirstVisibleFooterViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getFirstVisibleFooterViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getFirstVisibleFooterViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;", "GetGetFirstVisibleFooterViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.FooterViewHolder? GetFirstVisibleFooterViewHolder (bool fullyVisibleOnly)
		{
			// The Z in the signature is the JNI code for the boolean fullyVisibleOnly argument.
			const string __id = "getFirstVisibleFooterViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// The Java method receives fullyVisibleOnly as its only argument and may return null
			// when no footer is on screen, which comes back as a null C# result.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			// The returned reference is typed as the adapter's FooterViewHolder; the peer takes
			// the local reference and releases it.
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.FooterViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getFirstVisibleHeaderViewHolder.
		/// </summary>
		static Delegate? cb_getFirstVisibleHeaderViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetFirstVisibleHeaderViewHolder_ZHandler ()
		{
			if (cb_getFirstVisibleHeaderViewHolder_Z == null)
				cb_getFirstVisibleHeaderViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetFirstVisibleHeaderViewHolder_Z);
			return cb_getFirstVisibleHeaderViewHolder_Z;
		}

		/// <summary>
		/// Java-to-C# entry point; the managed result is returned to Java as a new local reference.
		/// </summary>
		static IntPtr n_GetFirstVisibleHeaderViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetFirstVisibleHeaderViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getFirstVisibleHeaderViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getFirstVisibleHeaderViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;", "GetGetFirstVisibleHeaderViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.HeaderViewHolder? GetFirstVisibleHeaderViewHolder (bool fullyVisibleOnly)
		{
			const string __id = "getFirstVisibleHeaderViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// Same call path as the footer query: the flag is passed through, and the
			// HeaderViewHolder result or null comes back from Java.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.HeaderViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getFirstVisibleItemViewHolder.
		/// </summary>
		static Delegate? cb_getFirstVisibleItemViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetFirstVisibleItemViewHolder_ZHandler ()
		{
			if (cb_getFirstVisibleItemViewHolder_Z == null)
				cb_getFirstVisibleItemViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetFirstVisibleItemViewHolder_Z);
			return cb_getFirstVisibleItemViewHolder_Z;
		}

		static IntPtr n_GetFirstVisibleItemViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetFirstVisibleItemViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getFirstVisibleItemViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getFirstVisibleItemViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;", "GetGetFirstVisibleItemViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.ItemViewHolder? GetFirstVisibleItemViewHolder (bool fullyVisibleOnly)
		{
			const string __id = "getFirstVisibleItemViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// Asks Java for the first item holder, with the flag passed through unchanged; a null
			// reference comes back as null.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.ItemViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getLastVisibleFooterViewHolder.
		/// </summary>
		static Delegate? cb_getLastVisibleFooterViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetLastVisibleFooterViewHolder_ZHandler ()
		{
			if (cb_getLastVisibleFooterViewHolder_Z == null)
				cb_getLastVisibleFooterViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetLastVisibleFooterViewHolder_Z);
			return cb_getLastVisibleFooterViewHolder_Z;
		}

		static IntPtr n_GetLastVisibleFooterViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetLastVisibleFooterViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getLastVisibleFooterViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getLastVisibleFooterViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;", "GetGetLastVisibleFooterViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.FooterViewHolder? GetLastVisibleFooterViewHolder (bool fullyVisibleOnly)
		{
			const string __id = "getLastVisibleFooterViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// Mirrors the first-footer query but names the last-visible Java method; only the
			// method string differs.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.FooterViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getLastVisibleHeaderViewHolder.
		/// </summary>
		static Delegate? cb_getLastVisibleHeaderViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetLastVisibleHeaderViewHolder_ZHandler ()
		{
			if (cb_getLastVisibleHeaderViewHolder_Z == null)
				cb_getLastVisibleHeaderViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetLastVisibleHeaderViewHolder_Z);
			return cb_getLastVisibleHeaderViewHolder_Z;
		}

		static IntPtr n_GetLastVisibleHeaderViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetLastVisibleHeaderViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getLastVisibleHeaderViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getLastVisibleHeaderViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;", "GetGetLastVisibleHeaderViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.HeaderViewHolder? GetLastVisibleHeaderViewHolder (bool fullyVisibleOnly)
		{
			const string __id = "getLastVisibleHeaderViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// Asks Java for the last header holder; a null reference comes back as null.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.HeaderViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Delegate cache for the Java-to-C# path of getLastVisibleItemViewHolder.
		/// </summary>
		static Delegate? cb_getLastVisibleItemViewHolder_Z;
#pragma warning disable 0169
		static Delegate GetGetLastVisibleItemViewHolder_ZHandler ()
		{
			if (cb_getLastVisibleItemViewHolder_Z == null)
				cb_getLastVisibleItemViewHolder_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_GetLastVisibleItemViewHolder_Z);
			return cb_getLastVisibleItemViewHolder_Z;
		}

		static IntPtr n_GetLastVisibleItemViewHolder_Z (IntPtr jnienv, IntPtr native__this, bool fullyVisibleOnly)
		{
			StickyHeaderLayoutManager __this = global::Java.Lang.Object.GetObject<StickyHeaderLayoutManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.GetLastVisibleItemViewHolder (fullyVisibleOnly));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getLastVisibleItemViewHolder' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getLastVisibleItemViewHolder", "(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;", "GetGetLastVisibleItemViewHolder_ZHandler")]
		public virtual unsafe global::Org.Ixretix.Stickyheaders.SectioningAdapter.ItemViewHolder? GetLastVisibleItemViewHolder (bool fullyVisibleOnly)
		{
			const string __id = "getLastVisibleItemViewHolder.(Z)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (fullyVisibleOnly);
			// Asks Java for the last item holder with the same flag handling as the other queries.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
			return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.SectioningAdapter.ItemViewHolder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='getHeaderPositionChangedCallback' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='org.ixretix.stickyheaders']/class[@name='StickyHeaderLayoutManager']/method[@name='setHeaderPositionChangedCallback' and count(parameter)=1 and parameter[1][@type='org.ixretix.stickyheaders.StickyHeaderLayoutManager.HeaderPositionChangedCallback']]"
		public virtual unsafe global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.IHeaderPositionChangedCallback HeaderPositionChangedCallback {
			// Getter and setter carry separate Register attributes because Java sees them as two
			// methods, each with its own handler for C# overrides.
			[global::Android.Runtime.Register ("getHeaderPositionChangedCallback", "()Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback;", "GetGetHeaderPositionChangedCallbackHandler")]
			get {
				const string __id = "getHeaderPositionChangedCallback.()Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A Java callback without a C# peer comes back wrapped in an
				// IHeaderPositionChangedCallbackInvoker; a C# implementation comes back as its own
				// instance.
				return global::Java.Lang.Object.GetObject<global::Org.Ixretix.Stickyheaders.StickyHeaderLayoutManager.IHeaderPositionChangedCallback> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
			// Setting the callback replaces whatever the Java layout manager held before.
			[global::Android.Runtime.Register ("setHeaderPositionChangedCallback", "(Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback;)V", "GetSetHeaderPositionChangedCallback_Lorg_ixretix_stickyheaders_StickyHeaderLayoutManager_HeaderPositionChangedCallback_Handler")]
			set {
				const string __id = "setHeaderPositionChangedCallback.(Lorg/ixretix/stickyheaders/StickyHeaderLayoutManager$HeaderPositionChangedCallback;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null is sent as a null Java reference. Any other value is cast to
					// Java.Lang.Object to get its handle, so it must be a Java-backed object; any
					// other implementation of the interface throws InvalidCastException here.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed callback reachable until the Java call returns, so the
					// garbage collector cannot finalize it and release its handle while Java is
					// still using it.
					GC.KeepAlive (value);
				}
			}
		}
	}
}
