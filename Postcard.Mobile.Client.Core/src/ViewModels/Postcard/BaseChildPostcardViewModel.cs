/*
 * Base class for the step view models of a postcard editor. Each child holds weak links to its
 * parent PostcardViewModel and to a photo editor view. It keeps its transform push and pop
 * handlers attached to whichever view is current. Subclasses supply Step and Title and override
 * the navigation hooks and the handlers, while IsActive follows whether CurrentIndex has a value.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Events;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public abstract class BaseChildPostcardViewModel : BaseRxViewModel
    {
        /// <summary>
        /// Weak, so the child does not keep its parent alive; it is created in the constructor with
        /// no target, so it is not null afterwards.
        /// </summary>
        private readonly WeakReference<PostcardViewModel> _parent;

        [JsonIgnore]
        public PostcardViewModel Parent
        {
            get
            {
                if (_parent is null) return null;
                return _parent.TryGetTarget(out var parent) ? parent : null;
            } 
            set
            {
                // Detaching and then reattaching the current view's handlers keeps them from being
                // attached twice when the parent is set again.
                _parent.SetTarget(value);
                ClearPhotoEditor();
                RegisterPhotoEditorView();
            }
        }

        private WeakReference<IPhotoEditorView> _weakPhotoEditorView;
        [JsonIgnore]
        public IPhotoEditorView PhotoEditorView
        {
            get
            {
                IPhotoEditorView view = null;
                _weakPhotoEditorView?.TryGetTarget(out view);
                return view;
            }
            set
            {
                // The handlers must come off the old view before the reference is replaced, or the
                // old view would keep raising events into this object.
                ClearPhotoEditor();
                _weakPhotoEditorView = new WeakReference<IPhotoEditorView>(value);
                RegisterPhotoEditorView();
            }
        }

        private void ClearPhotoEditor()
        {
            // PhotoEditorView is null when no view was set or the view has been collected.
            if (PhotoEditorView is null) return;
            PhotoEditorView.TransformPushed -= PhotoEditorViewOnTransformPushed;
            PhotoEditorView.TransformPopped -= PhotoEditorViewOnTransformPopped;
        }

        protected virtual void RegisterPhotoEditorView()
        {
            if(PhotoEditorView is null) return;
            PhotoEditorView.TransformPushed += PhotoEditorViewOnTransformPushed;
            PhotoEditorView.TransformPopped += PhotoEditorViewOnTransformPopped;
        }

        protected virtual void PhotoEditorViewOnTransformPopped(object sender, TransformPoppedEventArgs e) { }

        protected virtual void PhotoEditorViewOnTransformPushed(object sender, TransformPushedEventArgs e) { }

        public abstract Step Step { get; }
        public abstract string Title { get; }

        [Reactive]
        public virtual int? CurrentIndex { get; set; }

        [ObservableAsProperty]
        public bool IsActive { get; }

        protected BaseChildPostcardViewModel()
        {
            _parent = new WeakReference<PostcardViewModel>(null);
            InnerStepCount = 1;
            // IsActive is true once CurrentIndex holds any value, including 0, and false for null.
            this.WhenAnyValue(vm => vm.CurrentIndex)
                .Select(currentIndex => currentIndex.HasValue)
                .ToPropertyEx(this, t => t.IsActive);
        }

        public virtual int Next()
        {
            return 0;
        }

        public virtual int Previous()
        {
            return 0;
        }

        public virtual void EnterFromStart() { }
        public virtual void EnterFromEnd() { }

        [Reactive]
        [JsonIgnore]
        public virtual int InnerStepCount { get; protected set; }

        public virtual void ResetIndex() { }
    }
}
