/*
 * Combines an ordered list of image transforms into a single transform. Each sub-transform is
 * cloned when the list is set, so the compound owns its copies. The compound subscribes to each
 * copy's Changed event and raises its own change event when any of them changes. Applying the
 * compound feeds the bitmap through every sub-transform in list order. It disposes intermediate
 * bitmaps along the way, but never the caller's input and never the bitmap it returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Quaritro.Image.Transformations.Platforms;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Events;
using Quaritro.Xamarin.PhotoEditor.Transforms.Interfaces;
using Quaritro.Image.Transformations.Maui.Foundations.Transformations;

namespace Quaritro.Xamarin.PhotoEditor.Transforms
{
    public abstract class CompoundTransform<TTransform> : Transform, ICompoundTransform<TTransform> where TTransform : IImageTransform
    {
        protected List<TTransform> Transforms { get; set; }

        /// <summary>
        /// SetTransforms is virtual, so an override in a derived class runs here, before that
        /// derived constructor's body.
        /// </summary>
        protected CompoundTransform(IEnumerable<TTransform> transforms)
        {
            SetTransforms(transforms);
        }
        
        /// <summary>
        /// Goes through SetTransforms, so the source compound's sub-transforms are cloned again
        /// rather than shared.
        /// </summary>
        protected CompoundTransform(ICompoundTransform<TTransform> compoundTransform) : this(compoundTransform.SubTransforms)
        {
        }
        
        /// <summary>
        /// The factory is invoked exactly once, during construction.
        /// </summary>
        protected CompoundTransform(Func<IEnumerable<TTransform>> transformsFactory) : this(transformsFactory.Invoke())
        {
        }
        
        protected virtual void SetTransforms(IEnumerable<TTransform> transforms)
        {
            // Unsubscribes from the current copies before replacing them, so discarded
            // sub-transforms stop forwarding changes into this compound.
            if (Transforms?.Any() == true)
            {
                foreach (var transform in Transforms)
                {
                    transform.Changed -= SubTransformChanged;
                }
            }
            
            // Clones each incoming transform and casts the clone back to TTransform; a Clone that
            // returns another type throws here. A null sequence yields an empty list.
            Transforms = transforms?.Select(t => (TTransform)t.Clone()).ToList() ?? new List<TTransform>();
            
            foreach (var transform in Transforms)
            {
                transform.Changed += SubTransformChanged;
            }
        }
        
        /// <summary>
        /// Passes the sub-transform's event args to OnChanged unchanged, so listeners still receive
        /// the sub-transform's own args.
        /// </summary>
        private void SubTransformChanged(object sender, TransformChangedEventArgs eventArgs)
        {
            OnChanged(eventArgs);
        }
        
        /// <summary>
        /// Gives the non-generic interface a view of the same list, typed as IImageTransform.
        /// </summary>
        IEnumerable<IImageTransform> ICompoundTransform.SubTransforms => Transforms.Cast<IImageTransform>();

        public override string Title
        {
            get
            {
                // Sub-titles "A" and "B" give "A,B"; an empty list gives an empty string.
                var names = Transforms.Select(transform => transform.Title).ToList();
                
                return string.Join(",", names);
            }
        }

        public override string Description
        {
            get
            {
                var names = Transforms.Select(transform => transform.Description).ToList();
                
                return string.Join(",", names);
            }
        }

        /// <summary>
        /// Returns an immutable snapshot, so callers cannot alter the internal list, and later
        /// SetTransforms calls do not show up in it.
        /// </summary>
        public IEnumerable<TTransform> SubTransforms => Transforms.ToImmutableList();

        public override IBitmap PerformTransformOnImage(IBitmap bitmap, IPhotoEditor photoEditor)
        {
            var originalImage = bitmap;
            
            foreach (var transform in Transforms)
            {
                var previousImage = bitmap;
                
                bitmap = transform.PerformTransformOnImage(bitmap, photoEditor);

                // With input O, the first step has previousImage O and is never disposed. On the
                // second step, if the first result B1 differs from O and the new result B2 differs
                // from B1, then B1 is disposed. A step that returns its input unchanged keeps it
                // alive. An empty list returns the input bitmap untouched.
                if (!previousImage.IsEqualsTo(originalImage) && !bitmap.IsEqualsTo(previousImage))
                {
                    previousImage.Dispose();
                }
            }

            return bitmap;
        }
    }
}
