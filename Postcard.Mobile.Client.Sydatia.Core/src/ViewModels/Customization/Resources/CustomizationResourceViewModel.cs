/*
 * Generic base for resource pickers such as stickers, where items are grouped into subjects. It
 * offers section and row counts and item lookup over ResourceSubjects, along with loading and
 * section state. Its commands forward document fetching, deletion, save and close to a weakly held
 * delegate.
 */
using System;
using System.Collections.Generic;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization.Resources;
using Postcard.Mobile.Client.Sydatia.Core.Models.Resources;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using System.Reactive;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using System.Threading;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization.Resources
{
    public abstract class CustomizationResourceViewModel<TResourceSubject, TResourceItem> : BaseRxViewModel
        where TResourceSubject : ResourceSubject<TResourceItem>
        where TResourceItem : ResourceItem
    {
        /// <summary>
        /// A weak reference, so the picker does not keep its delegate alive.
        /// </summary>
        private WeakReference<ICustomizationResourceViewModelDelegate> _weakDelegate;

        public CustomizationResourceViewModel() : base()
        {
            // Starts with an empty list so that counts work before any data arrives.
            ResourceSubjects = new List<TResourceSubject>();
        }

        public ICustomizationResourceViewModelDelegate Delegate
        {
            private get
            {
                ICustomizationResourceViewModelDelegate returnValue = null;
                _weakDelegate?.TryGetTarget(out returnValue);
                return returnValue;
            }
            set
            {
                _weakDelegate = new WeakReference<ICustomizationResourceViewModelDelegate>(value);
            }
        }

        [Reactive] public int CurrentSection { get; set; }

        public int CardId { get; set; }

        [Reactive] public IList<TResourceSubject> ResourceSubjects { get; set; }

        [Reactive] public bool IsLoading { get; set; }

        /// <summary>
        /// Returns 0 while ResourceSubjects is null.
        /// </summary>
        public int NumberOfResourceSubjects
        {
            get { return (ResourceSubjects?.Count ?? 0); }
        }

        /// <summary>
        /// Returns 0 when the list, the subject at that index, or its Items is null. The index
        /// itself must lie within the list.
        /// </summary>
        public int NumberOfResourceItemsInSubject(int subjectIndex)
        {
            return ResourceSubjects?[subjectIndex]?.Items?.Count ?? 0;
        }

        /// <summary>
        /// No null handling here. Section and row must both be valid indexes into populated lists.
        /// </summary>
        public TResourceItem GetItem(int section, int row)
        {
            return ResourceSubjects[section].Items[row];
        }

        /// <summary>
        /// Hands the execution's cancellation token to the delegate's async fetch. The delegate is
        /// dereferenced when the command runs.
        /// </summary>
        public ReactiveCommand<CancellationToken, Unit> GetResourceDocumentCommand
            => ReactiveCommand.CreateFromTask<CancellationToken>((CancellationToken c) => { return Delegate.OnGetResourceDocumentAsync(c); }, null);
        public ReactiveCommand<DrawImageTransform, Unit> DeleteDrawImageTransform
             => ReactiveCommand.Create((DrawImageTransform t) => Delegate?.OnDeleteClick(t), null);
        /// <summary>
        /// The method group is bound when the property is read. The delegate must therefore be set
        /// and still alive at that moment, not only when the command executes.
        /// </summary>
        public ReactiveCommand<Unit, Unit> SaveCommand
             => ReactiveCommand.Create(Delegate.OnSaveClick, null);
        public ReactiveCommand<Unit, Unit> CloseCommand
             => ReactiveCommand.Create(Delegate.OnCloseClick, null);
    }
}
