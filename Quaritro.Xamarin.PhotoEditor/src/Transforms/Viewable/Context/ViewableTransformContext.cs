/*
 * Carry the inputs of each phase of a viewable transform's life on a photo editor view: apply,
 * disapply, start editing and stop editing. Every context holds the view and the transform. Later
 * phases also carry the SavedData returned by the apply phase, and stop editing additionally
 * carries the EditingSavedData returned by start editing. Generic variants let typed drawers read
 * these without casts, while the non-generic variants close them over IPhotoEditorView,
 * IViewableTransform and object for the untyped transform API.
 */
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;

namespace Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Context
{
    public class ViewableTransformContext<TPhotoEditorView, TTransform> :
        IViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
    {
        public TTransform Transform { get; set; }
        public TPhotoEditorView PhotoEditorView { get; set; }
    }
    
    /// <summary>
    /// Apply is the first phase, so this variant carries no saved data; the three-parameter variant
    /// below adds a SavedData slot.
    /// </summary>
    public class ApplyViewableTransformContext<TPhotoEditorView, TTransform> :
        ViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
    {

    }

    public class ApplyViewableTransformContext<TPhotoEditorView, TTransform, TSavedData> :
        ViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
        where TSavedData : class
    {
        public TSavedData SavedData { get; set; }
    }
    
    public class ApplyViewableTransformContext :
        ApplyViewableTransformContext<IPhotoEditorView, IViewableTransform>
    {

    }

    public class DisapplyViewableTransformContext<TPhotoEditorView, TTransform, TSavedData> :
        ViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
        where TSavedData : class
    {
        public TSavedData SavedData { get; set; }
        
        /// <summary>
        /// Returns null both when SavedData is null and when it is not a T, so callers cannot tell
        /// the two cases apart.
        /// </summary>
        public T? SavedDataAs<T>() where T : class
        {
            return SavedData as T;
        }
    }
    
    public class DisapplyViewableTransformContext :
        DisapplyViewableTransformContext<IPhotoEditorView, IViewableTransform, object>
    {

    }
    
    public class StartEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData> :
        ViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
        where TSavedData : class
    {
        public TSavedData SavedData { get; set; }
        
        public T? SavedDataAs<T>() where T : class
        {
            return SavedData as T;
        }
    }

    public class StartEditingViewableTransformContext :
        StartEditingViewableTransformContext<IPhotoEditorView, IViewableTransform, object>
    {

    }
    
    /// <summary>
    /// SavedData holds what apply returned and EditingSavedData what start editing returned;
    /// SavedDataAs casts only the former, so EditingSavedData must be cast by the caller.
    /// </summary>
    public class StopEditingViewableTransformContext<TPhotoEditorView, TTransform, TSavedData, TEditingSavedData> :
        ViewableTransformContext<TPhotoEditorView, TTransform>
        where TPhotoEditorView : class, IPhotoEditorView where TTransform : class, IViewableTransform
        where TSavedData : class where TEditingSavedData : class
    {
        public TSavedData SavedData { get; set; }
        public TEditingSavedData EditingSavedData { get; set; }
        
        public T? SavedDataAs<T>() where T : class
        {
            return SavedData as T;
        }
    }

    public class StopEditingViewableTransformContext :
        StopEditingViewableTransformContext<IPhotoEditorView, IViewableTransform, object, object>
    {

    }
}
