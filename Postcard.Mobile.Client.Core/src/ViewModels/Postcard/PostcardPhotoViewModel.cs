/*
 * Drives the photo step of the card editor, where a layout can hold several photo slots and each
 * slot is one inner step. When a transform is pushed or popped on the main editor view, a visitor
 * walks the view tree to collect the slot views. That sets InnerStepCount, moves the image-change
 * handlers to the new slots and refreshes HasPicture. CurrentIndex, set by the parent, selects the
 * current slot and title and leaves edit mode. Next and Previous tell the parent how many virtual
 * steps to move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Unit = System.Reactive.Unit;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardPhotoViewModel : BaseChildPostcardViewModel
    {
        public PostcardPhotoViewModel()
        {
            HasPicture = new List<bool>();

            // The title is the localized add-photo pattern filled with the 1-based slot and the
            // slot count, so index 1 of 3 gives 2 and 3. A null index counts as slot 1, and the
            // title is empty until Parent is set.
            _title = this.WhenAnyValue(vm => vm.CurrentIndex, vm => vm.InnerStepCount, (i, c) => new { Index = i, Count = c })
                         .Select(x => Parent is not null ? 
                             string.Format(Parent.LocalizedModel.AddPhoto, (x.Index ?? 0) + 1, x.Count) : string.Empty)
                         .ToProperty(this, x => x.Title);

            // Null when this step is not current or no slots are known yet.
            _currentPhotoEditorView =
                this.WhenAnyValue(vm => vm.CurrentIndex, vm => vm.PhotoEditorViews, (i, v) => new { Index = i, Views = v })
                         .Select(x => x.Index.HasValue && x.Views is not null && x.Views.Count != 0 ? PhotoEditorViews[x.Index.Value] : default)
                         .ToProperty(this, x => x.CurrentPhotoEditorView);

            // Switching slots always leaves edit mode.
            this.WhenAnyValue(vm => vm.CurrentIndex).Subscribe(_ => EditPhoto = false);

            CheckCameraPermission = new Interaction<Unit, PermissionStatus>(RxApp.MainThreadScheduler);
        }

        private readonly ObservableAsPropertyHelper<string> _title;
        public override string Title => _title.Value;

        private readonly ObservableAsPropertyHelper<IPhotoEditorView> _currentPhotoEditorView;

        public override Step Step => Step.Photo;

        [Reactive]
        public IList<IPhotoEditorView> PhotoEditorViews { get; private set; }
        public IPhotoEditorView CurrentPhotoEditorView => _currentPhotoEditorView.Value;

        [Reactive]
        public IList<bool> HasPicture { get; set; }

        [Reactive]
        public bool EditPhoto { get; set; }

        /// <summary>
        /// Picking an image clears the slot's transforms before swapping its source, then notifies
        /// the delegate of the change and moves to the next step.
        /// </summary>
        public ReactiveCommand<IImageSource, Unit> PhotoClickCommand => ReactiveCommand.Create((IImageSource imageSource) =>
        {
            if (CurrentPhotoEditorView is null) return;

            Parent.Delegate?.OnResetTransforms(CurrentPhotoEditorView);
            CurrentPhotoEditorView.ImageSource = imageSource;
            Parent.Delegate?.OnChangePicture(CurrentPhotoEditorView);
            Parent.Delegate?.OnNextStepClick();
        });

        public Interaction<Unit, PermissionStatus> CheckCameraPermission { get; private set; }

        public ReactiveCommand<Unit, Unit> RotatePictureClickCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnRotatePicture(CurrentPhotoEditorView);
        });

        public ReactiveCommand<Unit, Unit> EditPhotoClickCommand => ReactiveCommand.Create(() =>
        {
            EditPhoto = true;
        });

        public ReactiveCommand<Unit, Unit> FilterCommand => ReactiveCommand.Create(() =>
        {
            Parent.Delegate?.OnFilterClick(CurrentPhotoEditorView);
        });

        /// <summary>
        /// Returns how many inner steps to move forward, where 0 hands over to the next child. From
        /// the last slot it returns 0. Otherwise it jumps to the first later slot without an image,
        /// or moves by 1 when all later slots are filled. At index 0 with slots [filled, filled,
        /// empty] it returns 2.
        /// </summary>
        public override int Next()
        {
            if (CurrentIndex >= InnerStepCount - 1) return 0;

            var count = 1;
            var firstNotCompleted = PhotoEditorViews.Skip(CurrentIndex.Value + 1).FirstOrDefault(p => p.ImageSource is null);
            if (firstNotCompleted is not null)
            {
                var index = PhotoEditorViews.IndexOf(firstNotCompleted);
                count = index - CurrentIndex.Value;
            }
            return count;
        }

        /// <summary>
        /// Moves back one slot, or returns 0 on the first slot so the parent moves to the previous
        /// child.
        /// </summary>
        public override int Previous()
        {
            return CurrentIndex == 0 ? 0 : 1;
        }

        /// <summary>
        /// Collects, depth first, the editor views reachable through layout transforms. Each view
        /// is added before its nested ones, so the root view comes first.
        /// </summary>
        private class LayoutTransformToFindPhotoEditorViewVisitor : IPhotoEditorViewVisitor, ITransformVisitor, IPluginVisitor, IImageSourceVisitor
        {
            public List<IPhotoEditorView> PhotoEditorViews { get; } = new();

            private IPhotoEditorView _currentPhotoEditorView;

            public void Visit(IPhotoEditorView photoEditorView)
            {
                // The current view is saved and restored, so nested layouts resolve their overlays
                // against their own view rather than the outer one.
                var save = _currentPhotoEditorView;
                _currentPhotoEditorView = photoEditorView;
                PhotoEditorViews.Add(photoEditorView);
                // Only the first LayoutTransform of each view is followed.
                photoEditorView.Transforms.OfType<LayoutTransform>().FirstOrDefault()?.Accept(this);
                _currentPhotoEditorView = save;
            }

            public void Visit(IImageTransform transform)
            {
                // Layouts yield one nested view per overlay, recursive viewable transforms expose
                // one nested view, and compound transforms are walked through their sub-transforms
                // so layouts inside them are found.
                switch (transform)
                {
                    case LayoutTransform layoutTransform:
                        foreach (var imageOverlayTransform in layoutTransform.SubTransforms)
                        {
                            layoutTransform.GetImageOverlayTransformPhotoEditorView(_currentPhotoEditorView, imageOverlayTransform).Accept(this);
                        }
                        break;
                    case IRecursiveEditorViewViewableTransform recursiveEditorViewViewableTransform:
                        recursiveEditorViewViewableTransform.GetEditorView(_currentPhotoEditorView).Accept(this);
                        break;
                    case ICompoundTransform compoundTransform:
                        {
                            foreach (var t in compoundTransform.SubTransforms)
                            {
                                t.Accept(this);
                            }

                            break;
                        }
                }
            }

            /// <summary>
            /// Plugins and image sources hold no nested views, so there is nothing to collect from
            /// them.
            /// </summary>
            public void Visit(IPlugin plugin)
            {

            }

            public void Visit(IImageSource imageSource)
            {

            }
        }

        protected override void PhotoEditorViewOnTransformPopped(object sender, TransformPoppedEventArgs e)
        {
            base.PhotoEditorViewOnTransformPopped(sender, e);
            UpdateInnerStepCount();
        }

        protected override void PhotoEditorViewOnTransformPushed(object sender, TransformPushedEventArgs e)
        {
            base.PhotoEditorViewOnTransformPushed(sender, e);
            UpdateInnerStepCount();
        }

        private void UpdateInnerStepCount()
        {
            var layoutTransformToFindPhotoEditorViewVisitor = new LayoutTransformToFindPhotoEditorViewVisitor();
            PhotoEditorView.Accept(layoutTransformToFindPhotoEditorViewVisitor);
            // The old slot views are unhooked first; otherwise a view removed from the layout
            // would still trigger UpdateHasPicture.
            if (PhotoEditorViews is not null)
            {
                foreach (var oldPhotoEditorView in PhotoEditorViews)
                {
                    oldPhotoEditorView.ImageSourceChanged -= OnImageSourceChanged;
                }
            }
            // Skip(1) drops the root editor view, leaving only the slot views as inner steps.
            PhotoEditorViews = layoutTransformToFindPhotoEditorViewVisitor.PhotoEditorViews.Skip(1).ToList();
            InnerStepCount = PhotoEditorViews.Count;

            foreach (var photoEditorView in PhotoEditorViews)
            {
                photoEditorView.ImageSourceChanged += OnImageSourceChanged;
            }

            UpdateHasPicture();
        }

        /// <summary>
        /// A new list is assigned each time so the reactive property raises a change. Any image
        /// change also leaves edit mode.
        /// </summary>
        private void UpdateHasPicture()
        {
            var list = PhotoEditorViews.Select(t => t.ImageSource is not null).ToList();
            HasPicture = list;
            EditPhoto = false;
        }

        private void OnImageSourceChanged(object sender, ImageSourceChangedEventArgs e)
        {
            UpdateHasPicture();
        }
    }
}
