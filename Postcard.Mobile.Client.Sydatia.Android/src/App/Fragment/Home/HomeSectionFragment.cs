/*
 * Base for the home screen sections: it inflates a shared layout with a title and a stack, binds
 * the title from the view model, and leaves the section content to subclasses. OnViewCreated runs
 * InternalBinding, AdditionalInit and SetupBindings in that order, and only when ViewModel is set,
 * so subclasses can rely on a non-null view model there.
 */
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using Android.OS;
using Android.Views;
using Android.Widget;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Home;
using ReactiveUI;
using ReactiveUI.AndroidX;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Fragment.Home;

public abstract class HomeSectionFragment<TViewModel> : ReactiveFragment<TViewModel> 
    where TViewModel : HomeSectionViewModel
{
    private View? _rootView;
    private TextView? _titleTextView;
    private LinearLayout? _stackLayout;

    /// <summary>
    /// These accessors are valid only after OnCreateView has run; before that they return null
    /// despite their non-null type.
    /// </summary>
    protected View RootView => _rootView!;
    protected LinearLayout StackLayout => _stackLayout!;

    protected abstract void SetupBindings();

    public override View? OnCreateView(
        LayoutInflater inflater,
        ViewGroup? container,
        Bundle? savedInstanceState)
    {
        var view = inflater.Inflate(Resource.Layout.cell_home, container, false);

        _stackLayout = view!.FindViewById<LinearLayout>(Resource.Id.cellHome_linearLayoutStack);
        _titleTextView = view!.FindViewById<TextView>(Resource.Id.cellHome_textViewTitle);

        _rootView = view;

        return view;
    }

    public override void OnViewCreated(View view, Bundle? savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        if (ViewModel is not null)
        {
            InternalBinding();
            AdditionalInit();
            SetupBindings();
        }
    }

    /// <summary>
    /// Optional hook for subclasses, run after the title binding is registered and before
    /// SetupBindings.
    /// </summary>
    protected virtual void AdditionalInit()
    {
    }
    
    private void InternalBinding()
    {
        this.WhenActivated(disposeBag =>
        {
            this.WhenAnyValue(v => v.ViewModel!.Title)
                .BindTo(this, v => v._titleTextView!.Text)
                .DisposeWith(disposeBag);
        });
    }
}
