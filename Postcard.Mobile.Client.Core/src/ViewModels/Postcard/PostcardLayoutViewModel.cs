/*
 * The layout step of the postcard editor. It lazily loads the layout list from the parent's
 * delegate and applies a default layout on entry when the photo editor has none. On a tap it
 * applies the chosen layout and moves the parent to the next step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Postcard.Mobile.Client.Core.CrossControllers.Postcard;
using Postcard.Mobile.Client.Core.Models;
using Newtonsoft.Json;
using ReactiveUI;
using Unit = System.Reactive.Unit;

namespace Postcard.Mobile.Client.Core.ViewModels.Postcard
{
    public class PostcardLayoutViewModel : BaseChildPostcardViewModel
    {
        List<Models.Layout> layouts;

        public override Step Step => Step.Layout;

        public bool ShouldSelectDefaultLayoutAndNextStep { get; private set; }

        public PostcardLayoutViewModel(bool shouldSelectDefaultLayoutAndNextStep = false)
        {
            ShouldSelectDefaultLayoutAndNextStep = shouldSelectDefaultLayoutAndNextStep;
        }

        public ReactiveCommand<Models.Layout, Unit> LayoutClickCommand => ReactiveCommand.Create((Models.Layout layout) =>
        {
            // Clearing the flag makes later DefaultLayoutIndex reads return 4 instead of 0.
            ShouldSelectDefaultLayoutAndNextStep = false;
            Parent.Delegate?.OnChangeLayout(layout);
            // Execute returns a cold observable, so the Subscribe call is what actually runs the
            // next-step command.
            Parent.NextStepClickCommand.Execute().Subscribe();
        });

        public override void EnterFromStart()
        {
            base.EnterFromStart();

            var photoEditorView = (Parent.Delegate as PostcardCrossController)?.PhotoEditorView;
            // Nothing happens when the delegate is not a PostcardCrossController or it has no
            // editor view.
            if (photoEditorView is null) return;

            // Only an editor without any LayoutTransform gets the default layout, so a layout
            // chosen earlier survives re-entering the step.
            var currentLayout = photoEditorView.Transforms.OfType<LayoutTransform>().FirstOrDefault();
            if (currentLayout is null)
            {
                Parent.Delegate?.OnChangeLayout(DefaultLayout);
            }
        }

        public int DefaultLayoutIndex => ShouldSelectDefaultLayoutAndNextStep ? 0 : 4;

        public Models.Layout DefaultLayout => Layouts[DefaultLayoutIndex];

        [JsonIgnore]
        public List<Models.Layout> Layouts
        {
            get
            {
                // Fetched once and cached; while Parent is null the result stays null, and the
                // fetch is tried again on the next read.
                if (layouts is null) layouts = Parent?.Delegate.GetLayouts();
                return layouts;
            }
        }

        public override string Title => Parent.LocalizedModel.Layout;
    }
}
