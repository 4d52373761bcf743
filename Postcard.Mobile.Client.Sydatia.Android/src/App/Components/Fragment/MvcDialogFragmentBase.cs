/*
 * Provides base classes for dialog fragments and plain fragments that carry a view model, and
 * optionally a localized model and a cross controller. NewInstance passes the view model as JSON
 * in the fragment arguments, and OnCreate reads it back. When no JSON is present, the view model
 * is resolved lazily from the service locator on first access. The localized model and the
 * controller are also resolved lazily and cached. The controller-level classes copy the view model
 * to the controller on every assignment and again in OnCreate. The dialog and plain fragment
 * hierarchies repeat the same pattern.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels;
using AFragment = AndroidX.Fragment.App.Fragment;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment
{
    public abstract class MvcDialogFragmentBase<TViewModel> : ReactiveUI.AndroidX.ReactiveDialogFragment<TViewModel> where TViewModel : class, new()
    {
        private TViewModel _vm;
        /// <summary>
        /// Filled lazily from the service locator when nothing has been assigned. Setting it
        /// replaces the cached instance.
        /// </summary>
        public virtual TViewModel ViewModel
        {
            get => _vm ?? (_vm = ServiceLocator.Current.GetService<TViewModel>());
            set => _vm = value;
        }


        /// <summary>
        /// The view model is stored as a JSON string under "viewmodel", so only what Json.NET
        /// serializes survives. OnCreate gets a new instance rather than the caller's object.
        /// </summary>
        public static Bundle GenerateArguments(TViewModel viewModel)
        {
            var data = new Bundle();
            data.PutString("viewmodel", JsonConvert.SerializeObject(viewModel));
            return data;
        }

        /// <summary>
        /// TFragment needs a parameterless constructor because Android recreates fragments that
        /// way. The arguments bundle is what carries the view model across recreation.
        /// </summary>
        public static AFragment NewInstance<TFragment>(TViewModel viewModel) where TFragment : MvcDialogFragmentBase<TViewModel>, new()
        {
            var fragment = new TFragment
            {
                Arguments = GenerateArguments(viewModel)
            };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var vm = Arguments?.GetString("viewmodel");
            // Without a "viewmodel" argument the view model stays unset and is later taken from
            // the service locator.
            if (vm != null)
            {
                ViewModel = JsonConvert.DeserializeObject<TViewModel>(vm);
            }
        }
    }


    public abstract class MvcDialogFragmentBase<TViewModel, TLocalizeModel> : MvcDialogFragmentBase<TViewModel>
        where TViewModel : class, new()
        where TLocalizeModel : class
    {
        private TLocalizeModel _localizeModel;
        public virtual TLocalizeModel LocalizeModel
        {
            // Resolved on first read and cached. The setter lets a caller supply a specific
            // instance.
            get => _localizeModel ?? (_localizeModel = ServiceLocator.Current.GetService<TLocalizeModel>());
            set => _localizeModel = value;
        }


    }


    public abstract class MvcDialogFragmentBase<TViewModel, TLocalizeModel, TController> : MvcDialogFragmentBase<TViewModel, TLocalizeModel>
        where TViewModel : class, new()
        where TLocalizeModel : class
        where TController : BaseCrossController<TViewModel>
    {
        private TController _controller;
        public virtual TController Controller
        {
            get => _controller ?? (_controller = ServiceLocator.Current.GetService<TController>());
            set => _controller = value;
        }


        /// <summary>
        /// Overridden so that each assignment also reaches the controller, including the assignment
        /// the base OnCreate makes from the JSON arguments.
        /// </summary>
        public override TViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                base.ViewModel = value;
                Controller.ViewModel = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Still needed when no JSON was passed. In that case the getter resolves the view
            // model from the locator here, and the setter path never handed it to the controller.
            Controller.ViewModel = ViewModel;
        }
    }

    /// <summary>
    /// Non-generic root shared by the generic fragment bases below.
    /// </summary>
    public class MvcFragmentBase : AFragment
    {

    }


    public abstract class MvcFragmentBase<TViewModel> : MvcFragmentBase
     where TViewModel : class, new()
    {
        private TViewModel _vm;
        public virtual TViewModel ViewModel
        {
            get => _vm ?? (_vm = ServiceLocator.Current.GetService<TViewModel>());
            set => _vm = value;
        }


        /// <summary>
        /// Uses the same JSON-in-arguments scheme as the dialog base, with the bundle built inline.
        /// </summary>
        public static AFragment NewInstance<TFragment>(TViewModel viewModel) where TFragment : MvcFragmentBase<TViewModel>, new()
        {
            var data = new Bundle();
            data.PutString("viewmodel", JsonConvert.SerializeObject(viewModel));
            var fragment = new TFragment
            {
                Arguments = data
            };
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var vm = Arguments?.GetString("viewmodel");
            if (vm != null)
            {
                ViewModel = JsonConvert.DeserializeObject<TViewModel>(vm);
            }
        }
    }

    public abstract class MvcFragmentBase<TViewModel, TLocalizeModel> : MvcFragmentBase<TViewModel>
       where TViewModel : class, new()
       where TLocalizeModel : class
    {
        private TLocalizeModel _localizeModel;
        public virtual TLocalizeModel LocalizeModel
        {
            get => _localizeModel ?? (_localizeModel = ServiceLocator.Current.GetService<TLocalizeModel>());
            set => _localizeModel = value;
        }


    }

    public abstract class MvcFragmentBase<TViewModel, TLocalizeModel, TController> : MvcFragmentBase<TViewModel, TLocalizeModel>
        where TViewModel : class, new()
        where TLocalizeModel : class
        where TController : BaseCrossController<TViewModel>
    {
        private TController _controller;
        public virtual TController Controller
        {
            get => _controller ?? (_controller = ServiceLocator.Current.GetService<TController>());
            set => _controller = value;
        }


        public override TViewModel ViewModel
        {
            get => base.ViewModel;
            set
            {
                base.ViewModel = value;
                Controller.ViewModel = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Performs the same sync as the dialog variant. It covers view models resolved from
            // the locator rather than passed in.
            Controller.ViewModel = ViewModel;
        }
    }
}
