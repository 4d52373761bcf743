/*
 * Lets C# code use and subclass a Java list adapter whose rows are grouped into sections with
 * headers, ghost headers, items and footers, plus selection and collapse state. Each Java method
 * gets a virtual C# wrapper that calls Java through the shared peer member table. It also gets a
 * static connector with an n_ callback, through which Java reaches a C# override. So a call may
 * cross twice: Java calls a C# override, which may call the base wrapper and land back in the Java
 * body. The nested view holders and the selection visitor follow the same scheme.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Java.Interop;

namespace Org.Ixretix.Stickyheaders
{
    /// <summary>
    /// Base class for RecyclerView.Adapters which use sectioned headers
    /// </summary>
    [Register ("org/ixretix/stickyheaders/SectioningAdapter", DoNotGenerateAcw = true)]
    public class SectioningAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Register on a constant names the Java static field it mirrors. C# copies const values
        /// into every use at build time, so these must stay equal to the Java values. NoPosition is
        /// -1, below the first adapter position 0, so it cannot be confused with a real row.
        /// </summary>
        [Register ("NO_POSITION")]
        public const int NoPosition = -1;
        /// <summary>
        /// The four base view types are 0 for header, 1 for ghost header, 2 for item and 3 for
        /// footer. GetItemViewBaseType and ViewHolder.ItemViewBaseType report these values, and
        /// because all four differ, a switch on a base type can choose which create or bind method
        /// applies.
        /// </summary>
        [Register ("TYPE_FOOTER")]
        public const int TypeFooter = 3;
        [Register ("TYPE_GHOST_HEADER")]
        public const int TypeGhostHeader = 1;
        [Register ("TYPE_HEADER")]
        public const int TypeHeader = 0;
        [Register ("TYPE_ITEM")]
        public const int TypeItem = 2;

        /// <summary>
        /// Peer member table for the Java adapter class. It resolves the class reference and caches
        /// method IDs by JNI name and signature, and every wrapper below calls Java through it. The
        /// managed type passed here is the exact peer type, which decides whether calls dispatch
        /// virtually or non-virtually.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter", typeof (SectioningAdapter));

        /// <summary>
        /// Method IDs for the two RecyclerView overrides. They are looked up against class_ref on
        /// first use and reused after that, because those two overrides call JNIEnv directly
        /// instead of going through _members.
        /// </summary>
        static IntPtr id_onBindViewHolder;
        static IntPtr id_onCreateViewHolder;

        /// <summary>
        /// One cached delegate per Java method that a C# subclass may override. Each Get...Handler
        /// fills its field on first request and returns the same delegate afterwards, so Java
        /// receives a single delegate that this static field keeps reachable from then on.
        /// </summary>
        static Delegate cb_isSelectionEmpty;
        static Delegate cb_getItemCount;
        static Delegate cb_getNumberOfSections;
        static Delegate cb_getSelectedItemCount;
        static Delegate cb_clearSelection;
        static Delegate cb_clearSelection_Z;
        static Delegate cb_doesSectionHaveFooter_I;
        static Delegate cb_doesSectionHaveHeader_I;
        static Delegate cb_getAdapterPositionForSectionFooter_I;
        static Delegate cb_getAdapterPositionForSectionGhostHeader_I;
        static Delegate cb_getAdapterPositionForSectionHeader_I;
        static Delegate cb_getAdapterPositionForSectionItem_II;
        static Delegate cb_getItemViewBaseType_I;
        static Delegate cb_getItemViewUserType_I;
        static Delegate cb_getNumberOfItemsInSection_I;
        static Delegate cb_getPositionOfItemInSection_II;
        static Delegate cb_getSectionFooterUserType_I;
        static Delegate cb_getSectionForAdapterPosition_I;
        static Delegate cb_getSectionHeaderUserType_I;
        static Delegate cb_getSectionItemUserType_II;
        static Delegate cb_isSectionCollapsed_I;
        static Delegate cb_isSectionFooterSelected_I;
        static Delegate cb_isSectionItemSelected_II;
        static Delegate cb_isSectionSelected_I;
        static Delegate cb_notifyAllSectionsDataSetChanged;
        static Delegate cb_notifySectionDataSetChanged_I;
        static Delegate cb_notifySectionFooterChanged_I;
        static Delegate cb_notifySectionFooterInserted_I;
        static Delegate cb_notifySectionFooterRemoved_I;
        static Delegate cb_notifySectionInserted_I;
        static Delegate cb_notifySectionItemChanged_II;
        static Delegate cb_notifySectionItemInserted_II;
        static Delegate cb_notifySectionItemRangeInserted_III;
        static Delegate cb_notifySectionItemRangeRemoved_III;
        static Delegate cb_notifySectionItemRemoved_II;
        static Delegate cb_notifySectionRemoved_I;
        static Delegate cb_onBindFooterViewHolder;
        static Delegate cb_onBindGhostHeaderViewHolder;
        static Delegate cb_onBindHeaderViewHolder;
        static Delegate cb_onBindItemViewHolder;
        static Delegate cb_onBindViewHolder;
        static Delegate cb_onCreateFooterViewHolder;
        static Delegate cb_onCreateGhostHeaderViewHolder;
        static Delegate cb_onCreateHeaderViewHolder;
        static Delegate cb_onCreateItemViewHolder;
        static Delegate cb_setSectionFooterSelected_IZ;
        static Delegate cb_setSectionIsCollapsed_IZ;
        static Delegate cb_setSectionItemSelected_IIZ;
        static Delegate cb_setSectionSelected_IZ;
        static Delegate cb_toggleSectionFooterSelection_I;
        static Delegate cb_toggleSectionItemSelected_II;
        static Delegate cb_toggleSectionSelected_I;
        static Delegate cb_traverseSelection;

        /// <summary>
        /// JNI handle of the Java adapter class, taken from the peer member table. The two direct
        /// JNIEnv overrides use it as the class in which their method IDs are looked up.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Points the runtime at this class's own member table, so lookups made on behalf of this
        /// type use the sectioning adapter's Java class and not the RecyclerView adapter's.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Java class used as the target of non-virtual calls when the object is a C# subclass; the
        /// GetType() == ThresholdType tests in OnBindViewHolder and OnCreateViewHolder decide when
        /// that happens.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Managed type that counts as the plain peer. When GetType() equals it, no C# override can
        /// exist, so a virtual Java call reaches the Java body directly.
        /// </summary>
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java adapter that already exists. transfer says whether
        /// this wrapper takes over the given JNI reference or leaves it with the caller.
        /// </summary>
        protected SectioningAdapter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Creates the Java adapter for a new C# instance. The base is given a zero handle, so no
        /// Java object is bound yet when the body starts.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe SectioningAdapter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A non-zero handle means the Java object was created first and this managed peer is
            // being activated for it. Returning here keeps that object; going on would create and
            // bind a second Java instance.
            if (Handle != IntPtr.Zero)
                return;

            // StartCreateInstance allocates an instance of the Java type registered for GetType(),
            // so a C# subclass gets a Java object whose overridden methods lead back to its C#
            // code.
            var reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // The handle is bound before the Java constructor runs, so the constructor's calls
            // into overridden methods can find this managed object. TransferLocalRef lets the
            // wrapper take over the local reference.
            SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
            // Runs the no-argument ()V Java constructor on the instance that was just allocated
            // and bound.
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// RecyclerView's bind entry point. It forwards the holder and position to the Java
        /// onBindViewHolder, whose signature takes a SectioningAdapter$ViewHolder, so the holder
        /// passed here has to be of that Java type.
        /// </summary>
        public override unsafe void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
        {
            // The method ID is resolved once against class_ref and kept in the static field; later
            // calls skip the lookup.
            if (id_onBindViewHolder == IntPtr.Zero)
                id_onBindViewHolder = JNIEnv.GetMethodID (class_ref, "onBindViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;I)V");

            // Arguments in JNI call order: the holder's Java reference first, then the int
            // position. Both live on the stack only for the duration of this call.
            JValue* args = stackalloc JValue[2];
            args[0] = new JValue ((IJavaObject)holder);
            args[1] = new JValue (position);

            // For an object whose type is exactly the peer type, no C# override can intercept, so
            // a normal virtual Java call is made.
            if (GetType () == ThresholdType) {
                JNIEnv.CallVoidMethod (Handle, id_onBindViewHolder, args);
                return;
            }
            // For a C# subclass, a virtual call would reach its Java override, which calls back
            // into the C# override that may have called this base method, and the calls would
            // repeat forever. A non-virtual call on ThresholdClass runs the Java body instead. On
            // this path the method ID is looked up on every call.
            JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onBindViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;I)V"), args);
        }

        /// <summary>
        /// Overrides RecyclerView's create step. The Java method returns a
        /// SectioningAdapter$ViewHolder, so the holder RecyclerView receives is always wrapped as
        /// that type.
        /// </summary>
        [Register ("onCreateViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;", "GetOnCreateViewHolder_Landroid_view_ViewGroup_IHandler")]
        public override unsafe RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            // Looked up once against class_ref, like id_onBindViewHolder.
            if (id_onCreateViewHolder == IntPtr.Zero)
                id_onCreateViewHolder = JNIEnv.GetMethodID (class_ref, "onCreateViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;");

            // The parent ViewGroup reference goes first and the view type int second, matching the
            // (Landroid/view/ViewGroup;I) signature.
            JValue* args = stackalloc JValue[2];
            args[0] = new JValue ((IJavaObject)parent);
            args[1] = new JValue (viewType);

            SectioningAdapter.ViewHolder holder;
            // The Java call returns a local reference. GetObject with TransferLocalRef takes over
            // and releases that reference, returning the existing wrapper for the Java holder or
            // creating one. The else branch makes the same call non-virtually, for the reason
            // given in OnBindViewHolder.
            if (GetType () == ThresholdType) {
                holder = Java.Lang.Object.GetObject<SectioningAdapter.ViewHolder> (JNIEnv.CallObjectMethod (Handle, id_onCreateViewHolder, args), JniHandleOwnership.TransferLocalRef);
            } else {
                holder = Java.Lang.Object.GetObject<SectioningAdapter.ViewHolder> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onCreateViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;"), args), JniHandleOwnership.TransferLocalRef);
            }
            // Keeps parent's wrapper reachable until the Java call has returned, so its handle
            // cannot be finalized while Java is still using it.
            GC.KeepAlive (parent);
            return holder;
        }

        /// <summary>
        /// Connector named in the Register attribute of IsSelectionEmpty. When a C# subclass
        /// overrides that property, Java asks for this delegate to route isSelectionEmpty calls
        /// into C#.
        /// </summary>
        static Delegate GetIsSelectionEmptyHandler ()
        {
            // Built on the first request only; every later request returns the same delegate.
            if (cb_isSelectionEmpty == null)
                cb_isSelectionEmpty = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsSelectionEmpty));
            return cb_isSelectionEmpty;
        }

        /// <summary>
        /// Java-to-C# entry. It finds the managed adapter for native__this with DoNotTransfer,
        /// because that local reference still belongs to the Java caller. It then returns the
        /// virtual IsSelectionEmpty, so a C# override's answer reaches Java.
        /// </summary>
        static bool n_IsSelectionEmpty (IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSelectionEmpty;
        }

        /// <summary>
        /// Returns true if no items are selected
        /// </summary>
        public virtual unsafe bool IsSelectionEmpty {
            // The registration sits on the getter because the Java method is a no-argument getter,
            // isSelectionEmpty with signature ()Z, returning a boolean.
            [Register ("isSelectionEmpty", "()Z", "GetIsSelectionEmptyHandler")]
            get {
                // The peer members dispatch this call as OnBindViewHolder does by hand: virtually
                // for the plain peer, non-virtually on this class for a subclass. An override that
                // reads base.IsSelectionEmpty therefore gets the Java answer without calling
                // itself again.
                return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSelectionEmpty.()Z", this, null);
            }
        }

        /// <summary>
        /// Connector for ItemCount. It overrides RecyclerView's count, so a C# subclass that
        /// overrides ItemCount is what RecyclerView sees through Java getItemCount.
        /// </summary>
        static Delegate GetGetItemCountHandler ()
        {
            if (cb_getItemCount == null)
                cb_getItemCount = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetItemCount));
            return cb_getItemCount;
        }

        /// <summary>
        /// Returns the managed ItemCount. Java receives whatever a C# override computes, so an
        /// override must keep that count in step with the rows the other position methods describe.
        /// </summary>
        static int n_GetItemCount (IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ItemCount;
        }

        public override unsafe int ItemCount
        {
            [Register ("getItemCount", "()I", "GetGetItemCountHandler")]
            get {
                // Reads the count from Java. A subclass that overrides ItemCount can still get the
                // Java value through base.ItemCount, thanks to the non-virtual path.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemCount.()I", this, null);
            }
        }

        /// <summary>
        /// Connector through which Java reaches a C# override of NumberOfSections.
        /// </summary>
        static Delegate GetGetNumberOfSectionsHandler ()
        {
            if (cb_getNumberOfSections == null)
                cb_getNumberOfSections = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetNumberOfSections));
            return cb_getNumberOfSections;
        }

        /// <summary>
        /// Passes the managed NumberOfSections back to Java as a plain int; any value a C# override
        /// returns is handed over unchecked.
        /// </summary>
        static int n_GetNumberOfSections (IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NumberOfSections;
        }

        /// <summary>
        /// Get the section count
        /// </summary>
        public virtual unsafe int NumberOfSections {
            [Register ("getNumberOfSections", "()I", "GetGetNumberOfSectionsHandler")]
            get {
                // Calls Java getNumberOfSections. Section indexes passed to the other methods here
                // are meaningful only below this count.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getNumberOfSections.()I", this, null);
            }
        }

        /// <summary>
        /// Connector for SelectedItemCount, used only when a C# subclass overrides it.
        /// </summary>
        static Delegate GetGetSelectedItemCountHandler ()
        {
            if (cb_getSelectedItemCount == null)
                cb_getSelectedItemCount = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetSelectedItemCount));
            return cb_getSelectedItemCount;
        }

        /// <summary>
        /// Bridges Java getSelectedItemCount to the managed property, so an override's count is
        /// what Java code sees.
        /// </summary>
        static int n_GetSelectedItemCount (IntPtr jnienv, IntPtr native__this)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SelectedItemCount;
        }

        /// <summary>
        /// Returns the number of selected items
        /// </summary>
        public virtual unsafe int SelectedItemCount {
            [Register ("getSelectedItemCount", "()I", "GetGetSelectedItemCountHandler")]
            get {
                // Asks Java for the selected count; the wrapper adds no caching, so each read
                // crosses into Java again.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getSelectedItemCount.()I", this, null);
            }
        }

        /// <summary>
        /// Connector for the no-argument ClearSelection. It is kept apart from the bool overload's
        /// connector because the two are separate Java methods.
        /// </summary>
        static Delegate GetClearSelectionHandler ()
        {
            if (cb_clearSelection == null)
                cb_clearSelection = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ClearSelection));
            return cb_clearSelection;
        }

        /// <summary>
        /// Runs the managed ClearSelection(), so a C# override of the no-argument form is what Java
        /// code reaches.
        /// </summary>
        static void n_ClearSelection (IntPtr jnienv, IntPtr native__this)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ClearSelection ();
        }

        /// <summary>
        /// Clear the selection
        /// </summary>
        [Register ("clearSelection", "()V", "GetClearSelectionHandler")]
        public virtual unsafe void ClearSelection ()
        {
            // Invokes Java clearSelection with signature ()V and no arguments, hence the null
            // argument pointer.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("clearSelection.()V", this, null);
        }

        /// <summary>
        /// Connector for ClearSelection(bool); it has its own cached delegate, separate from the
        /// no-argument form.
        /// </summary>
        static Delegate GetClearSelection_ZHandler ()
        {
            if (cb_clearSelection_Z == null)
                cb_clearSelection_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_ClearSelection_Z));
            return cb_clearSelection_Z;
        }

        /// <summary>
        /// The JNI boolean arrives already converted to a C# bool and is handed on unchanged.
        /// </summary>
        static void n_ClearSelection_Z (IntPtr jnienv, IntPtr native__this, bool notify)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ClearSelection (notify);
        }

        /// <summary>
        /// Second Java overload, clearSelection with signature (Z)V. Overriding one C# overload
        /// does not affect calls Java makes to the other.
        /// </summary>
        [Register ("clearSelection", "(Z)V", "GetClearSelection_ZHandler")]
        public virtual unsafe void ClearSelection (bool notify)
        {
            // notify is packed as the single JNI boolean argument; its effect is decided entirely
            // by the Java body.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (notify);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("clearSelection.(Z)V", this, args);
        }

        /// <summary>
        /// Connector through which Java reaches a C# override of DoesSectionHaveFooter.
        /// </summary>
        static Delegate GetDoesSectionHaveFooter_IHandler ()
        {
            if (cb_doesSectionHaveFooter_I == null)
                cb_doesSectionHaveFooter_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_Z (n_DoesSectionHaveFooter_I));
            return cb_doesSectionHaveFooter_I;
        }

        /// <summary>
        /// Java passes the section index; the answer comes from the virtual method, so a subclass
        /// decides per section whether a footer exists.
        /// </summary>
        static bool n_DoesSectionHaveFooter_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DoesSectionHaveFooter (sectionIndex);
        }

        /// <summary>
        /// Return true if the specific section has a footer
        /// </summary>
        [Register ("doesSectionHaveFooter", "(I)Z", "GetDoesSectionHaveFooter_IHandler")]
        public virtual unsafe bool DoesSectionHaveFooter (int sectionIndex)
        {
            // sectionIndex is the only argument; doesSectionHaveFooter has signature (I)Z, one int
            // in and a boolean out.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("doesSectionHaveFooter.(I)Z", this, args);
        }

        /// <summary>
        /// Connector for DoesSectionHaveHeader; it is built lazily like the others and shared by
        /// every adapter instance.
        /// </summary>
        static Delegate GetDoesSectionHaveHeader_IHandler ()
        {
            if (cb_doesSectionHaveHeader_I == null)
                cb_doesSectionHaveHeader_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_Z (n_DoesSectionHaveHeader_I));
            return cb_doesSectionHaveHeader_I;
        }

        /// <summary>
        /// Routes Java's per-section header question into the managed override.
        /// </summary>
        static bool n_DoesSectionHaveHeader_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DoesSectionHaveHeader (sectionIndex);
        }

        /// <summary>
        /// Return true if a specific section has a header
        /// </summary>
        [Register ("doesSectionHaveHeader", "(I)Z", "GetDoesSectionHaveHeader_IHandler")]
        public virtual unsafe bool DoesSectionHaveHeader (int sectionIndex)
        {
            // Calls Java doesSectionHaveHeader for the one section given. Nothing here checks the
            // index against NumberOfSections; range handling is up to the Java body.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("doesSectionHaveHeader.(I)Z", this, args);
        }

        /// <summary>
        /// Connector for GetAdapterPositionForSectionFooter, reached only when a C# subclass
        /// overrides it.
        /// </summary>
        static Delegate GetGetAdapterPositionForSectionFooter_IHandler ()
        {
            if (cb_getAdapterPositionForSectionFooter_I == null)
                cb_getAdapterPositionForSectionFooter_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetAdapterPositionForSectionFooter_I));
            return cb_getAdapterPositionForSectionFooter_I;
        }

        /// <summary>
        /// Returns the managed result as the Java int, with no conversion or range check.
        /// </summary>
        static int n_GetAdapterPositionForSectionFooter_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetAdapterPositionForSectionFooter (sectionIndex);
        }

        /// <summary>
        /// Returns the adapter position of the specified Section's footer
        /// </summary>
        [Register ("getAdapterPositionForSectionFooter", "(I)I", "GetGetAdapterPositionForSectionFooter_IHandler")]
        public virtual unsafe int GetAdapterPositionForSectionFooter (int sectionIndex)
        {
            // Converts a section index into the flat adapter position of that section's footer,
            // computed in Java. For example, GetAdapterPositionForSectionFooter(2) sends args[0] =
            // 2 to getAdapterPositionForSectionFooter, signature (I)I.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getAdapterPositionForSectionFooter.(I)I", this, args);
        }

        /// <summary>
        /// Connector for the ghost header position lookup.
        /// </summary>
        static Delegate GetGetAdapterPositionForSectionGhostHeader_IHandler ()
        {
            if (cb_getAdapterPositionForSectionGhostHeader_I == null)
                cb_getAdapterPositionForSectionGhostHeader_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetAdapterPositionForSectionGhostHeader_I));
            return cb_getAdapterPositionForSectionGhostHeader_I;
        }

        /// <summary>
        /// Bridges Java's ghost header position request to the managed virtual method.
        /// </summary>
        static int n_GetAdapterPositionForSectionGhostHeader_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetAdapterPositionForSectionGhostHeader (sectionIndex);
        }

        /// <summary>
        /// Return the adapter position of the specified Section's ghost header
        /// </summary>
        [Register ("getAdapterPositionForSectionGhostHeader", "(I)I", "GetGetAdapterPositionForSectionGhostHeader_IHandler")]
        public virtual unsafe int GetAdapterPositionForSectionGhostHeader (int sectionIndex)
        {
            // The ghost header is a separate row type (TypeGhostHeader) with its own adapter
            // position. This asks Java where that row sits for the given section.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getAdapterPositionForSectionGhostHeader.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetAdapterPositionForSectionHeader.
        /// </summary>
        static Delegate GetGetAdapterPositionForSectionHeader_IHandler ()
        {
            if (cb_getAdapterPositionForSectionHeader_I == null)
                cb_getAdapterPositionForSectionHeader_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetAdapterPositionForSectionHeader_I));
            return cb_getAdapterPositionForSectionHeader_I;
        }

        /// <summary>
        /// The section index from Java is passed straight through and the managed int returned.
        /// </summary>
        static int n_GetAdapterPositionForSectionHeader_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetAdapterPositionForSectionHeader (sectionIndex);
        }

        /// <summary>
        /// Returns the adapter position of the specified Section's header
        /// </summary>
        [Register ("getAdapterPositionForSectionHeader", "(I)I", "GetGetAdapterPositionForSectionHeader_IHandler")]
        public virtual unsafe int GetAdapterPositionForSectionHeader (int sectionIndex)
        {
            // Java call with signature (I)I. The result is an adapter position, the same numbering
            // RecyclerView uses for binding and change notices.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getAdapterPositionForSectionHeader.(I)I", this, args);
        }

        /// <summary>
        /// Connector for the item position lookup, which takes two ints.
        /// </summary>
        static Delegate GetGetAdapterPositionForSectionItem_IIHandler ()
        {
            if (cb_getAdapterPositionForSectionItem_II == null)
                cb_getAdapterPositionForSectionItem_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_I (n_GetAdapterPositionForSectionItem_II));
            return cb_getAdapterPositionForSectionItem_II;
        }

        /// <summary>
        /// Java passes sectionIndex first and offsetIntoSection second, and they are forwarded in
        /// that order.
        /// </summary>
        static int n_GetAdapterPositionForSectionItem_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int offsetIntoSection)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetAdapterPositionForSectionItem (sectionIndex, offsetIntoSection);
        }

        /// <summary>
        /// Returns the adapter position of the specified Sections item
        /// </summary>
        [Register ("getAdapterPositionForSectionItem", "(II)I", "GetGetAdapterPositionForSectionItem_IIHandler")]
        public virtual unsafe int GetAdapterPositionForSectionItem (int sectionIndex, int offsetIntoSection)
        {
            // Packs section then offset, so GetAdapterPositionForSectionItem(1, 4) sends args[0] =
            // 1 and args[1] = 4 to getAdapterPositionForSectionItem, signature (II)I. Swapping the
            // two would ask for a different row.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (offsetIntoSection);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getAdapterPositionForSectionItem.(II)I", this, args);
        }

        /// <summary>
        /// Connector for GetItemViewBaseType.
        /// </summary>
        static Delegate GetGetItemViewBaseType_IHandler ()
        {
            if (cb_getItemViewBaseType_I == null)
                cb_getItemViewBaseType_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetItemViewBaseType_I));
            return cb_getItemViewBaseType_I;
        }

        /// <summary>
        /// Routes Java's question about the base type at an adapter position into the managed
        /// override.
        /// </summary>
        static int n_GetItemViewBaseType_I (IntPtr jnienv, IntPtr native__this, int adapterPosition)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetItemViewBaseType (adapterPosition);
        }

        /// <summary>
        /// Returns the base view type (header, ghost header, item or footer) of the item at the adapter position
        /// </summary>
        [Register ("getItemViewBaseType", "(I)I", "GetGetItemViewBaseType_IHandler")]
        public virtual unsafe int GetItemViewBaseType (int adapterPosition)
        {
            // Returns one of the Type* constants for adapterPosition as computed in Java.
            // OnBindViewHolder-style dispatch compares the result against those constants.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (adapterPosition);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemViewBaseType.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetItemViewUserType.
        /// </summary>
        static Delegate GetGetItemViewUserType_IHandler ()
        {
            if (cb_getItemViewUserType_I == null)
                cb_getItemViewUserType_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetItemViewUserType_I));
            return cb_getItemViewUserType_I;
        }

        /// <summary>
        /// Forwards the adapter position to the managed method and returns its user type unchanged.
        /// </summary>
        static int n_GetItemViewUserType_I (IntPtr jnienv, IntPtr native__this, int adapterPosition)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetItemViewUserType (adapterPosition);
        }

        /// <summary>
        /// Return a userType (ala iOS UITableView identifier) for the item at the specific
        /// adapter position
        /// </summary>
        [Register ("getItemViewUserType", "(I)I", "GetGetItemViewUserType_IHandler")]
        public virtual unsafe int GetItemViewUserType (int adapterPosition)
        {
            // Asks Java for the user type at adapterPosition. A subclass supplies user types
            // through the per-section methods GetSectionHeaderUserType, GetSectionItemUserType and
            // GetSectionFooterUserType.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (adapterPosition);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemViewUserType.(I)I", this, args);
        }

        /// <summary>
        /// Connector through which Java reaches a C# override of GetNumberOfItemsInSection, the
        /// method a subclass overrides to size each section.
        /// </summary>
        static Delegate GetGetNumberOfItemsInSection_IHandler ()
        {
            if (cb_getNumberOfItemsInSection_I == null)
                cb_getNumberOfItemsInSection_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetNumberOfItemsInSection_I));
            return cb_getNumberOfItemsInSection_I;
        }

        /// <summary>
        /// The managed override's count for the given section is returned to Java as is.
        /// </summary>
        static int n_GetNumberOfItemsInSection_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetNumberOfItemsInSection (sectionIndex);
        }

        /// <summary>
        /// Return the number of items in the specific section
        /// </summary>
        [Register ("getNumberOfItemsInSection", "(I)I", "GetGetNumberOfItemsInSection_IHandler")]
        public virtual unsafe int GetNumberOfItemsInSection (int sectionIndex)
        {
            // Calls Java getNumberOfItemsInSection. ViewHolder.NumberOfItemsInSection points to
            // this method for its meaning.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getNumberOfItemsInSection.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetPositionOfItemInSection.
        /// </summary>
        static Delegate GetGetPositionOfItemInSection_IIHandler ()
        {
            if (cb_getPositionOfItemInSection_II == null)
                cb_getPositionOfItemInSection_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_I (n_GetPositionOfItemInSection_II));
            return cb_getPositionOfItemInSection_II;
        }

        /// <summary>
        /// Arguments arrive as section index first and adapter position second, which is the
        /// opposite order from the item lookup that returns a position.
        /// </summary>
        static int n_GetPositionOfItemInSection_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int adapterPosition)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetPositionOfItemInSection (sectionIndex, adapterPosition);
        }

        /// <summary>
        /// Given a section + adapterPosition pair, compute the offset (position of item within the section)
        /// </summary>
        [Register ("getPositionOfItemInSection", "(II)I", "GetGetPositionOfItemInSection_IIHandler")]
        public virtual unsafe int GetPositionOfItemInSection (int sectionIndex, int adapterPosition)
        {
            // sectionIndex goes in args[0] and adapterPosition in args[1]. Java turns the flat
            // adapter position back into an offset inside that section, the reverse of
            // GetAdapterPositionForSectionItem.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (adapterPosition);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getPositionOfItemInSection.(II)I", this, args);
        }

        /// <summary>
        /// Connector for GetSectionFooterUserType.
        /// </summary>
        static Delegate GetGetSectionFooterUserType_IHandler ()
        {
            if (cb_getSectionFooterUserType_I == null)
                cb_getSectionFooterUserType_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetSectionFooterUserType_I));
            return cb_getSectionFooterUserType_I;
        }

        /// <summary>
        /// Lets a C# override choose the footer user type Java uses for a section.
        /// </summary>
        static int n_GetSectionFooterUserType_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetSectionFooterUserType (sectionIndex);
        }

        /// <summary>
        /// Return a userType (ala iOS UITableView identifier) for the specific section's footer
        /// </summary>
        [Register ("getSectionFooterUserType", "(I)I", "GetGetSectionFooterUserType_IHandler")]
        public virtual unsafe int GetSectionFooterUserType (int sectionIndex)
        {
            // The Java result is a plain int per section; OnCreateFooterViewHolder and
            // OnBindFooterViewHolder receive a footerUserType argument.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getSectionFooterUserType.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetSectionForAdapterPosition.
        /// </summary>
        static Delegate GetGetSectionForAdapterPosition_IHandler ()
        {
            if (cb_getSectionForAdapterPosition_I == null)
                cb_getSectionForAdapterPosition_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetSectionForAdapterPosition_I));
            return cb_getSectionForAdapterPosition_I;
        }

        /// <summary>
        /// Forwards the flat position and returns the managed section index.
        /// </summary>
        static int n_GetSectionForAdapterPosition_I (IntPtr jnienv, IntPtr native__this, int adapterPosition)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetSectionForAdapterPosition (adapterPosition);
        }

        /// <summary>
        /// Figure out what section the specific adapterPosition is in
        /// </summary>
        [Register ("getSectionForAdapterPosition", "(I)I", "GetGetSectionForAdapterPosition_IHandler")]
        public virtual unsafe int GetSectionForAdapterPosition (int adapterPosition)
        {
            // Maps an adapter position back to its section index in Java. It pairs with
            // GetPositionOfItemInSection, which also needs that section index.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (adapterPosition);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getSectionForAdapterPosition.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetSectionHeaderUserType.
        /// </summary>
        static Delegate GetGetSectionHeaderUserType_IHandler ()
        {
            if (cb_getSectionHeaderUserType_I == null)
                cb_getSectionHeaderUserType_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_I (n_GetSectionHeaderUserType_I));
            return cb_getSectionHeaderUserType_I;
        }

        /// <summary>
        /// Routes Java's per-section header user type request into the managed override.
        /// </summary>
        static int n_GetSectionHeaderUserType_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetSectionHeaderUserType (sectionIndex);
        }

        /// <summary>
        /// Return a userType (ala iOS UITableView identifier) for the specific section's header
        /// </summary>
        [Register ("getSectionHeaderUserType", "(I)I", "GetGetSectionHeaderUserType_IHandler")]
        public virtual unsafe int GetSectionHeaderUserType (int sectionIndex)
        {
            // Calls Java getSectionHeaderUserType; OnCreateHeaderViewHolder and
            // OnBindHeaderViewHolder receive a headerUserType argument.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getSectionHeaderUserType.(I)I", this, args);
        }

        /// <summary>
        /// Connector for GetSectionItemUserType, the only user type lookup taking two ints.
        /// </summary>
        static Delegate GetGetSectionItemUserType_IIHandler ()
        {
            if (cb_getSectionItemUserType_II == null)
                cb_getSectionItemUserType_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_I (n_GetSectionItemUserType_II));
            return cb_getSectionItemUserType_II;
        }

        /// <summary>
        /// Java supplies section and item index in that order, and they are forwarded unchanged.
        /// </summary>
        static int n_GetSectionItemUserType_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetSectionItemUserType (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Return a userType (ala iOS UITableView identifier) for the item at the specific section and offset
        /// </summary>
        [Register ("getSectionItemUserType", "(II)I", "GetGetSectionItemUserType_IIHandler")]
        public virtual unsafe int GetSectionItemUserType (int sectionIndex, int itemIndex)
        {
            // Packs sectionIndex then itemIndex for getSectionItemUserType, signature (II)I;
            // OnCreateItemViewHolder and OnBindItemViewHolder receive an itemUserType argument.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            return _members.InstanceMethods.InvokeVirtualInt32Method ("getSectionItemUserType.(II)I", this, args);
        }

        /// <summary>
        /// Connector for IsSectionCollapsed.
        /// </summary>
        static Delegate GetIsSectionCollapsed_IHandler ()
        {
            if (cb_isSectionCollapsed_I == null)
                cb_isSectionCollapsed_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_Z (n_IsSectionCollapsed_I));
            return cb_isSectionCollapsed_I;
        }

        /// <summary>
        /// Returns the managed collapse state for the section to Java.
        /// </summary>
        static bool n_IsSectionCollapsed_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSectionCollapsed (sectionIndex);
        }

        /// <summary>
        /// Return whether a section is collapsed
        /// </summary>
        [Register ("isSectionCollapsed", "(I)Z", "GetIsSectionCollapsed_IHandler")]
        public virtual unsafe bool IsSectionCollapsed (int sectionIndex)
        {
            // Reads the collapse state held by the Java adapter; SetSectionIsCollapsed is the
            // matching setter.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSectionCollapsed.(I)Z", this, args);
        }

        /// <summary>
        /// Connector for IsSectionFooterSelected.
        /// </summary>
        static Delegate GetIsSectionFooterSelected_IHandler ()
        {
            if (cb_isSectionFooterSelected_I == null)
                cb_isSectionFooterSelected_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_Z (n_IsSectionFooterSelected_I));
            return cb_isSectionFooterSelected_I;
        }

        /// <summary>
        /// Bridges the footer selection query into the managed override.
        /// </summary>
        static bool n_IsSectionFooterSelected_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSectionFooterSelected (sectionIndex);
        }

        /// <summary>
        /// Return whether a section footer is selected
        /// </summary>
        [Register ("isSectionFooterSelected", "(I)Z", "GetIsSectionFooterSelected_IHandler")]
        public virtual unsafe bool IsSectionFooterSelected (int sectionIndex)
        {
            // Queries Java for one section's footer selection; SetSectionFooterSelected and
            // ToggleSectionFooterSelection change it.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSectionFooterSelected.(I)Z", this, args);
        }

        /// <summary>
        /// Connector for IsSectionItemSelected.
        /// </summary>
        static Delegate GetIsSectionItemSelected_IIHandler ()
        {
            if (cb_isSectionItemSelected_II == null)
                cb_isSectionItemSelected_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_Z (n_IsSectionItemSelected_II));
            return cb_isSectionItemSelected_II;
        }

        /// <summary>
        /// Forwards section and item index in Java's order and returns the managed bool.
        /// </summary>
        static bool n_IsSectionItemSelected_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSectionItemSelected (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Return whether an item is selected
        /// </summary>
        [Register ("isSectionItemSelected", "(II)Z", "GetIsSectionItemSelected_IIHandler")]
        public virtual unsafe bool IsSectionItemSelected (int sectionIndex, int itemIndex)
        {
            // Java call with signature (II)Z. An item's selection is addressed by section plus
            // index within the section, not by adapter position.
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSectionItemSelected.(II)Z", this, args);
        }

        /// <summary>
        /// Connector for IsSectionSelected.
        /// </summary>
        static Delegate GetIsSectionSelected_IHandler ()
        {
            if (cb_isSectionSelected_I == null)
                cb_isSectionSelected_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_Z (n_IsSectionSelected_I));
            return cb_isSectionSelected_I;
        }

        /// <summary>
        /// Routes Java's section selection query into the managed override.
        /// </summary>
        static bool n_IsSectionSelected_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            return Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsSectionSelected (sectionIndex);
        }

        /// <summary>
        /// Return whether a section is selected
        /// </summary>
        [Register ("isSectionSelected", "(I)Z", "GetIsSectionSelected_IHandler")]
        public virtual unsafe bool IsSectionSelected (int sectionIndex)
        {
            // Asks Java whether the whole section is selected, as distinct from the per-item and
            // footer queries above.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSectionSelected.(I)Z", this, args);
        }

        /// <summary>
        /// Connector for NotifyAllSectionsDataSetChanged.
        /// </summary>
        static Delegate GetNotifyAllSectionsDataSetChangedHandler ()
        {
            if (cb_notifyAllSectionsDataSetChanged == null)
                cb_notifyAllSectionsDataSetChanged = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_NotifyAllSectionsDataSetChanged));
            return cb_notifyAllSectionsDataSetChanged;
        }

        /// <summary>
        /// Runs the managed method, so a C# override sees Java-originated calls too.
        /// </summary>
        static void n_NotifyAllSectionsDataSetChanged (IntPtr jnienv, IntPtr native__this)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifyAllSectionsDataSetChanged ();
        }

        /// <summary>
        /// Notify the adapter that the data in all sections has been changed
        /// </summary>
        [Register ("notifyAllSectionsDataSetChanged", "()V", "GetNotifyAllSectionsDataSetChangedHandler")]
        public virtual unsafe void NotifyAllSectionsDataSetChanged ()
        {
            // Tells the Java adapter that every section's data changed. It takes no arguments, so
            // nothing is packed.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifyAllSectionsDataSetChanged.()V", this, null);
        }

        /// <summary>
        /// Connector for NotifySectionDataSetChanged.
        /// </summary>
        static Delegate GetNotifySectionDataSetChanged_IHandler ()
        {
            if (cb_notifySectionDataSetChanged_I == null)
                cb_notifySectionDataSetChanged_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionDataSetChanged_I));
            return cb_notifySectionDataSetChanged_I;
        }

        /// <summary>
        /// Forwards the section index to the managed override.
        /// </summary>
        static void n_NotifySectionDataSetChanged_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionDataSetChanged (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that the data in a specific sections has changed
        /// </summary>
        [Register ("notifySectionDataSetChanged", "(I)V", "GetNotifySectionDataSetChanged_IHandler")]
        public virtual unsafe void NotifySectionDataSetChanged (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Per-section change notice. Callers pass a section index rather than adapter
            // positions, and the Java body does the translation.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionDataSetChanged.(I)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionFooterChanged.
        /// </summary>
        static Delegate GetNotifySectionFooterChanged_IHandler ()
        {
            if (cb_notifySectionFooterChanged_I == null)
                cb_notifySectionFooterChanged_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionFooterChanged_I));
            return cb_notifySectionFooterChanged_I;
        }

        /// <summary>
        /// Bridges Java's footer change notice into the managed method.
        /// </summary>
        static void n_NotifySectionFooterChanged_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionFooterChanged (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that the footer in a specific sections has changed
        /// </summary>
        [Register ("notifySectionFooterChanged", "(I)V", "GetNotifySectionFooterChanged_IHandler")]
        public virtual unsafe void NotifySectionFooterChanged (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Reports that an existing footer's content changed; adding or dropping a footer uses
            // the inserted and removed notices below.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionFooterChanged.(I)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionFooterInserted.
        /// </summary>
        static Delegate GetNotifySectionFooterInserted_IHandler ()
        {
            if (cb_notifySectionFooterInserted_I == null)
                cb_notifySectionFooterInserted_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionFooterInserted_I));
            return cb_notifySectionFooterInserted_I;
        }

        /// <summary>
        /// Forwards the footer insert notice to the managed override.
        /// </summary>
        static void n_NotifySectionFooterInserted_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionFooterInserted (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that the footer in a specific sections has been inserted
        /// </summary>
        [Register ("notifySectionFooterInserted", "(I)V", "GetNotifySectionFooterInserted_IHandler")]
        public virtual unsafe void NotifySectionFooterInserted (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Use this after DoesSectionHaveFooter starts returning true for the section, so the
            // Java adapter learns of the new footer row.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionFooterInserted.(I)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionFooterRemoved.
        /// </summary>
        static Delegate GetNotifySectionFooterRemoved_IHandler ()
        {
            if (cb_notifySectionFooterRemoved_I == null)
                cb_notifySectionFooterRemoved_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionFooterRemoved_I));
            return cb_notifySectionFooterRemoved_I;
        }

        /// <summary>
        /// Bridges the footer removal notice into C#.
        /// </summary>
        static void n_NotifySectionFooterRemoved_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionFooterRemoved (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that the footer in a specific sections has been removed
        /// </summary>
        [Register ("notifySectionFooterRemoved", "(I)V", "GetNotifySectionFooterRemoved_IHandler")]
        public virtual unsafe void NotifySectionFooterRemoved (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Counterpart of the insert notice, for a section whose footer row went away.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionFooterRemoved.(I)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionInserted.
        /// </summary>
        static Delegate GetNotifySectionInserted_IHandler ()
        {
            if (cb_notifySectionInserted_I == null)
                cb_notifySectionInserted_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionInserted_I));
            return cb_notifySectionInserted_I;
        }

        /// <summary>
        /// Forwards the inserted section index to the managed method.
        /// </summary>
        static void n_NotifySectionInserted_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionInserted (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that a specific section has been inserted
        /// </summary>
        [Register ("notifySectionInserted", "(I)V", "GetNotifySectionInserted_IHandler")]
        public virtual unsafe void NotifySectionInserted (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Tells Java a whole section appeared at sectionIndex; only the index crosses, so the
            // new section's content comes from the count methods afterwards.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionInserted.(I)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionItemChanged.
        /// </summary>
        static Delegate GetNotifySectionItemChanged_IIHandler ()
        {
            if (cb_notifySectionItemChanged_II == null)
                cb_notifySectionItemChanged_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_NotifySectionItemChanged_II));
            return cb_notifySectionItemChanged_II;
        }

        /// <summary>
        /// Section and item index are forwarded in the order Java supplied them.
        /// </summary>
        static void n_NotifySectionItemChanged_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionItemChanged (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Notify the adapter that a specific section's item has changed
        /// </summary>
        [Register ("notifySectionItemChanged", "(II)V", "GetNotifySectionItemChanged_IIHandler")]
        public virtual unsafe void NotifySectionItemChanged (int sectionIndex, int itemIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            // Single-item change notice, addressed by section and index within the section; Java
            // maps this to an adapter position.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionItemChanged.(II)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionItemInserted.
        /// </summary>
        static Delegate GetNotifySectionItemInserted_IIHandler ()
        {
            if (cb_notifySectionItemInserted_II == null)
                cb_notifySectionItemInserted_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_NotifySectionItemInserted_II));
            return cb_notifySectionItemInserted_II;
        }

        /// <summary>
        /// Bridges the item insert notice into the managed override.
        /// </summary>
        static void n_NotifySectionItemInserted_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionItemInserted (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Notify the adapter that a specific section's item has been inserted
        /// </summary>
        [Register ("notifySectionItemInserted", "(II)V", "GetNotifySectionItemInserted_IIHandler")]
        public virtual unsafe void NotifySectionItemInserted (int sectionIndex, int itemIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            // Reports one new item at itemIndex in the section; for several adjacent items, the
            // range form takes the count as a third argument.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionItemInserted.(II)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionItemRangeInserted, the only notice with three int arguments.
        /// </summary>
        static Delegate GetNotifySectionItemRangeInserted_IIIHandler ()
        {
            if (cb_notifySectionItemRangeInserted_III == null)
                cb_notifySectionItemRangeInserted_III = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIII_V (n_NotifySectionItemRangeInserted_III));
            return cb_notifySectionItemRangeInserted_III;
        }

        /// <summary>
        /// Java passes section, start and count in that order, and they are forwarded unchanged.
        /// </summary>
        static void n_NotifySectionItemRangeInserted_III (IntPtr jnienv, IntPtr native__this, int sectionIndex, int fromPosition, int number)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionItemRangeInserted (sectionIndex, fromPosition, number);
        }

        /// <summary>
        /// Notify the adapter that a range of items in a section have been inserted
        /// </summary>
        [Register ("notifySectionItemRangeInserted", "(III)V", "GetNotifySectionItemRangeInserted_IIIHandler")]
        public virtual unsafe void NotifySectionItemRangeInserted (int sectionIndex, int fromPosition, int number)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (fromPosition);
            args[2] = new JniArgumentValue (number);
            // Packs sectionIndex, fromPosition and number as (III)V.
            // NotifySectionItemRangeInserted(0, 3, 2) sends 0, 3, 2, meaning two items starting at
            // index 3 of section 0.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionItemRangeInserted.(III)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionItemRangeRemoved.
        /// </summary>
        static Delegate GetNotifySectionItemRangeRemoved_IIIHandler ()
        {
            if (cb_notifySectionItemRangeRemoved_III == null)
                cb_notifySectionItemRangeRemoved_III = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIII_V (n_NotifySectionItemRangeRemoved_III));
            return cb_notifySectionItemRangeRemoved_III;
        }

        /// <summary>
        /// Forwards the three-int removal notice to the managed method.
        /// </summary>
        static void n_NotifySectionItemRangeRemoved_III (IntPtr jnienv, IntPtr native__this, int sectionIndex, int fromPosition, int number)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionItemRangeRemoved (sectionIndex, fromPosition, number);
        }

        /// <summary>
        /// Notify the adapter that a range of items in a section have been removed
        /// </summary>
        [Register ("notifySectionItemRangeRemoved", "(III)V", "GetNotifySectionItemRangeRemoved_IIIHandler")]
        public virtual unsafe void NotifySectionItemRangeRemoved (int sectionIndex, int fromPosition, int number)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (fromPosition);
            args[2] = new JniArgumentValue (number);
            // Same argument layout as the range insert. A number of 0 is passed through as is, and
            // how Java treats it is up to the Java body.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionItemRangeRemoved.(III)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionItemRemoved.
        /// </summary>
        static Delegate GetNotifySectionItemRemoved_IIHandler ()
        {
            if (cb_notifySectionItemRemoved_II == null)
                cb_notifySectionItemRemoved_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_NotifySectionItemRemoved_II));
            return cb_notifySectionItemRemoved_II;
        }

        /// <summary>
        /// Bridges the single-item removal notice into C#.
        /// </summary>
        static void n_NotifySectionItemRemoved_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionItemRemoved (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Notify the adapter that a specific section's item has been removed
        /// </summary>
        [Register ("notifySectionItemRemoved", "(II)V", "GetNotifySectionItemRemoved_IIHandler")]
        public virtual unsafe void NotifySectionItemRemoved (int sectionIndex, int itemIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            // Reports one removed item by section and index within the section.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionItemRemoved.(II)V", this, args);
        }

        /// <summary>
        /// Connector for NotifySectionRemoved.
        /// </summary>
        static Delegate GetNotifySectionRemoved_IHandler ()
        {
            if (cb_notifySectionRemoved_I == null)
                cb_notifySectionRemoved_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_NotifySectionRemoved_I));
            return cb_notifySectionRemoved_I;
        }

        /// <summary>
        /// Forwards the removed section index to the managed override.
        /// </summary>
        static void n_NotifySectionRemoved_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NotifySectionRemoved (sectionIndex);
        }

        /// <summary>
        /// Notify the adapter that a specific section has been removed
        /// </summary>
        [Register ("notifySectionRemoved", "(I)V", "GetNotifySectionRemoved_IHandler")]
        public virtual unsafe void NotifySectionRemoved (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Tells Java that the section at sectionIndex is gone; later sections' indexes are
            // then interpreted by the Java body.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("notifySectionRemoved.(I)V", this, args);
        }

        /// <summary>
        /// Connector for OnBindFooterViewHolder; a C# subclass overrides the bind method to fill
        /// footer views.
        /// </summary>
        static Delegate GetOnBindFooterViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_FooterViewHolder_IIHandler ()
        {
            if (cb_onBindFooterViewHolder == null)
                cb_onBindFooterViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLII_V (n_OnBindFooterViewHolder));
            return cb_onBindFooterViewHolder;
        }

        /// <summary>
        /// Wraps both Java references without taking ownership, then calls the managed bind method
        /// with the footer holder, the section and the footer user type.
        /// </summary>
        static void n_OnBindFooterViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_viewHolder, int sectionIndex, int footerUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The Java reference is wrapped as FooterViewHolder, the type the Java signature
            // declares.
            var viewHolder = Java.Lang.Object.GetObject<SectioningAdapter.FooterViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
            // The virtual call reaches the subclass's override, which fills the footer views for
            // this section.
            adapter.OnBindFooterViewHolder (viewHolder, sectionIndex, footerUserType);
        }

        /// <summary>
        /// Invoked on the viewholder whose viewType is TYPE_FOOTER
        /// </summary>
        /// <param name="viewHolder">ViewHolder.</param>
        /// <param name="sectionIndex">Section index.</param>
        [Register ("onBindFooterViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;II)V", "GetOnBindFooterViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_FooterViewHolder_IIHandler")]
        public virtual unsafe void OnBindFooterViewHolder (SectioningAdapter.FooterViewHolder viewHolder, int sectionIndex, int footerUserType)
        {
            // try/finally keeps viewHolder alive through the Java call even if it throws.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                // A null holder is sent as a zero handle, which JNI treats as Java null.
                args[0] = new JniArgumentValue (viewHolder == null ? IntPtr.Zero : viewHolder.Handle);
                args[1] = new JniArgumentValue (sectionIndex);
                args[2] = new JniArgumentValue (footerUserType);
                // The base wrapper calls the Java onBindFooterViewHolder body, which an override
                // may reach through base.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onBindFooterViewHolder.(Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;II)V", this, args);
            } finally {
                // Without this, the holder's wrapper could be collected after its handle was read
                // but before Java finished with it.
                GC.KeepAlive (viewHolder);
            }
        }

        /// <summary>
        /// Connector for OnBindGhostHeaderViewHolder.
        /// </summary>
        static Delegate GetOnBindGhostHeaderViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_GhostHeaderViewHolder_IHandler ()
        {
            if (cb_onBindGhostHeaderViewHolder == null)
                cb_onBindGhostHeaderViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_V (n_OnBindGhostHeaderViewHolder));
            return cb_onBindGhostHeaderViewHolder;
        }

        /// <summary>
        /// Unlike the other bind callbacks, the ghost header bind gets no user type, only the
        /// holder and the section.
        /// </summary>
        static void n_OnBindGhostHeaderViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_viewHolder, int sectionIndex)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wraps the reference as GhostHeaderViewHolder, matching the Java parameter type.
            var viewHolder = Java.Lang.Object.GetObject<SectioningAdapter.GhostHeaderViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
            // Calls the managed override with the wrapped holder and the section index.
            adapter.OnBindGhostHeaderViewHolder (viewHolder, sectionIndex);
        }

        /// <summary>
        /// Invoked on the viewholder whose viewType is TYPE_GHOST_HEADER
        /// </summary>
        /// <param name="viewHolder">ViewHolder.</param>
        /// <param name="sectionIndex">Section index.</param>
        [Register ("onBindGhostHeaderViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder;I)V", "GetOnBindGhostHeaderViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_GhostHeaderViewHolder_IHandler")]
        public virtual unsafe void OnBindGhostHeaderViewHolder (SectioningAdapter.GhostHeaderViewHolder viewHolder, int sectionIndex)
        {
            // Same keep-alive pattern as the footer bind: the holder stays reachable until Java
            // returns.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                // Zero handle for a null holder, so Java receives null.
                args[0] = new JniArgumentValue (viewHolder == null ? IntPtr.Zero : viewHolder.Handle);
                args[1] = new JniArgumentValue (sectionIndex);
                // Java call with signature (GhostHeaderViewHolder, int) returning void.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onBindGhostHeaderViewHolder.(Lorg/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder;I)V", this, args);
            } finally {
                GC.KeepAlive (viewHolder);
            }
        }

        /// <summary>
        /// Connector for OnBindHeaderViewHolder.
        /// </summary>
        static Delegate GetOnBindHeaderViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_HeaderViewHolder_IIHandler ()
        {
            if (cb_onBindHeaderViewHolder == null)
                cb_onBindHeaderViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLII_V (n_OnBindHeaderViewHolder));
            return cb_onBindHeaderViewHolder;
        }

        /// <summary>
        /// Wraps the adapter and holder without taking ownership, then passes section and header
        /// user type to the managed bind.
        /// </summary>
        static void n_OnBindHeaderViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_viewHolder, int sectionIndex, int headerUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Typed as HeaderViewHolder to match the Java parameter.
            var viewHolder = Java.Lang.Object.GetObject<SectioningAdapter.HeaderViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
            // The user type argument is what lets one bind method handle several header layouts.
            adapter.OnBindHeaderViewHolder (viewHolder, sectionIndex, headerUserType);
        }

        /// <summary>
        /// Invoked on viewholders whose viewType is TYPE_HEADER
        /// </summary>
        /// <param name="viewHolder">ViewHolder.</param>
        /// <param name="sectionIndex">Section index.</param>
        [Register ("onBindHeaderViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;II)V", "GetOnBindHeaderViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_HeaderViewHolder_IIHandler")]
        public virtual unsafe void OnBindHeaderViewHolder (SectioningAdapter.HeaderViewHolder viewHolder, int sectionIndex, int headerUserType)
        {
            // try/finally ensures GC.KeepAlive runs on both the normal and the exception path.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[3];
                // A null holder becomes a zero handle, passed as Java null.
                args[0] = new JniArgumentValue (viewHolder == null ? IntPtr.Zero : viewHolder.Handle);
                args[1] = new JniArgumentValue (sectionIndex);
                args[2] = new JniArgumentValue (headerUserType);
                // Three arguments: holder, section, header user type.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onBindHeaderViewHolder.(Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;II)V", this, args);
            } finally {
                GC.KeepAlive (viewHolder);
            }
        }

        /// <summary>
        /// Connector for OnBindItemViewHolder, the bind method with the most arguments.
        /// </summary>
        static Delegate GetOnBindItemViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_ItemViewHolder_IIIHandler ()
        {
            if (cb_onBindItemViewHolder == null)
                cb_onBindItemViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLIII_V (n_OnBindItemViewHolder));
            return cb_onBindItemViewHolder;
        }

        /// <summary>
        /// Java passes holder, section, item index and item user type, and they are forwarded in
        /// that order.
        /// </summary>
        static void n_OnBindItemViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_viewHolder, int sectionIndex, int itemIndex, int itemUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Wrapped as ItemViewHolder, so an override can also read PositionInSection from it.
            var viewHolder = Java.Lang.Object.GetObject<SectioningAdapter.ItemViewHolder> (native_viewHolder, JniHandleOwnership.DoNotTransfer);
            // Calls the managed override, which fills the item views.
            adapter.OnBindItemViewHolder (viewHolder, sectionIndex, itemIndex, itemUserType);
        }

        /// <summary>
        /// Invoked on the viewholders whose viewType is TYPE_ITEM
        /// </summary>
        /// <param name="viewHolder">ViewHolder.</param>
        /// <param name="sectionIndex">Section index.</param>
        /// <param name="itemIndex">Item index.</param>
        [Register ("onBindItemViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;III)V", "GetOnBindItemViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_ItemViewHolder_IIIHandler")]
        public virtual unsafe void OnBindItemViewHolder (SectioningAdapter.ItemViewHolder viewHolder, int sectionIndex, int itemIndex, int itemUserType)
        {
            // Keeps the holder reachable until the Java call returns.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[4];
                // Four JNI arguments are packed; a null holder is sent as zero.
                args[0] = new JniArgumentValue (viewHolder == null ? IntPtr.Zero : viewHolder.Handle);
                args[1] = new JniArgumentValue (sectionIndex);
                args[2] = new JniArgumentValue (itemIndex);
                args[3] = new JniArgumentValue (itemUserType);
                // Java signature (ItemViewHolder, int, int, int) returning void.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onBindItemViewHolder.(Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;III)V", this, args);
            } finally {
                GC.KeepAlive (viewHolder);
            }
        }

        /// <summary>
        /// Connector for the sectioning OnBindViewHolder overload taking a
        /// SectioningAdapter.ViewHolder.
        /// </summary>
        static Delegate GetOnBindViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_ViewHolder_IHandler ()
        {
            if (cb_onBindViewHolder == null)
                cb_onBindViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_V (n_OnBindViewHolder));
            return cb_onBindViewHolder;
        }

        /// <summary>
        /// Entry used when Java calls onBindViewHolder on a C# subclass.
        /// </summary>
        static void n_OnBindViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_holder, int adapterPosition)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The holder is wrapped as SectioningAdapter.ViewHolder, so the call below picks the
            // overload taking that type rather than the RecyclerView override, because C# prefers
            // the more specific parameter type.
            var holder = Java.Lang.Object.GetObject<SectioningAdapter.ViewHolder> (native_holder, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual sectioning overload, which a subclass may override.
            adapter.OnBindViewHolder (holder, adapterPosition);
        }

        /// <summary>
        /// Binds the sectioning viewholder at the adapter position
        /// </summary>
        /// <param name="holder">Holder.</param>
        /// <param name="adapterPosition">Adapter position.</param>
        [Register ("onBindViewHolder", "(Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;I)V", "GetOnBindViewHolder_Lorg_ixretix_stickyheaders_SectioningAdapter_ViewHolder_IHandler")]
        public virtual unsafe void OnBindViewHolder (SectioningAdapter.ViewHolder holder, int adapterPosition)
        {
            // Same Java method as the RecyclerView override above, reached through the peer
            // members instead of raw JNIEnv.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                // A null holder is passed as a zero handle.
                args[0] = new JniArgumentValue (holder == null ? IntPtr.Zero : holder.Handle);
                args[1] = new JniArgumentValue (adapterPosition);
                // The peer members choose virtual or non-virtual dispatch, as the RecyclerView
                // override does by hand.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onBindViewHolder.(Lorg/ixretix/stickyheaders/SectioningAdapter$ViewHolder;I)V", this, args);
            } finally {
                // Keeps the holder reachable until Java has returned.
                GC.KeepAlive (holder);
            }
        }

        /// <summary>
        /// Connector for OnCreateFooterViewHolder.
        /// </summary>
        static Delegate GetOnCreateFooterViewHolder_Landroid_view_ViewGroup_IHandler ()
        {
            if (cb_onCreateFooterViewHolder == null)
                cb_onCreateFooterViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_L (n_OnCreateFooterViewHolder));
            return cb_onCreateFooterViewHolder;
        }

        /// <summary>
        /// Wraps the parent without taking ownership and asks the managed override for a footer
        /// holder of the given user type.
        /// </summary>
        static IntPtr n_OnCreateFooterViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_parent, int footerUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The parent ViewGroup's reference belongs to the Java caller, hence DoNotTransfer.
            var parent = Java.Lang.Object.GetObject<ViewGroup> (native_parent, JniHandleOwnership.DoNotTransfer);
            // ToLocalJniHandle hands Java a new local reference to the holder's Java object as the
            // method's return value.
            return JNIEnv.ToLocalJniHandle (adapter.OnCreateFooterViewHolder (parent, footerUserType));
        }

        /// <summary>
        /// Invoked to obtain a FooterViewHolder
        /// </summary>
        /// <param name="parent">Parent.</param>
        [Register ("onCreateFooterViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;", "GetOnCreateFooterViewHolder_Landroid_view_ViewGroup_IHandler")]
        public virtual unsafe SectioningAdapter.FooterViewHolder OnCreateFooterViewHolder (ViewGroup parent, int footerUserType)
        {
            // try/finally keeps parent alive through the Java call.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                // A null parent is sent as a zero handle.
                args[0] = new JniArgumentValue (parent == null ? IntPtr.Zero : parent.Handle);
                args[1] = new JniArgumentValue (footerUserType);
                // The Java body returns a local reference in result.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateFooterViewHolder.(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder;", this, args);
                // TransferLocalRef lets the wrapper take over and release that reference, reusing
                // an existing wrapper for the same Java holder when there is one.
                return Java.Lang.Object.GetObject<SectioningAdapter.FooterViewHolder> (result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs whether the call returns or throws.
                GC.KeepAlive (parent);
            }
        }

        /// <summary>
        /// Connector for OnCreateGhostHeaderViewHolder; this create method takes no user type.
        /// </summary>
        static Delegate GetOnCreateGhostHeaderViewHolder_Landroid_view_ViewGroup_Handler ()
        {
            if (cb_onCreateGhostHeaderViewHolder == null)
                cb_onCreateGhostHeaderViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_L (n_OnCreateGhostHeaderViewHolder));
            return cb_onCreateGhostHeaderViewHolder;
        }

        /// <summary>
        /// Wraps the parent and returns the managed ghost header holder to Java as a new local
        /// reference.
        /// </summary>
        static IntPtr n_OnCreateGhostHeaderViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_parent)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Parent reference stays owned by Java.
            var parent = Java.Lang.Object.GetObject<ViewGroup> (native_parent, JniHandleOwnership.DoNotTransfer);
            // The managed result is turned into a local JNI handle for Java.
            return JNIEnv.ToLocalJniHandle (adapter.OnCreateGhostHeaderViewHolder (parent));
        }

        /// <summary>
        /// Invoked to obtain a GhostHeaderViewHolder
        /// </summary>
        /// <param name="parent">Parent.</param>
        [Register ("onCreateGhostHeaderViewHolder", "(Landroid/view/ViewGroup;)Lorg/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder;", "GetOnCreateGhostHeaderViewHolder_Landroid_view_ViewGroup_Handler")]
        public virtual unsafe SectioningAdapter.GhostHeaderViewHolder OnCreateGhostHeaderViewHolder (ViewGroup parent)
        {
            // Same create pattern as the footer, with only the parent argument.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // Zero handle when parent is null.
                args[0] = new JniArgumentValue (parent == null ? IntPtr.Zero : parent.Handle);
                // Java signature (ViewGroup) returning GhostHeaderViewHolder.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateGhostHeaderViewHolder.(Landroid/view/ViewGroup;)Lorg/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder;", this, args);
                // The returned reference is taken over and wrapped as GhostHeaderViewHolder.
                return Java.Lang.Object.GetObject<SectioningAdapter.GhostHeaderViewHolder> (result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Keeps parent reachable until Java returns.
                GC.KeepAlive (parent);
            }
        }

        /// <summary>
        /// Connector for OnCreateHeaderViewHolder.
        /// </summary>
        static Delegate GetOnCreateHeaderViewHolder_Landroid_view_ViewGroup_IHandler ()
        {
            if (cb_onCreateHeaderViewHolder == null)
                cb_onCreateHeaderViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_L (n_OnCreateHeaderViewHolder));
            return cb_onCreateHeaderViewHolder;
        }

        /// <summary>
        /// Passes the header user type to the managed override so it can inflate the matching
        /// layout.
        /// </summary>
        static IntPtr n_OnCreateHeaderViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_parent, int headerUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Parent wrapped without ownership transfer.
            var parent = Java.Lang.Object.GetObject<ViewGroup> (native_parent, JniHandleOwnership.DoNotTransfer);
            // Java receives a new local reference to the created header holder.
            return JNIEnv.ToLocalJniHandle (adapter.OnCreateHeaderViewHolder (parent, headerUserType));
        }

        /// <summary>
        /// Invoked to obtain a HeaderViewHolder
        /// </summary>
        /// <param name="parent">Parent.</param>
        [Register ("onCreateHeaderViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;", "GetOnCreateHeaderViewHolder_Landroid_view_ViewGroup_IHandler")]
        public virtual unsafe SectioningAdapter.HeaderViewHolder OnCreateHeaderViewHolder (ViewGroup parent, int headerUserType)
        {
            // try/finally guards the parent's lifetime around the call.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                // A null parent goes as zero.
                args[0] = new JniArgumentValue (parent == null ? IntPtr.Zero : parent.Handle);
                args[1] = new JniArgumentValue (headerUserType);
                // Java call with signature (ViewGroup, int) returning HeaderViewHolder.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateHeaderViewHolder.(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder;", this, args);
                // Wrapper takes ownership of the returned local reference.
                return Java.Lang.Object.GetObject<SectioningAdapter.HeaderViewHolder> (result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Parent kept alive through the Java call.
                GC.KeepAlive (parent);
            }
        }

        /// <summary>
        /// Connector for OnCreateItemViewHolder.
        /// </summary>
        static Delegate GetOnCreateItemViewHolder_Landroid_view_ViewGroup_IHandler ()
        {
            if (cb_onCreateItemViewHolder == null)
                cb_onCreateItemViewHolder = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_L (n_OnCreateItemViewHolder));
            return cb_onCreateItemViewHolder;
        }

        /// <summary>
        /// Passes the item user type through, so one override can build several item layouts.
        /// </summary>
        static IntPtr n_OnCreateItemViewHolder (IntPtr jnienv, IntPtr native__this, IntPtr native_parent, int itemUserType)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Parent reference stays with the Java caller.
            var parent = Java.Lang.Object.GetObject<ViewGroup> (native_parent, JniHandleOwnership.DoNotTransfer);
            // The created holder goes back to Java as a new local reference.
            return JNIEnv.ToLocalJniHandle (adapter.OnCreateItemViewHolder (parent, itemUserType));
        }

        /// <summary>
        /// Invoked to obtain a ItemViewHolder
        /// </summary>
        /// <param name="parent">Parent.</param>
        [Register ("onCreateItemViewHolder", "(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;", "GetOnCreateItemViewHolder_Landroid_view_ViewGroup_IHandler")]
        public virtual unsafe SectioningAdapter.ItemViewHolder OnCreateItemViewHolder (ViewGroup parent, int itemUserType)
        {
            // Same keep-alive guard as the other create wrappers.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[2];
                // A null parent becomes a zero handle.
                args[0] = new JniArgumentValue (parent == null ? IntPtr.Zero : parent.Handle);
                args[1] = new JniArgumentValue (itemUserType);
                // Java signature (ViewGroup, int) returning ItemViewHolder.
                var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("onCreateItemViewHolder.(Landroid/view/ViewGroup;I)Lorg/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder;", this, args);
                // The returned reference is wrapped as ItemViewHolder, with ownership transferred.
                return Java.Lang.Object.GetObject<SectioningAdapter.ItemViewHolder> (result.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Parent kept alive until Java has returned.
                GC.KeepAlive (parent);
            }
        }

        /// <summary>
        /// Connector for SetSectionFooterSelected.
        /// </summary>
        static Delegate GetSetSectionFooterSelected_IZHandler ()
        {
            if (cb_setSectionFooterSelected_IZ == null)
                cb_setSectionFooterSelected_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIZ_V (n_SetSectionFooterSelected_IZ));
            return cb_setSectionFooterSelected_IZ;
        }

        /// <summary>
        /// Forwards the section index and the JNI boolean, already a C# bool, to the managed
        /// override.
        /// </summary>
        static void n_SetSectionFooterSelected_IZ (IntPtr jnienv, IntPtr native__this, int sectionIndex, bool selected)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetSectionFooterSelected (sectionIndex, selected);
        }

        /// <summary>
        /// Set whether a footer is selected
        /// </summary>
        [Register ("setSectionFooterSelected", "(IZ)V", "GetSetSectionFooterSelected_IZHandler")]
        public virtual unsafe void SetSectionFooterSelected (int sectionIndex, bool selected)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (selected);
            // Java call with signature (IZ)V. IsSectionFooterSelected reads back what this sets.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setSectionFooterSelected.(IZ)V", this, args);
        }

        /// <summary>
        /// Connector for SetSectionIsCollapsed.
        /// </summary>
        static Delegate GetSetSectionIsCollapsed_IZHandler ()
        {
            if (cb_setSectionIsCollapsed_IZ == null)
                cb_setSectionIsCollapsed_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIZ_V (n_SetSectionIsCollapsed_IZ));
            return cb_setSectionIsCollapsed_IZ;
        }

        /// <summary>
        /// Forwards section and collapsed flag to the managed method.
        /// </summary>
        static void n_SetSectionIsCollapsed_IZ (IntPtr jnienv, IntPtr native__this, int sectionIndex, bool collapsed)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetSectionIsCollapsed (sectionIndex, collapsed);
        }

        /// <summary>
        /// Set whether a section is collapsed or not
        /// </summary>
        [Register ("setSectionIsCollapsed", "(IZ)V", "GetSetSectionIsCollapsed_IZHandler")]
        public virtual unsafe void SetSectionIsCollapsed (int sectionIndex, bool collapsed)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (collapsed);
            // Sets the collapse state in Java; IsSectionCollapsed reads it back.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setSectionIsCollapsed.(IZ)V", this, args);
        }

        /// <summary>
        /// Connector for SetSectionItemSelected, which takes two ints and a bool.
        /// </summary>
        static Delegate GetSetSectionItemSelected_IIZHandler ()
        {
            if (cb_setSectionItemSelected_IIZ == null)
                cb_setSectionItemSelected_IIZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIIZ_V (n_SetSectionItemSelected_IIZ));
            return cb_setSectionItemSelected_IIZ;
        }

        /// <summary>
        /// Section, item index and flag are forwarded in Java's order.
        /// </summary>
        static void n_SetSectionItemSelected_IIZ (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex, bool selected)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetSectionItemSelected (sectionIndex, itemIndex, selected);
        }

        /// <summary>
        /// Set whether an item is selected
        /// </summary>
        [Register ("setSectionItemSelected", "(IIZ)V", "GetSetSectionItemSelected_IIZHandler")]
        public virtual unsafe void SetSectionItemSelected (int sectionIndex, int itemIndex, bool selected)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[3];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            args[2] = new JniArgumentValue (selected);
            // Packs sectionIndex, itemIndex and selected as (IIZ)V; the item is addressed within
            // its section.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setSectionItemSelected.(IIZ)V", this, args);
        }

        /// <summary>
        /// Connector for SetSectionSelected.
        /// </summary>
        static Delegate GetSetSectionSelected_IZHandler ()
        {
            if (cb_setSectionSelected_IZ == null)
                cb_setSectionSelected_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIZ_V (n_SetSectionSelected_IZ));
            return cb_setSectionSelected_IZ;
        }

        /// <summary>
        /// Forwards section and flag to the managed override.
        /// </summary>
        static void n_SetSectionSelected_IZ (IntPtr jnienv, IntPtr native__this, int sectionIndex, bool selected)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetSectionSelected (sectionIndex, selected);
        }

        /// <summary>
        /// Set whether a section is selected
        /// </summary>
        [Register ("setSectionSelected", "(IZ)V", "GetSetSectionSelected_IZHandler")]
        public virtual unsafe void SetSectionSelected (int sectionIndex, bool selected)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (selected);
            // Sets whole-section selection in Java, separate from the per-item and footer setters.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("setSectionSelected.(IZ)V", this, args);
        }

        /// <summary>
        /// Connector for ToggleSectionFooterSelection.
        /// </summary>
        static Delegate GetToggleSectionFooterSelection_IHandler ()
        {
            if (cb_toggleSectionFooterSelection_I == null)
                cb_toggleSectionFooterSelection_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_ToggleSectionFooterSelection_I));
            return cb_toggleSectionFooterSelection_I;
        }

        /// <summary>
        /// Bridges the footer toggle into the managed method.
        /// </summary>
        static void n_ToggleSectionFooterSelection_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToggleSectionFooterSelection (sectionIndex);
        }

        /// <summary>
        /// Toggles selection of a footer
        /// </summary>
        [Register ("toggleSectionFooterSelection", "(I)V", "GetToggleSectionFooterSelection_IHandler")]
        public virtual unsafe void ToggleSectionFooterSelection (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Flips the footer's selection in Java; no new state is passed, only the section.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("toggleSectionFooterSelection.(I)V", this, args);
        }

        /// <summary>
        /// Connector for ToggleSectionItemSelected.
        /// </summary>
        static Delegate GetToggleSectionItemSelected_IIHandler ()
        {
            if (cb_toggleSectionItemSelected_II == null)
                cb_toggleSectionItemSelected_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_ToggleSectionItemSelected_II));
            return cb_toggleSectionItemSelected_II;
        }

        /// <summary>
        /// Forwards section and item index in Java's order.
        /// </summary>
        static void n_ToggleSectionItemSelected_II (IntPtr jnienv, IntPtr native__this, int sectionIndex, int itemIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToggleSectionItemSelected (sectionIndex, itemIndex);
        }

        /// <summary>
        /// Toggles selection of an item
        /// </summary>
        [Register ("toggleSectionItemSelected", "(II)V", "GetToggleSectionItemSelected_IIHandler")]
        public virtual unsafe void ToggleSectionItemSelected (int sectionIndex, int itemIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[2];
            args[0] = new JniArgumentValue (sectionIndex);
            args[1] = new JniArgumentValue (itemIndex);
            // Flips one item's selection; it is addressed the same way as SetSectionItemSelected.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("toggleSectionItemSelected.(II)V", this, args);
        }

        /// <summary>
        /// Connector for ToggleSectionSelected.
        /// </summary>
        static Delegate GetToggleSectionSelected_IHandler ()
        {
            if (cb_toggleSectionSelected_I == null)
                cb_toggleSectionSelected_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_ToggleSectionSelected_I));
            return cb_toggleSectionSelected_I;
        }

        /// <summary>
        /// Bridges the section toggle into the managed override.
        /// </summary>
        static void n_ToggleSectionSelected_I (IntPtr jnienv, IntPtr native__this, int sectionIndex)
        {
            Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToggleSectionSelected (sectionIndex);
        }

        /// <summary>
        /// Toggle selection of a section
        /// </summary>
        [Register ("toggleSectionSelected", "(I)V", "GetToggleSectionSelected_IHandler")]
        public virtual unsafe void ToggleSectionSelected (int sectionIndex)
        {
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (sectionIndex);
            // Flips the whole section's selection in Java.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("toggleSectionSelected.(I)V", this, args);
        }

        /// <summary>
        /// Connector for TraverseSelection, which takes an object argument.
        /// </summary>
        static Delegate GetTraverseSelection_Lorg_ixretix_stickyheaders_SectioningAdapter_SelectionVisitor_Handler ()
        {
            if (cb_traverseSelection == null)
                cb_traverseSelection = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_TraverseSelection));
            return cb_traverseSelection;
        }

        /// <summary>
        /// Wraps the adapter and the Java visitor without taking ownership, then runs the managed
        /// traversal.
        /// </summary>
        static void n_TraverseSelection (IntPtr jnienv, IntPtr native__this, IntPtr native_visitor)
        {
            var adapter = Java.Lang.Object.GetObject<SectioningAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // For a visitor written only in Java, this wrapper is an ISelectionVisitorInvoker, so
            // calls on it go back to Java.
            var visitor = Java.Lang.Object.GetObject<SectioningAdapter.ISelectionVisitor> (native_visitor, JniHandleOwnership.DoNotTransfer);
            // Calls the virtual TraverseSelection, so a C# override sees the visitor as the
            // interface.
            adapter.TraverseSelection (visitor);
        }

        /// <summary>
        /// Visits selected sections, single items and footers
        /// </summary>
        /// <param name="visitor">Visitor.</param>
        [Register ("traverseSelection", "(Lorg/ixretix/stickyheaders/SectioningAdapter$SelectionVisitor;)V", "GetTraverseSelection_Lorg_ixretix_stickyheaders_SectioningAdapter_SelectionVisitor_Handler")]
        public virtual unsafe void TraverseSelection (SectioningAdapter.ISelectionVisitor visitor)
        {
            // try/finally keeps the visitor reachable for the whole traversal.
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // The explicit cast to Java.Lang.Object needs the visitor to derive from it; an
                // IJavaObject implemented some other way throws InvalidCastException here. A null
                // visitor is sent as Java null.
                args[0] = new JniArgumentValue (visitor == null ? IntPtr.Zero : ((Java.Lang.Object)visitor).Handle);
                // Java walks the selection and calls back into the visitor's OnVisit methods while
                // this call runs.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("traverseSelection.(Lorg/ixretix/stickyheaders/SectioningAdapter$SelectionVisitor;)V", this, args);
            } finally {
                // Ensures the visitor is not collected while Java is still calling it.
                GC.KeepAlive (visitor);
            }
        }

        /// <summary>
        /// Static Java helper with an empty connector, so there is no C# override path; it goes
        /// through StaticMethods with no instance.
        /// </summary>
        [Register ("unmaskBaseViewType", "(I)I", "")]
        public static unsafe int UnmaskBaseViewType (int itemViewTypeMask)
        {
            // The itemViewTypeMask int is passed unchanged and Java returns the base type part.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (itemViewTypeMask);
            return _members.StaticMethods.InvokeInt32Method ("unmaskBaseViewType.(I)I", args);
        }

        /// <summary>
        /// Companion static helper that returns the user type part from the same itemViewTypeMask
        /// value.
        /// </summary>
        [Register ("unmaskUserViewType", "(I)I", "")]
        public static unsafe int UnmaskUserViewType (int itemViewTypeMask)
        {
            // Single int argument, signature (I)I, evaluated entirely in Java.
            JniArgumentValue* args = stackalloc JniArgumentValue[1];
            args[0] = new JniArgumentValue (itemViewTypeMask);
            return _members.StaticMethods.InvokeInt32Method ("unmaskUserViewType.(I)I", args);
        }

        #region ViewHolders

        /// <summary>
        /// RecyclerView.ViewHolder for section footers. Holders presented
        /// via SectioningAdapter.OnCreateFooterViewHolder will have this class
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder", DoNotGenerateAcw = true)]
        public class FooterViewHolder : SectioningAdapter.ViewHolder
        {
            /// <summary>
            /// Footer holder's own peer table. It is static per nested type, so each holder type
            /// resolves its own Java class.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$FooterViewHolder", typeof (FooterViewHolder));

            /// <summary>
            /// new hides the adapter's class_ref, so code inside this class refers to the footer
            /// holder's Java class.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Exposes the footer holder's member table to the runtime.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Java class targeted when a C# subclass of this holder needs a non-virtual call.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// The plain footer holder type, used to tell the peer from a subclass.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java footer holder; transfer decides ownership of the reference.
            /// </summary>
            protected FooterViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates a Java footer holder around itemView. The empty connector means the
            /// constructor has no override path.
            /// </summary>
            [Register (".ctor", "(Landroid/view/View;)V", "")]
            public unsafe FooterViewHolder (View itemView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skip creation when Java already made the object and is activating this wrapper.
                if (Handle != IntPtr.Zero)
                    return;

                // try/finally keeps itemView alive while its handle is in use.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null itemView is passed as zero, and the Java constructor receives null.
                    args[0] = new JniArgumentValue (itemView == null ? IntPtr.Zero : itemView.Handle);
                    // Allocates the Java type registered for GetType(), so subclasses get their
                    // own Java class.
                    var reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), args);
                    // Binds the handle before running the constructor, with the wrapper taking
                    // over the local reference.
                    SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                    // Runs the (View) Java constructor on the allocated object.
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, args);
                } finally {
                    // Keeps itemView reachable until both creation steps are done.
                    GC.KeepAlive (itemView);
                }
            }
        }

        /// <summary>
        /// RecyclerView.ViewHolder used for the ghost header, presented
        /// via SectioningAdapter.OnCreateGhostHeaderViewHolder
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder", DoNotGenerateAcw = true)]
        public class GhostHeaderViewHolder : SectioningAdapter.ViewHolder
        {
            /// <summary>
            /// Ghost header holder's own peer table, separate from the other holder types.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$GhostHeaderViewHolder", typeof (GhostHeaderViewHolder));

            /// <summary>
            /// Hides the adapter's class_ref so this class's code uses the ghost header class.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Gives the runtime this holder type's member table.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Target class for non-virtual calls from C# subclasses.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Exact managed type of the plain ghost header peer.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java ghost header holder.
            /// </summary>
            protected GhostHeaderViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Builds a Java ghost header holder for itemView, following the same two-step creation
            /// as the footer holder.
            /// </summary>
            [Register (".ctor", "(Landroid/view/View;)V", "")]
            public unsafe GhostHeaderViewHolder (View itemView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // An existing handle means activation from Java; no second object is made.
                if (Handle != IntPtr.Zero)
                    return;

                // Guards itemView's lifetime during creation.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // Zero handle when itemView is null.
                    args[0] = new JniArgumentValue (itemView == null ? IntPtr.Zero : itemView.Handle);
                    // Allocates the Java counterpart of this managed type.
                    var reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), args);
                    // Handle bound first, taking over the local reference.
                    SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                    // Then the Java constructor runs.
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, args);
                } finally {
                    // itemView stays reachable through both steps.
                    GC.KeepAlive (itemView);
                }
            }
        }

        /// <summary>
        /// RecyclerView.ViewHolder for section headers. Holders presented
        /// via SectioningAdapter.OnCreateHeaderViewHolder will have this class
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder", DoNotGenerateAcw = true)]
        public class HeaderViewHolder : SectioningAdapter.ViewHolder
        {
            /// <summary>
            /// Header holder's peer table.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$HeaderViewHolder", typeof (HeaderViewHolder));

            /// <summary>
            /// Hides the adapter's class_ref with the header holder class.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table lookup for this holder type.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Java class for non-virtual dispatch from subclasses.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Plain header peer type.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java header holder.
            /// </summary>
            protected HeaderViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates a Java header holder for itemView.
            /// </summary>
            [Register (".ctor", "(Landroid/view/View;)V", "")]
            public unsafe HeaderViewHolder (View itemView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Returns early if Java already created the object.
                if (Handle != IntPtr.Zero)
                    return;

                // try/finally keeps itemView alive.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null itemView is sent as Java null.
                    args[0] = new JniArgumentValue (itemView == null ? IntPtr.Zero : itemView.Handle);
                    // Allocates the Java type for GetType().
                    var reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), args);
                    // Binds the handle before construction.
                    SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                    // Runs the (View) constructor.
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, args);
                } finally {
                    // Releases the lifetime guard only after construction.
                    GC.KeepAlive (itemView);
                }
            }
        }

        /// <summary>
        /// RecyclerView.ViewHolder for section items. Holders presented via
        /// SectioningAdapter.OnCreateItemViewHolder will have this class
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder", DoNotGenerateAcw = true)]
        public class ItemViewHolder : SectioningAdapter.ViewHolder
        {
            /// <summary>
            /// Item holder's peer table, used both by the constructor and by PositionInSection.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$ItemViewHolder", typeof (ItemViewHolder));
            /// <summary>
            /// Cached delegate for Java calls to a C# override of PositionInSection.
            /// </summary>
            static Delegate cb_getPositionInSection;

            /// <summary>
            /// Hides the adapter's class_ref with the item holder's class.
            /// </summary>
            internal static new IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table used by PositionInSection's Java call.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Target class for non-virtual calls when a subclass calls base.PositionInSection.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Plain item holder type.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java item holder.
            /// </summary>
            protected ItemViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates a Java item holder for itemView.
            /// </summary>
            [Register (".ctor", "(Landroid/view/View;)V", "")]
            public unsafe ItemViewHolder (View itemView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Skips creation when activated from Java.
                if (Handle != IntPtr.Zero)
                    return;

                // Guards itemView during creation.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // Zero for a null itemView.
                    args[0] = new JniArgumentValue (itemView == null ? IntPtr.Zero : itemView.Handle);
                    // Allocates the Java counterpart of GetType().
                    var reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), args);
                    // Handle bound before the constructor runs.
                    SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                    // Runs the (View) constructor.
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, args);
                } finally {
                    // itemView kept alive through both steps.
                    GC.KeepAlive (itemView);
                }
            }

            /// <summary>
            /// Connector for PositionInSection on item holders.
            /// </summary>
            static Delegate GetGetPositionInSectionHandler ()
            {
                if (cb_getPositionInSection == null)
                    cb_getPositionInSection = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetPositionInSection));
                return cb_getPositionInSection;
            }

            /// <summary>
            /// Returns the managed PositionInSection, so an override's value reaches Java.
            /// </summary>
            static int n_GetPositionInSection (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ItemViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).PositionInSection;
            }

            /// <summary>
            /// Position of the item within its section, not counting headers
            /// </summary>
            /// <value>The position in section.</value>
            public virtual unsafe int PositionInSection {
                // Registered on the getter; the Java method is getPositionInSection with signature
                // ()I.
                [Register ("getPositionInSection", "()I", "GetGetPositionInSectionHandler")]
                get {
                    // Reads the item's offset within its section from Java, the same offset used
                    // as itemIndex by the selection and notice methods.
                    return _members.InstanceMethods.InvokeVirtualInt32Method ("getPositionInSection.()I", this, null);
                }
            }
        }

        /// <summary>
        /// RecyclerView.ViewHolder base class for Sectioning adapter viewholders. 
        /// </summary> 
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$ViewHolder", DoNotGenerateAcw = true)]
        public class ViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Base holder's peer table, used by the four holder types above through inheritance of
            /// these properties.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$ViewHolder", typeof (ViewHolder));

            /// <summary>
            /// Cached delegates for the base holder's overridable getters, each filled on first
            /// request by its connector.
            /// </summary>
            static Delegate cb_isFooter;
            static Delegate cb_isGhostHeader;
            static Delegate cb_isHeader;
            static Delegate cb_getItemViewBaseType;
            static Delegate cb_getItemViewUserType;
            static Delegate cb_getNumberOfItemsInSection;
            static Delegate cb_getSection;

            /// <summary>
            /// Not marked new, so this is the base holder's own Java class handle.
            /// </summary>
            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Member table for the base sectioning holder.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Java class for non-virtual calls from subclasses; a subclass replaces it with its
            /// own.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Plain base holder type.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java holder.
            /// </summary>
            protected ViewHolder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

            /// <summary>
            /// Creates a Java base holder for itemView; the four subclasses reach it only through
            /// the protected handle constructor.
            /// </summary>
            [Register (".ctor", "(Landroid/view/View;)V", "")]
            public unsafe ViewHolder (View itemView) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // Returns when Java already created the object, which also covers subclasses whose
                // own constructors bound the handle.
                if (Handle != IntPtr.Zero)
                    return;

                // Guards itemView during creation.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    // A null itemView is sent as Java null.
                    args[0] = new JniArgumentValue (itemView == null ? IntPtr.Zero : itemView.Handle);
                    // Allocates the Java type for GetType().
                    var reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/view/View;)V", GetType (), args);
                    // Binds the handle, taking over the local reference.
                    SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                    // Runs the (View) constructor.
                    _members.InstanceMethods.FinishCreateInstance ("(Landroid/view/View;)V", this, args);
                } finally {
                    // itemView stays reachable through both steps.
                    GC.KeepAlive (itemView);
                }
            }

            /// <summary>
            /// Connector for IsFooter.
            /// </summary>
            static Delegate GetIsFooterHandler ()
            {
                if (cb_isFooter == null)
                    cb_isFooter = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsFooter));
                return cb_isFooter;
            }

            /// <summary>
            /// Returns the managed IsFooter to Java.
            /// </summary>
            static bool n_IsFooter (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsFooter;
            }

            /// <summary>
            /// Asks the Java holder whether its row is a footer; ItemViewBaseType gives the same
            /// kind of answer as a Type* constant.
            /// </summary>
            public virtual unsafe bool IsFooter {
                [Register ("isFooter", "()Z", "GetIsFooterHandler")]
                get {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isFooter.()Z", this, null);
                }
            }

            /// <summary>
            /// Connector for IsGhostHeader.
            /// </summary>
            static Delegate GetIsGhostHeaderHandler ()
            {
                if (cb_isGhostHeader == null)
                    cb_isGhostHeader = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsGhostHeader));
                return cb_isGhostHeader;
            }

            /// <summary>
            /// Returns the managed IsGhostHeader to Java.
            /// </summary>
            static bool n_IsGhostHeader (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsGhostHeader;
            }

            /// <summary>
            /// Java isGhostHeader with signature ()Z on this holder.
            /// </summary>
            public virtual unsafe bool IsGhostHeader {
                [Register ("isGhostHeader", "()Z", "GetIsGhostHeaderHandler")]
                get {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isGhostHeader.()Z", this, null);
                }
            }

            /// <summary>
            /// Connector for IsHeader.
            /// </summary>
            static Delegate GetIsHeaderHandler ()
            {
                if (cb_isHeader == null)
                    cb_isHeader = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_IsHeader));
                return cb_isHeader;
            }

            /// <summary>
            /// Returns the managed IsHeader to Java.
            /// </summary>
            static bool n_IsHeader (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsHeader;
            }

            /// <summary>
            /// Java isHeader with signature ()Z. There is no IsItem; an item is a holder for which
            /// none of the three flags hold, or one whose base type is TypeItem.
            /// </summary>
            public virtual unsafe bool IsHeader {
                [Register ("isHeader", "()Z", "GetIsHeaderHandler")]
                get {
                    return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isHeader.()Z", this, null);
                }
            }

            /// <summary>
            /// Connector for ItemViewBaseType.
            /// </summary>
            static Delegate GetGetItemViewBaseTypeHandler ()
            {
                if (cb_getItemViewBaseType == null)
                    cb_getItemViewBaseType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetItemViewBaseType));
                return cb_getItemViewBaseType;
            }

            /// <summary>
            /// Returns the managed base type to Java.
            /// </summary>
            static int n_GetItemViewBaseType (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ItemViewBaseType;
            }

            /// <summary>
            /// Holder-side counterpart of the adapter's GetItemViewBaseType, with no position
            /// argument; the value is one of the Type* constants.
            /// </summary>
            public virtual unsafe int ItemViewBaseType {
                [Register ("getItemViewBaseType", "()I", "GetGetItemViewBaseTypeHandler")]
                get {
                    return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemViewBaseType.()I", this, null);
                }
            }

            /// <summary>
            /// Connector for ItemViewUserType.
            /// </summary>
            static Delegate GetGetItemViewUserTypeHandler ()
            {
                if (cb_getItemViewUserType == null)
                    cb_getItemViewUserType = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetItemViewUserType));
                return cb_getItemViewUserType;
            }

            /// <summary>
            /// Returns the managed user type to Java.
            /// </summary>
            static int n_GetItemViewUserType (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ItemViewUserType;
            }

            /// <summary>
            /// Holder-side user type, read from Java without an adapter position.
            /// </summary>
            public virtual unsafe int ItemViewUserType {
                [Register ("getItemViewUserType", "()I", "GetGetItemViewUserTypeHandler")]
                get {
                    return _members.InstanceMethods.InvokeVirtualInt32Method ("getItemViewUserType.()I", this, null);
                }
            }

            /// <summary>
            /// Connector for NumberOfItemsInSection.
            /// </summary>
            static Delegate GetGetNumberOfItemsInSectionHandler ()
            {
                if (cb_getNumberOfItemsInSection == null)
                    cb_getNumberOfItemsInSection = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetNumberOfItemsInSection));
                return cb_getNumberOfItemsInSection;
            }

            /// <summary>
            /// Returns the managed count to Java.
            /// </summary>
            static int n_GetNumberOfItemsInSection (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).NumberOfItemsInSection;
            }

            /// <summary>
            /// See documentation on SectioningAdapter.GetNumberOfItemsInSection
            /// </summary>
            public virtual unsafe int NumberOfItemsInSection {
                [Register ("getNumberOfItemsInSection", "()I", "GetGetNumberOfItemsInSectionHandler")]
                get {
                    // Reads the item count of this holder's section from Java.
                    return _members.InstanceMethods.InvokeVirtualInt32Method ("getNumberOfItemsInSection.()I", this, null);
                }
            }

            /// <summary>
            /// Connector for Section.
            /// </summary>
            static Delegate GetGetSectionHandler ()
            {
                if (cb_getSection == null)
                    cb_getSection = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetSection));
                return cb_getSection;
            }

            /// <summary>
            /// Returns the managed section index to Java.
            /// </summary>
            static int n_GetSection (IntPtr jnienv, IntPtr native__this)
            {
                return Java.Lang.Object.GetObject<ViewHolder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Section;
            }

            /// <summary>
            /// The section this viewholder belongs to
            /// </summary>
            public virtual unsafe int Section {
                [Register ("getSection", "()I", "GetGetSectionHandler")]
                get {
                    // Section index of the row this holder is bound to, as the Java holder reports
                    // it.
                    return _members.InstanceMethods.InvokeVirtualInt32Method ("getSection.()I", this, null);
                }
            }
        }

        #endregion

        #region selection

        /// <summary>
        /// Callback which you supply to TraverseSelection(). The adapter will invoke these methods as it 
        /// traverses selected items.
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$SelectionVisitor", "", "Org.Ixretix.Stickyheaders.SectioningAdapter/ISelectionVisitorInvoker")]
        public interface ISelectionVisitor : IJavaObject, IJavaPeerable
        {
            /// <summary>
            /// Each connector string names the invoker type, so the runtime finds the handler there
            /// when Java calls a C# implementation.
            /// </summary>
            [Register ("onVisitSelectedFooter", "(I)V", "GetOnVisitSelectedFooter_IHandler:Org.Ixretix.Stickyheaders.SectioningAdapter/ISelectionVisitorInvoker, Quaritro.Xamarin.Android.StickyHeaders")]
            void OnVisitSelectedFooter (int section);

            /// <summary>
            /// Called once for each selected whole section during TraverseSelection.
            /// </summary>
            [Register ("onVisitSelectedSection", "(I)V", "GetOnVisitSelectedSection_IHandler:Org.Ixretix.Stickyheaders.SectioningAdapter/ISelectionVisitorInvoker, Quaritro.Xamarin.Android.StickyHeaders")]
            void OnVisitSelectedSection (int section);

            /// <summary>
            /// Receives section plus offset within the section, matching how item selection is
            /// addressed elsewhere.
            /// </summary>
            [Register ("onVisitSelectedSectionItem", "(II)V", "GetOnVisitSelectedSectionItem_IIHandler:Org.Ixretix.Stickyheaders.SectioningAdapter/ISelectionVisitorInvoker, Quaritro.Xamarin.Android.StickyHeaders")]
            void OnVisitSelectedSectionItem (int section, int offsetInSection);
        }

        /// <summary>
        /// Invoker used when a Java object implementing the visitor must be seen from C# as
        /// ISelectionVisitor; calls on it go straight back to Java.
        /// </summary>
        [Register ("org/ixretix/stickyheaders/SectioningAdapter$SelectionVisitor", DoNotGenerateAcw = true)]
        internal class ISelectionVisitorInvoker : Java.Lang.Object, ISelectionVisitor
        {
            /// <summary>
            /// Peer table for the Java visitor interface, used for the instance-of check and the
            /// managed peer type.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers ("org/ixretix/stickyheaders/SectioningAdapter$SelectionVisitor", typeof (ISelectionVisitorInvoker));

            /// <summary>
            /// Global reference to the wrapped object's actual Java class. Method IDs are looked up
            /// on it, and Dispose releases it.
            /// </summary>
            IntPtr class_ref;

            /// <summary>
            /// Delegates are static and shared, but the method IDs beside them are per instance,
            /// because each instance may wrap a different Java class.
            /// </summary>
            static Delegate cb_onVisitSelectedFooter_I;
            IntPtr id_onVisitSelectedFooter_I;
            static Delegate cb_onVisitSelectedSection_I;
            IntPtr id_onVisitSelectedSection_I;
            static Delegate cb_onVisitSelectedSectionItem_II;
            IntPtr id_onVisitSelectedSectionItem_II;

            /// <summary>
            /// Handle of the interface type itself, used only by Validate.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            /// <summary>
            /// Exposes the visitor's member table to the runtime.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Returns the per-instance class, not the interface.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            /// <summary>
            /// The invoker type as the managed peer type.
            /// </summary>
            [DebuggerBrowsable (DebuggerBrowsableState.Never)]
            [EditorBrowsable (EditorBrowsableState.Never)]
            protected override Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Returns the managed visitor for a handle, reusing an existing wrapper or making an
            /// invoker.
            /// </summary>
            public static ISelectionVisitor GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return Java.Lang.Object.GetObject<ISelectionVisitor> (handle, transfer);
            }

            /// <summary>
            /// Runs before the base constructor because it is evaluated inside the base argument,
            /// so a non-visitor handle is rejected before any wrapper state is set.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                // The exception message names the actual Java class of the rejected instance.
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'org.ixretix.stickyheaders.SectioningAdapter.SelectionVisitor'.");
                return handle;
            }

            /// <summary>
            /// Releases the class global reference once. Zeroing it makes a second Dispose skip the
            /// delete before the base cleanup runs.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// Validates the handle, lets the base wrapper take it according to transfer, then
            /// captures the object's class.
            /// </summary>
            public ISelectionVisitorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                // GetObjectClass returns a local reference, which is turned into a global one so
                // it outlives this call, and the local is deleted right away.
                IntPtr localRef = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (localRef);
                JNIEnv.DeleteLocalRef (localRef);
            }

            /// <summary>
            /// Connector for OnVisitSelectedFooter on C# implementations of the interface.
            /// </summary>
            static Delegate GetOnVisitSelectedFooter_IHandler ()
            {
                if (cb_onVisitSelectedFooter_I == null)
                    cb_onVisitSelectedFooter_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnVisitSelectedFooter_I));
                return cb_onVisitSelectedFooter_I;
            }

            /// <summary>
            /// Java calling a C# visitor arrives here and is forwarded to that object's method.
            /// </summary>
            static void n_OnVisitSelectedFooter_I (IntPtr jnienv, IntPtr native__this, int section)
            {
                Java.Lang.Object.GetObject<ISelectionVisitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnVisitSelectedFooter (section);
            }

            /// <summary>
            /// Invoker side: forwards the call to the wrapped Java visitor.
            /// </summary>
            public unsafe void OnVisitSelectedFooter (int section)
            {
                // Method ID looked up on this instance's class the first time and cached in the
                // instance field.
                if (id_onVisitSelectedFooter_I == IntPtr.Zero)
                    id_onVisitSelectedFooter_I = JNIEnv.GetMethodID (class_ref, "onVisitSelectedFooter", "(I)V");
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue (section);
                // A plain virtual JNI call is enough here, since the invoker only wraps Java
                // objects and has no C# override to skip.
                JNIEnv.CallVoidMethod (Handle, id_onVisitSelectedFooter_I, args);
            }

            /// <summary>
            /// Connector for OnVisitSelectedSection.
            /// </summary>
            static Delegate GetOnVisitSelectedSection_IHandler ()
            {
                if (cb_onVisitSelectedSection_I == null)
                    cb_onVisitSelectedSection_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_OnVisitSelectedSection_I));
                return cb_onVisitSelectedSection_I;
            }

            /// <summary>
            /// Forwards Java's callback to the C# visitor.
            /// </summary>
            static void n_OnVisitSelectedSection_I (IntPtr jnienv, IntPtr native__this, int section)
            {
                Java.Lang.Object.GetObject<ISelectionVisitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnVisitSelectedSection (section);
            }

            /// <summary>
            /// Calls the Java visitor's onVisitSelectedSection with the section index.
            /// </summary>
            public unsafe void OnVisitSelectedSection (int section)
            {
                // Per-instance lazy lookup against class_ref.
                if (id_onVisitSelectedSection_I == IntPtr.Zero)
                    id_onVisitSelectedSection_I = JNIEnv.GetMethodID (class_ref, "onVisitSelectedSection", "(I)V");
                JValue* args = stackalloc JValue[1];
                args[0] = new JValue (section);
                // Virtual JNI call on the wrapped object.
                JNIEnv.CallVoidMethod (Handle, id_onVisitSelectedSection_I, args);
            }

            /// <summary>
            /// Connector for OnVisitSelectedSectionItem, which takes two ints.
            /// </summary>
            static Delegate GetOnVisitSelectedSectionItem_IIHandler ()
            {
                if (cb_onVisitSelectedSectionItem_II == null)
                    cb_onVisitSelectedSectionItem_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_OnVisitSelectedSectionItem_II));
                return cb_onVisitSelectedSectionItem_II;
            }

            /// <summary>
            /// Forwards section and offset to the C# visitor in Java's order.
            /// </summary>
            static void n_OnVisitSelectedSectionItem_II (IntPtr jnienv, IntPtr native__this, int section, int offsetInSection)
            {
                Java.Lang.Object.GetObject<ISelectionVisitor> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).OnVisitSelectedSectionItem (section, offsetInSection);
            }

            /// <summary>
            /// Calls the Java visitor's onVisitSelectedSectionItem with section and offset.
            /// </summary>
            public unsafe void OnVisitSelectedSectionItem (int section, int offsetInSection)
            {
                // Method ID cached per instance on first use.
                if (id_onVisitSelectedSectionItem_II == IntPtr.Zero)
                    id_onVisitSelectedSectionItem_II = JNIEnv.GetMethodID (class_ref, "onVisitSelectedSectionItem", "(II)V");
                JValue* args = stackalloc JValue[2];
                // Section goes first and offset second, matching the (II)V signature.
                args[0] = new JValue (section);
                args[1] = new JValue (offsetInSection);
                // Virtual call on the wrapped Java visitor.
                JNIEnv.CallVoidMethod (Handle, id_onVisitSelectedSectionItem_II, args);
            }
        }

        #endregion
    }
}
