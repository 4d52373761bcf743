/*
 * Runs the photo step, with one inner step for each photo slot that the editor's layout contains.
 * Each time a transform is pushed or popped on the editor view, a visitor walks the nested editor
 * views. It keeps all of them except the first one it records, and they become PhotoEditorViews,
 * with InnerStepCount set to their count. The parent sets CurrentIndex to an inner position or to
 * null, and that value picks CurrentPhotoEditorView and the title. HasPicture mirrors which slots
 * hold an image and is rebuilt on every ImageSourceChanged. The commands forward the current view
 * to Parent.Delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Plugins;
using Quaritro.Xamarin.PhotoEditor.Transforms;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Visitor;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public class PostcardPhotoViewModel : BaseChildPostcardViewModel
{
    private readonly ObservableAsPropertyHelper<string> _title;
    private readonly ObservableAsPropertyHelper<IPhotoEditorView?> _currentPhotoEditorView;

    public PostcardPhotoViewModel()
    {
        HasPicture = new List<bool>();
        // Formats Parent.LocalizedModel.AddPhoto with a 1-based slot number and the slot count.
        // For example, CurrentIndex 1 with 4 slots passes 2 and 4. A null index is shown as slot
        // 1, and without a Parent the title is empty.
        _title = this.WhenAnyValue(vm => vm.CurrentIndex, vm => vm.InnerStepCount, ((i, c) => new { Index = i, Count = c }))
            .Select(x => Parent is not null ? string.Format(Parent.LocalizedModel.AddPhoto, (x.Index ?? 0) + 1, x.Count) : string.Empty)
            .ToProperty(this, "Title");

        // Null when this step is not current (index null) or no slots exist. Otherwise it is the
        // slot at the index, read from the PhotoEditorViews property.
        _currentPhotoEditorView = this
            .WhenAnyValue(vm => vm.CurrentIndex, vm => vm.PhotoEditorViews, ((i, v) => new { Index = i, Views = v }))
            .Select(x => x.Index.HasValue && x.Views is not null && x.Views.Count > 0
                ? PhotoEditorViews[x.Index.Value]
                : null)
            .ToProperty(this, "CurrentPhotoEditorView");

        // Moving to another slot always leaves edit mode, and this also runs once for the initial
        // value.
        this.WhenAnyValue(vm => vm.CurrentIndex).Subscribe(_ =>
        {
            EditPhoto = false;
        });

        // Handle returns the PermissionStatus that a registered handler supplies. Handlers are
        // invoked on RxApp.MainThreadScheduler.
        CheckCameraPermission = new Interaction<Unit, PermissionStatus>(RxApp.MainThreadScheduler);
    }

    public override Step Step => Step.Photo;

    public override string Title => _title.Value;

    [Reactive]
    public IList<IPhotoEditorView> PhotoEditorViews { get; private set; }

    public IPhotoEditorView? CurrentPhotoEditorView => _currentPhotoEditorView.Value;

    [Reactive]
    public IList<bool> HasPicture { get; set; }

    [Reactive]
    public bool EditPhoto { get; set; }

    public Interaction<Unit, PermissionStatus> CheckCameraPermission { get; private set; }

    /// <summary>
    /// Returns how many inner steps to advance, where 0 hands control back to the parent. It skips
    /// ahead to the next slot without an image. For example, with 4 slots at index 0, slot 1 filled
    /// and slot 2 empty, it returns 2. If every later slot is filled it returns 1. CurrentIndex
    /// must have a value: with null, the comparison is false and .Value throws.
    /// </summary>
    public override int Next()
    {
        if (this.CurrentIndex >= InnerStepCount - 1)
        {
            return 0;
        }

        var result = 1;
        IPhotoEditorView? firstUnfilledPhoto = this.PhotoEditorViews
            .Skip(this.CurrentIndex.Value + 1)
            .FirstOrDefault(p => p.ImageSource == null);
        if (firstUnfilledPhoto is not null)
        {
            var targetIndex = this.PhotoEditorViews.IndexOf(firstUnfilledPhoto);
            result = targetIndex - this.CurrentIndex.Value;
        }

        return result;
    }

    /// <summary>
    /// Always steps back by one slot, filled or not, and returns 0 only on the first slot.
    /// </summary>
    public override int Previous()
    {
        if (this.CurrentIndex == 0)
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// Layout changes can add or remove slots, so the slot list is rebuilt after every pop and
    /// push.
    /// </summary>
    protected override void PhotoEditorViewOnTransformPopped(object? sender, Quaritro.Xamarin.PhotoEditor.Events.TransformPoppedEventArgs e)
    {
        base.PhotoEditorViewOnTransformPopped(sender, e);
        UpdateInnerStepCount();
    }

    protected override void PhotoEditorViewOnTransformPushed(object? sender, Quaritro.Xamarin.PhotoEditor.Events.TransformPushedEventArgs e)
    {
        base.PhotoEditorViewOnTransformPushed(sender, e);
        UpdateInnerStepCount();
    }

    /// <summary>
    /// Old handlers are detached before rebuilding, so dropped views stop triggering updates and
    /// kept views are not subscribed twice.
    /// </summary>
    private void UpdateInnerStepCount()
    {
        foreach (var oldPhotoEditorView in PhotoEditorViews ?? Enumerable.Empty<IPhotoEditorView>())
        {
            oldPhotoEditorView.ImageSourceChanged -= OnImageSourceChanged;
        }

        var visitor = new LayoutTransformToFindPhotoEditorViewVisitor();
        PhotoEditorView.Accept(visitor);
        // The visitor records views depth-first, parent before children. Skip(1) drops the first
        // view recorded, so slot order follows that traversal.
        PhotoEditorViews = visitor.PhotoEditorViews.Skip(1).ToList();
        InnerStepCount = PhotoEditorViews.Count;

        foreach (var photoEditorView in PhotoEditorViews)
        {
            photoEditorView.ImageSourceChanged += OnImageSourceChanged;
        }

        UpdateHasPicture();
    }

    private void UpdateHasPicture()
    {
        // Assigning a new list raises the change notification. Entry i matches
        // PhotoEditorViews[i].
        var hasPicture = PhotoEditorViews.Select(t => t.ImageSource is not null).ToList();
        HasPicture = hasPicture;
        EditPhoto = false;
    }

    private void OnImageSourceChanged(object? sender, Quaritro.Xamarin.PhotoEditor.Events.ImageSourceChangedEventArgs e)
    {
        UpdateHasPicture();
    }

    public ReactiveCommand<IImageSource, Unit> PhotoClickCommand => ReactiveCommand.Create(
        (IImageSource imageSource) =>
        {
            // Outside this step, or with no slots, a picked image is ignored.
            if (CurrentPhotoEditorView == null)
            {
                return;
            }
    
            // 1. removing all transforms except for the ones defined as essentials. Add all your essentials transforms
            Parent.Delegate?.OnResetTransforms(CurrentPhotoEditorView);

            // 2. Set the bitmapSource and actually trigger the update of the image view
            CurrentPhotoEditorView.ImageSource = imageSource;

            // 3. Do whatever you need to do, in this case we are going to notify the CrossController that went something changed
            Parent.Delegate?.OnChangePicture(CurrentPhotoEditorView);

            // After the picture is applied, the delegate's next-step handler is asked to move on.
            Parent.Delegate?.OnNextStepClick();
        });

    /// <summary>
    /// Passes CurrentPhotoEditorView as it is, including null when no slot is current.
    /// </summary>
    public ReactiveCommand<Unit, Unit> RotatePictureClickCommand => ReactiveCommand.Create(() =>
    {
        Parent.Delegate?.OnRotatePicture(CurrentPhotoEditorView);
    });

    public ReactiveCommand<Unit, Unit> EditPhotoClickCommand => ReactiveCommand.Create(() =>
    {
        // Stays true until the slot changes or HasPicture is rebuilt, since both reset it.
        EditPhoto = true;
    });

    public ReactiveCommand<Unit, Unit> FilterCommand => ReactiveCommand.Create(() =>
    {
        Parent.Delegate?.OnFilterClick(CurrentPhotoEditorView);
    });

    /// <summary>
    ///     Visitors bridges
    /// </summary>
    private class LayoutTransformToFindPhotoEditorViewVisitor : IPhotoEditorViewVisitor, ITransformVisitor, IPluginVisitor, IImageSourceVisitor
    {
        /// <summary>
        /// The view whose transforms are being walked right now. Visit saves and restores it, so it
        /// acts as a stack while walking nested views.
        /// </summary>
        private IPhotoEditorView? _currentPhotoEditorView;

        public List<Quaritro.Xamarin.PhotoEditor.IPhotoEditorView> PhotoEditorViews { get; } = new List<Quaritro.Xamarin.PhotoEditor.IPhotoEditorView>();

        /// <summary>
        /// Records the view, then walks only its first LayoutTransform, so views reachable only
        /// through other transforms are not collected.
        /// </summary>
        public void Visit(IPhotoEditorView photoEditorView)
        {
            var previousPhotoEditorView = _currentPhotoEditorView;
            _currentPhotoEditorView = photoEditorView;
            this.PhotoEditorViews.Add(photoEditorView);

            var transform = photoEditorView.Transforms.OfType<LayoutTransform>().FirstOrDefault();
            transform?.Accept(this);
            _currentPhotoEditorView = previousPhotoEditorView;
        }

        /// <summary>
        /// A layout visits one editor view per sub-transform, resolved against the current view. A
        /// recursive viewable transform visits its own editor view, and a compound transform visits
        /// each child transform. Any other transform is ignored.
        /// </summary>
        public void Visit(IImageTransform transform)
        {
            if (transform is LayoutTransform layoutTransform)
            {
                foreach (var subTransform in layoutTransform.SubTransforms)
                {
                    layoutTransform.GetImageOverlayTransformPhotoEditorView(_currentPhotoEditorView, subTransform).Accept(this);
                }
            }
            else if (transform is IRecursiveEditorViewViewableTransform recursiveEditorViewViewableTransform)
            {
                recursiveEditorViewViewableTransform.GetEditorView(_currentPhotoEditorView).Accept(this);
            }
            else if (transform is ICompoundTransform compoundTransform)
            {
                foreach (var subTransform in compoundTransform.SubTransforms)
                {
                    subTransform.Accept(this);
                }
            }
        }

        /// <summary>
        /// Present only to satisfy the visitor interfaces; plugins and image sources hold no editor
        /// views.
        /// </summary>
        public void Visit(IPlugin plugin)
        {
            // nothing to do
        }

        public void Visit(IImageSource imageSource)
        {
            // nothing to do
        }
    }
}
