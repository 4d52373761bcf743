/*
 * Keeps the viewable transforms applied to a photo editor view on a stack, applying each to the
 * view when it is pushed and undoing it when it is popped. Every push, pop and change is reported
 * through the ActionEvents delegates that the owner supplies. At most one top-level transform is
 * edited at a time; starting and stopping its editing goes through its entry, and the data
 * returned on start is held until editing stops. Reassigning or removing transforms rebuilds the
 * whole stack by popping everything and pushing again.
 */
using Quaritro.Xamarin.PhotoEditor.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Entry;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor;

public class PhotoEditorViewTransformsManager(IPhotoEditorView photoEditorView, PhotoEditorViewTransformsManager.ActionEvents events)
    : IPhotoEditorViewTransformsManager
{
    public IPhotoEditorView PhotoEditorView { get; } = photoEditorView;
    private ActionEvents Events { get; } = events;
    public object? EditingTransformSavedData { get; set; }
    /// <summary>
    /// Contains the transforms that should be applied
    /// </summary>
    protected Stack<ViewableTransformEntry> _transformEntries { get; } = new();
    /// <summary>
    /// Enumerates newest first, because a stack yields its top first.
    /// </summary>
    public IEnumerable<ViewableTransformEntry> TransformEntries => _transformEntries;
    public IEnumerable<IViewableTransform> Transforms
    {
        // Reverse gives push order: after pushing A, B and C, the entries yield C, B, A and
        // Transforms yields A, B, C.
        get => _transformEntries.Select(e => e.Transform).Reverse();
        set
        {
            while (_transformEntries.Any())
            {
                PopTransform();
            }

            foreach (var transform in value)
            {
                PushTransform(transform);
            }
        }
    }

    /// <summary>
    /// Changed is hooked and the transform applied before it enters the stack. Editing starts only
    /// after the push, because the EditingTransform setter looks the transform up in the stack and
    /// throws if it is absent. A null transform is ignored.
    /// </summary>
    public void PushTransform(IViewableTransform transform, bool editing = false)
    {
        if (transform == null)
        {
            return;
        }

        var transformEntry = new ViewableTransformEntry(transform);

        transform.Changed += Transform_Changed;

        transformEntry.Apply(PhotoEditorView);
        _transformEntries.Push(transformEntry);

        OnTransformPushed(transform);

#pragma warning disable RS0030 // Do not use banned APIs
        if (editing)
        {
            EditingTransform = transform;
        }
#pragma warning restore RS0030 // Do not use banned APIs
    }

    public void ClearTransform()
    {
        while (_transformEntries.Count > 0)
        {
            PopTransform();
        }
    }

    public IViewableTransform? PopTransform()
    {
        if (_transformEntries.Count == 0)
        {
            return null;
        }

        // Editing is stopped before Disapply, so the edit ends while the transform is still
        // applied; Changed is unhooked so a popped transform raises no further events.
        var transformEntry = _transformEntries.Pop();
        if (EditingTransform == transformEntry.Transform)
        {
            EditingTransform = null;
        }

        transformEntry.Disapply(PhotoEditorView);

        var transform = transformEntry.Transform;

        transform.Changed -= Transform_Changed;

        OnTransformPopped(transform);

        return transform;
    }

    /// <summary>
    /// Remove the <see cref="IViewableTransform"/> and apply the new set of <see cref="IViewableTransform"/> on the <see cref="IPhotoEditorView"/>
    /// </summary>
    /// <param name="transform"></param>
    public void RemoveTransform(IViewableTransform transform)
    {
        // ToList is needed because the setter pops everything first, and a lazy query over the
        // stack would then be empty. Every copy of the transform goes: with A, B, C, removing B
        // pops C, B, A and pushes A, C again, raising an event for each and ending any editing.
        Transforms = Transforms.Where(t => t != transform).ToList();
    }

    public bool HasTransform(IViewableTransform transform)
    {
        return TransformEntries.Any(e => e.Transform == transform);
    }

    public ViewableTransformEntry? GetTransformEntry(IViewableTransform transform)
    {
        // Depth-first: each top-level entry is checked, newest first, then the sub-entries of any
        // compound saved data, before moving on to the next entry.
        ViewableTransformEntry? getTransformEntryRecursive(IEnumerable<ViewableTransformEntry> entries)
        {
            foreach (var entry in entries)
            {
                if (entry.Transform == transform)
                {
                    return entry;
                }

                if (entry.SavedData is ICompoundSavedData cs)
                {
                    var innerTransformEntry = getTransformEntryRecursive(cs.SubTransformEntries);
                    if (innerTransformEntry != null)
                    {
                        return innerTransformEntry;
                    }
                }
            }

            return null;
        }

        return getTransformEntryRecursive(TransformEntries);
    }

    public object? GetSavedData(IViewableTransform transform)
    {
        var transformEntry = GetTransformEntry(transform);
        // An unknown transform gives a null entry here, and reading SavedData then throws
        // NullReferenceException.
        return transformEntry.SavedData;
    }

    private void Transform_Changed(object? sender, TransformChangedEventArgs transformChangedEventArgs)
    {
        OnTransformChanged(transformChangedEventArgs);
    }


    private ViewableTransformEntry? _editingTransformEntry;
    public IViewableTransform? EditingTransform
    {
        get => _editingTransformEntry?.Transform;
        set
        {
            if (_editingTransformEntry != null && _editingTransformEntry.Transform == value)
            {
                return;
            }

            // Only top-level entries can be edited, since this lookup does not search compound
            // sub-entries.
            var valueEntry = _transformEntries.FirstOrDefault(e => e.Transform == value);
            if (valueEntry == null && value != null)
            {
                // Throw only if value not null because it is the alias to null
                throw new ArgumentException($"Transform not exists in transformation list", nameof(value));
            }

            // If currently editing something, notifying to stop
            _editingTransformEntry?.StopEditing(PhotoEditorView, EditingTransformSavedData);
            // Forgetting old editing saved data
            EditingTransformSavedData = null;

            _editingTransformEntry = valueEntry;

            // If currently editing something, notifying to start
            if (_editingTransformEntry != null)
            {
                // Keep the saved data returned by the guy who manage the editing work from the plugin
                EditingTransformSavedData = _editingTransformEntry.StartEditing(PhotoEditorView);
            }
        }
    }

    #region ActionEvents
    /// <summary>
    /// The delegates are invoked without a null check, so all three ActionEvents properties must be
    /// set.
    /// </summary>
    protected virtual void OnTransformPushed(IViewableTransform transform)
    {
        Events.OnTransformPushed.Invoke(new TransformPushedEventArgs(PhotoEditorView) { Transform = transform });
    }

    protected virtual void OnTransformPopped(IViewableTransform transform)
    {
        Events.OnTransformPopped.Invoke(new TransformPoppedEventArgs(PhotoEditorView)
        {
            Transform = transform,
        });
    }

    protected virtual void OnTransformChanged(TransformChangedEventArgs e)
    {
        Events.OnTransformChanged.Invoke(e);
    }
    #endregion


    #region ActionEvents implementation

    public class ActionEvents
    {
        public Action<TransformPushedEventArgs> OnTransformPushed { get; set; }

        public Action<TransformPoppedEventArgs> OnTransformPopped { get; set; }

        public Action<TransformChangedEventArgs> OnTransformChanged { get; set; }
    }

    #endregion
}
