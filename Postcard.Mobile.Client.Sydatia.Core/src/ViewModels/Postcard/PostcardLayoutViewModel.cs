/*
 * Layout-selection step of the postcard flow: it lazily loads the available layouts from the
 * parent's delegate, applies the default layout on entry when the photo editor has no layout
 * transform yet, and, when a layout is clicked, hands it to the delegate and moves the parent on
 * to its next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Sydatia.Core.Models;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.ViewModels.Postcard;

public class PostcardLayoutViewModel : BaseChildPostcardViewModel
{
    private List<Layout>? layouts;
    public override Step Step => Step.Layout;

    /// <summary>
    /// The flag is cleared first to mark a manual choice; subscribing to Execute() is what actually
    /// runs the parent's next-step command, because the returned observable does nothing until
    /// subscribed.
    /// </summary>
    public ReactiveCommand<Layout, Unit> LayoutClickCommand => ReactiveCommand.Create((Layout layout) =>
    {
        ShouldSelectDefaultLayoutAndNextStep = false;
        Parent.Delegate?.OnChangeLayout(layout);
        Parent.NextStepClickCommand.Execute().Subscribe();
    });

    public bool ShouldSelectDefaultLayoutAndNextStep { get; private set; }

    public PostcardLayoutViewModel(int defaultLayoutIndex = 0, bool shouldSelectDefaultLayout = false)
    {
        DefaultLayoutIndex = defaultLayoutIndex;
        ShouldSelectDefaultLayoutAndNextStep = shouldSelectDefaultLayout;
    }

    public override void EnterFromStart()
    {
        base.EnterFromStart();
        if (Parent.Delegate is PostcardCrossController controller && controller.PhotoEditorView is not null)
        {
            var layoutTransform = controller.PhotoEditorView.Transforms.OfType<LayoutTransform>().FirstOrDefault();
            if (layoutTransform is not null)
            {
                var overlayTransforms = layoutTransform.SubTransforms.ToList();
                Layouts.Where(l => l.EditorViews.Count == overlayTransforms.Count)
                    .ToList()
                    .Where(layout => overlayTransforms.All(iot => layout.EditorViews.Select(p => p.ToNormalizedRectF()).Contains(iot.NormalizedRect)));
            }
            else
            {
                // No layout transform exists yet, so the default layout is applied.
                Parent.Delegate?.OnChangeLayout(DefaultLayout);
            }
        }
    }

    public int DefaultLayoutIndex { get; }

    public Layout DefaultLayout => Layouts[DefaultLayoutIndex];

    [JsonIgnore]
    public List<Layout> Layouts
    {
        get
        {
            // Cached after the first non-null fetch; with no parent, null is returned and the
            // fetch is retried on the next read.
            if (this.layouts is null)
            {
                this.layouts = Parent?.Delegate.GetLayouts();
            }

            return this.layouts;
        }
    }

    public override string Title => Parent.LocalizedModel.Layout;
}
