using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Image;
using Newtonsoft.Json;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

/// <summary>
/// Base postcard view model for children postcard view model.
/// </summary>
public abstract class BaseChildPostcardViewModel : BaseRxViewModel
{
    private readonly WeakReference<PostcardViewModel> _parent;
    private WeakReference<IPhotoEditorView>? _weakPhotoEditorView;

    public abstract Step Step { get; }

    public abstract string Title { get; }

    protected BaseChildPostcardViewModel()
    {
        _parent = new WeakReference<PostcardViewModel>(null!);
        InnerStepCount = 1;

        this.WhenAnyValue(vm => vm.CurrentIndex)
            .Select(currentIndex => currentIndex is not null)
            .ToPropertyEx(this, t => t.IsActive);
    }

    /// <summary>
    /// The parent view model.
    /// </summary>
    [JsonIgnore]
    public PostcardViewModel? Parent
    {
        get
        {
            if (_parent is null)
            {
                return null;
            }

            PostcardViewModel? result;
            var exist = _parent.TryGetTarget(out result);

            return !exist ? null : result;
        }
        set
        {
            _parent.SetTarget(value);
            RegisterPhotoEditorView();
        }
    }

    /// <summary>
    /// The photo editor view being use to display/edit the current postcard.
    /// </summary>
    [JsonIgnore]
    public IPhotoEditorView? PhotoEditorView
    {
        get
        {
            IPhotoEditorView? value = null;
            _weakPhotoEditorView?.TryGetTarget(out value);
            return value;
        }
        set
        {
            ClearPhotoEditor();
            _weakPhotoEditorView = new WeakReference<IPhotoEditorView>(value!);
            RegisterPhotoEditorView();
        }
    }

    private void ClearPhotoEditor()
    {
        if (PhotoEditorView == null)
        {
            return;
        }

        PhotoEditorView.TransformPushed -= PhotoEditorViewOnTransformPushed;
        PhotoEditorView.TransformPopped -= PhotoEditorViewOnTransformPopped;
    }

    /// <summary>
    /// Add subscriptions to some events of the <see cref="PhotoEditorView"/>.
    /// Don't forget to add a referenced to the [PhotoEditorView] in the parent page.
    /// </summary>
    protected virtual void RegisterPhotoEditorView()
    {
        if (PhotoEditorView == null)
        {
            return;
        }
        
        PhotoEditorView.TransformPushed += PhotoEditorViewOnTransformPushed;
        PhotoEditorView.TransformPopped += PhotoEditorViewOnTransformPopped;
    }

    protected virtual void PhotoEditorViewOnTransformPopped(object? sender, TransformPoppedEventArgs e)
    {
    }

    protected virtual void PhotoEditorViewOnTransformPushed(object? sender, TransformPushedEventArgs e)
    {
    }

    /// <summary>
    /// The index of the current view being display.
    /// </summary>
    [Reactive]
    public virtual int? CurrentIndex { get; set; }

    /// <summary>
    /// If the view is active
    /// <c><see cref="CurrentIndex"/> is not null</c>.
    /// </summary>
    [ObservableAsProperty]
    public bool IsActive { get; }

    public virtual void EnterFromStart()
    {
    }

    public virtual void EnterFromEnd()
    {
    }

    public virtual int Next()
    {
        return 0;
    }

    public virtual int Previous()
    {
        return 0;
    }

    /// <summary>
    /// If the step has some substep .
    /// </summary>
    [JsonIgnore]
    [Reactive]
    public virtual int InnerStepCount { get; protected set; }

    public virtual void ResetIndex()
    {
    }
}
