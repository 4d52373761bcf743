/*
 * Lets a group of viewable sub-transforms act as one viewable transform on a photo editor view.
 * Every lifecycle call fans out to each child in Transforms order, building a fresh context per
 * child from that child's stored data, and then runs the compound's own drawer with the caller's
 * context. Apply returns a SavedData that pairs each child with what it returned, plus the
 * drawer's data. StartEditing returns an EditingSavedData whose Children array follows the same
 * order, and StopEditing matches the two by index. Children's editing events are re-raised from
 * the compound, and the nested data class rebuilds a compound from its children's data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Serialization;
using Quaritro.Xamarin.PhotoEditor.Transforms.Entry;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable
{
    /// <summary>
    /// The TViewableTransformDrawer is obtained anew through GetDrawer, from the view's drawer
    /// factory, on each lifecycle call.
    /// </summary>
    public abstract class ViewableCompoundTransform<TSubTransform, TViewableTransformDrawer> : CompoundTransform<
            TSubTransform>, IViewableCompoundTransform<TSubTransform>
        where TSubTransform : class, IViewableTransform
        where TViewableTransformDrawer : Drawers.Interfaces.IViewableTransformDrawer
    {
        [DebuggerStepThrough]
        protected abstract TViewableTransformDrawer GetDrawer(
            Drawers.Interfaces.IViewableTransformDrawerFactory drawerFactory);

        /// <summary>
        /// In this class these are raised when any child raises its matching event, with arguments
        /// that wrap the child's.
        /// </summary>
        public event EventHandler<TransformChangedEventArgs> StartEditingOnPhotoEditorView;
        public event EventHandler<TransformChangedEventArgs> DidEditOnPhotoEditorView;
        
        protected ViewableCompoundTransform(IEnumerable<TSubTransform> transforms) : base(transforms)
        {

        }

        protected ViewableCompoundTransform(IViewableCompoundTransform<TSubTransform> transform) : base(transform)
        {

        }

        /// <summary>
        /// The factory is invoked once, during construction, and its result goes to the base
        /// constructor.
        /// </summary>
        protected ViewableCompoundTransform(Func<IEnumerable<TSubTransform>> transformsFactory) : base(
            transformsFactory())
        {

        }

        /// <summary>
        /// After the base stores the children, subscribes to both editing events of each one so
        /// they bubble up through this compound.
        /// </summary>
        protected override void SetTransforms(IEnumerable<TSubTransform> transforms)
        {
            base.SetTransforms(transforms);
            foreach (var subTransfrom in Transforms)
            {
                subTransfrom.DidEditOnPhotoEditorView += SubTransformDidEditOnPhotoEditorView;
                subTransfrom.StartEditingOnPhotoEditorView += SubTransformStartEditingOnPhotoEditorView;
            }
        }
        
        private void SubTransformStartEditingOnPhotoEditorView(object sender,
            TransformChangedEventArgs viewableTransformEventArgs)
        {
            // The child's arguments are wrapped with this compound as the source;
            // OnSubTransformStartEditingOnPhotoEditorView wraps them once more before raising.
            OnSubTransformStartEditingOnPhotoEditorView(new CompoundTransformChangedEventArgs(
                this, viewableTransformEventArgs));
        }

        private void SubTransformDidEditOnPhotoEditorView(object sender,
            TransformChangedEventArgs viewableTransformEventArgs)
        {
            OnSubTransformDidEditOnPhotoEditorView(new CompoundTransformChangedEventArgs(
                this, viewableTransformEventArgs));
        }
        
        public virtual object? ApplyOnPhotoEditorView(ApplyViewableTransformContext context)
        {
            // ToArray runs every child's apply now, in Transforms order, and fixes the order of
            // the entries that GetSavedDataOfSubTransform and StopEditingPhotoEditorView later
            // rely on. Each child gets its own context naming itself as Transform.
            var viewableTransformEntries = Transforms.Select(viewableTransform =>
            {
                return new ViewableTransformEntry(viewableTransform, viewableTransform.ApplyOnPhotoEditorView(
                    new ApplyViewableTransformContext()
                    {
                        PhotoEditorView = context.PhotoEditorView,
                        Transform = viewableTransform
                    }));
            }).ToArray();
            // The compound's drawer runs after all children, with the caller's context unchanged.
            var drawerSavedData = GetDrawer(context.PhotoEditorView.DrawerFactory()).ApplyOnPhotoEditorView(context);
             return new SavedData
                 {ChildrenTransformEntries = viewableTransformEntries, DrawerSavedData = drawerSavedData};
        }

        public virtual void DisapplyPhotoEditorView(DisapplyViewableTransformContext context)
        {
            // Expects the SavedData built by ApplyOnPhotoEditorView. Each child is disapplied with
            // the data it returned then, before the drawer, in the same order as apply rather than
            // the reverse.
            var savedData = (context.SavedData as SavedData);
            foreach (var transformEntry in savedData.ChildrenTransformEntries)
            {
                var disapplyContext = new DisapplyViewableTransformContext()
                {
                    PhotoEditorView = context.PhotoEditorView,
                    SavedData = transformEntry.SavedData,
                    Transform = transformEntry.Transform
                };
                transformEntry.Transform.DisapplyPhotoEditorView(disapplyContext);
            }

            // The drawer receives only the DrawerSavedData part, matching what it returned at
            // apply.
            var drawerDisapplyContext = new DisapplyViewableTransformContext()
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = savedData.DrawerSavedData,
                Transform = context.Transform
            };
            GetDrawer(context.PhotoEditorView.DrawerFactory()).DisapplyPhotoEditorView(drawerDisapplyContext);
        }

        public virtual object? StartEditingPhotoEditorView(StartEditingViewableTransformContext context)
        {
            var savedData = (context.SavedData as SavedData);
            var childrenTransformEntries = savedData!.ChildrenTransformEntries;
            var editingChildren = new List<object?>();
            // Each child's editing result is kept even when null, so Children stays index-aligned
            // with ChildrenTransformEntries; for example, children A, B and C give Children[0..2]
            // for A, B and C.
            foreach (var transformEntry in childrenTransformEntries)
            {
                var startEditingContext = new StartEditingViewableTransformContext()
                {
                    PhotoEditorView = context.PhotoEditorView,
                    SavedData = transformEntry.SavedData,
                    Transform = transformEntry.Transform
                };
                editingChildren.Add(transformEntry.Transform.StartEditingPhotoEditorView(startEditingContext));
            }

            var drawerStartEditingContext = new StartEditingViewableTransformContext()
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = savedData.DrawerSavedData,
                Transform = context.Transform
            };
            
            // The drawer's StartEditing runs inside this initializer, so it starts after every
            // child.
            return new EditingSavedData()
            {
                Children = editingChildren.ToArray(),
                Drawer = GetDrawer(context.PhotoEditorView.DrawerFactory()).StartEditingPhotoEditorView(drawerStartEditingContext)
            };
        }

        
        public virtual void StopEditingPhotoEditorView(StopEditingViewableTransformContext context)
        {
            var savedData = context.SavedData as SavedData;
            var editingSavedData = context.EditingSavedData as EditingSavedData;
            var childrenSavedData = savedData!.ChildrenTransformEntries;
            var childrenEditingSavedData = editingSavedData!.Children;
            // Walks the children by position: for i = 1, entry 1's saved data is paired with
            // Children[1]. ElementAtOrDefault gives null editing data to a child when Children is
            // null or shorter than the entries.
            for (var i = 0; i < childrenSavedData.Count(); i++)
            {
                var childSavedData = childrenSavedData.ElementAt(i);
                var childEditingSavedData = childrenEditingSavedData?.ElementAtOrDefault(i);
                var stopEditingContext = new StopEditingViewableTransformContext
                {
                    PhotoEditorView = context.PhotoEditorView,
                    SavedData = childSavedData.SavedData,
                    EditingSavedData = childEditingSavedData,
                    Transform = childSavedData.Transform
                };
                childSavedData.Transform.StopEditingPhotoEditorView(stopEditingContext);
            }

            // The drawer is stopped last, with its own apply-phase and editing-phase data.
            var drawerStopEditingContext = new StopEditingViewableTransformContext
            {
                PhotoEditorView = context.PhotoEditorView,
                SavedData = savedData.DrawerSavedData,
                EditingSavedData = editingSavedData.Drawer,
                Transform = context.Transform
            };
            GetDrawer(context.PhotoEditorView.DrawerFactory()).StopEditingPhotoEditorView(drawerStopEditingContext);
        }

        /// <summary>
        /// Returns the whole ViewableTransformEntry, both transform and saved data, at the index
        /// the transform has in Transforms. This relies on ApplyOnPhotoEditorView having built the
        /// entries in that order. Returns null when savedData is not a SavedData produced by this
        /// class.
        /// </summary>
        public virtual object? GetSavedDataOfSubTransform(ICompoundSavedData savedData, TSubTransform transform)
        {
            var compoundSavedData = (savedData as SavedData);
            var transformEntry =
                savedData.SubTransformEntries.FirstOrDefault(e => (e.Transform == transform));
            var transformIndex = Transforms.IndexOf(transform);;
            if (compoundSavedData == null) return null;
            return compoundSavedData!.ChildrenTransformEntries.ToList()[transformIndex];
        }
        
        protected virtual void OnStartEditingOnPhotoEditorView(CompoundTransformChangedEventArgs e)
        {
            StartEditingOnPhotoEditorView?.Invoke(this, e);
        }

        protected virtual void OnDidEditOnPhotoEditorView(CompoundTransformChangedEventArgs e)
        {
            DidEditOnPhotoEditorView?.Invoke(this, e);
        }

        /// <summary>
        /// Wraps the already wrapped child arguments again, so handlers of the compound's events
        /// receive two layers of CompoundTransformChangedEventArgs around the child's
        /// TransformChangedEventArgs.
        /// </summary>
        protected virtual void OnSubTransformStartEditingOnPhotoEditorView(
            CompoundTransformChangedEventArgs subEventArgs)
        {
            OnStartEditingOnPhotoEditorView(new CompoundTransformChangedEventArgs(this, subEventArgs));
        }

        protected virtual void OnSubTransformDidEditOnPhotoEditorView(
            CompoundTransformChangedEventArgs subEventArgs)
        {
            OnDidEditOnPhotoEditorView(new CompoundTransformChangedEventArgs(this, subEventArgs));
        }

        /// <summary>
        /// Data form of a compound: SubDatas holds each child's Data in Transforms order, and
        /// GenerateTransform() hands them to the subclass's overload to rebuild the compound.
        /// </summary>
        public abstract class ViewableCompoundTransformData<TViewableCompoundTransfrom> : ITransformData<TViewableCompoundTransfrom>
            where TViewableCompoundTransfrom : ViewableCompoundTransform<TSubTransform, TViewableTransformDrawer>
        {
            public List<ITransformData<TSubTransform>> SubDatas { get; set; }

            /// <summary>
            /// Leaves SubDatas null until it is assigned.
            /// </summary>
            protected ViewableCompoundTransformData()
            {
                
            }
            
            protected ViewableCompoundTransformData(TViewableCompoundTransfrom transform) : this()
            {
                // Cast throws InvalidCastException if a child's Data object does not implement
                // ITransformData<TSubTransform>.
                SubDatas = transform.Transforms.Select<TSubTransform, ITransformData<IImageTransform>>(t => t.Data)
                    .Cast<ITransformData<TSubTransform>>().ToList();
            }

            public abstract TViewableCompoundTransfrom GenerateTransform(
                List<ITransformData<TSubTransform>> subDatas);

            public TViewableCompoundTransfrom GenerateTransform()
            {
                return GenerateTransform(SubDatas);
            }
        }
    }

    public abstract class ViewableCompoundTransform<TViewableTransform> : ViewableCompoundTransform<TViewableTransform,
        Drawers.BaseViewableTransformDrawer> where TViewableTransform : class, IViewableTransform
    {
        protected ViewableCompoundTransform(IEnumerable<TViewableTransform> transforms) : base(transforms)
        {
            
        }

        protected ViewableCompoundTransform(IViewableCompoundTransform<TViewableTransform> transform) : base(transform)
        {
            
        }

        protected ViewableCompoundTransform(Func<IEnumerable<TViewableTransform>> transformsFactory) : base(transformsFactory)
        {
            
        }
        
        /// <summary>
        /// Ignores the factory and creates a new BaseViewableTransformDrawer on every call, so the
        /// drawer used by one lifecycle call is never the instance used by another.
        /// </summary>
        protected override Drawers.BaseViewableTransformDrawer GetDrawer(Drawers.Interfaces.IViewableTransformDrawerFactory drawerFactory)
        {
            return new Drawers.BaseViewableTransformDrawer();
        }
    }

    /// <summary>
    /// Apply-phase result of a compound: one entry per child, in Transforms order, plus the
    /// compound drawer's own data. SubTransformEntries exposes the same entries through
    /// ICompoundSavedData.
    /// </summary>
    internal class SavedData : ICompoundSavedData
    {
        public IEnumerable<ViewableTransformEntry> ChildrenTransformEntries { get; set; }
        public object? DrawerSavedData { get; set; }

        public IEnumerable<ViewableTransformEntry> SubTransformEntries
        {
            get { return ChildrenTransformEntries; }
        }
    }

    /// <summary>
    /// Editing-phase result: Children is index-aligned with SavedData.ChildrenTransformEntries, and
    /// Drawer holds the compound drawer's result.
    /// </summary>
    internal class EditingSavedData
    {
        public object?[] Children { get; set; }
        public object? Drawer { get; set; }
    }
}
