/*
 * Feeds the settings items to a RecyclerView. SettingsAdapter hands the change-set observable to
 * its reactive base class and also mirrors it in a SourceList to look items up by position. Each
 * item's Type becomes the view type, which picks the version cell for AppVersion and the
 * icon-and-label cell for all other types. On activation, both view holders route row taps to the
 * item's Click command and set the label from its Title; the standard holder also resolves an icon
 * drawable by name.
 */
using AndroidX.RecyclerView.Widget;
using DynamicData;
using ReactiveUI.AndroidX;
using System.Reactive.Disposables;
using System.Reactive.Disposables.Fluent;
using Android.Widget;
using Android.Util;
using ReactiveUI;
using System.Reactive;
using Android.App;
using Android.Graphics;
using Android.Views;
using Anything = System.Object;
using System;
using System.Linq;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Settings.Item;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Settings
{
    public class SettingVersionViewHolder : ReactiveRecyclerViewViewHolder<SettingsItemViewModel>
    {
        public SettingVersionViewHolder(View view) : base(view)
        {
            Label = view.FindViewById<TextView>(Resource.Id.label);
            this.WhenActivated(
                (CompositeDisposable disposeBag) =>
                {
                    // InvokeCommand runs Click on each tap of the row, and only when the command
                    // can currently execute.
                    Selected.InvokeCommand(ViewModel!, vm => vm.Click)
                        .DisposeWith(disposeBag);
                    
                    // Title is copied once per activation rather than bound.
                    Label.Text = ViewModel!.Title;
                }
            );
        }

        private TextView Label { get; set; }
    }
    
    public class SettingViewHolder : ReactiveRecyclerViewViewHolder<SettingsItemViewModel>
    {
        public SettingViewHolder(View view) : base(view)
        {
            IconView = view.FindViewById<ImageView>(Resource.Id.iconView);
            Label = view.FindViewById<TextView>(Resource.Id.label);
            this.WhenActivated(
                (CompositeDisposable disposeBag) =>
                {
                    Selected.InvokeCommand(ViewModel!, vm => vm.Click)
                        .DisposeWith(disposeBag);
                    
                    Label.Text = ViewModel!.Title;
                    ConfigureIconViewForItem(ViewModel);
                }
            );
        }

        private ImageView IconView { get; set; }
        private TextView Label { get; set; }

        /// <summary>
        /// Builds the drawable name from the item type and looks it up at runtime; for example, Faq
        /// gives setting_menu_icon_faq. Any type without a case, AppVersion included, throws
        /// ArgumentOutOfRangeException. OnCreateViewHolder sends AppVersion rows to
        /// SettingVersionViewHolder, which never calls this method.
        /// </summary>
        private void ConfigureIconViewForItem(SettingsItemViewModel item)
        {
            string iconName = "setting_menu_icon_";
            switch (item.Type)
            {
                case SettingsItemViewModel.SettingsItemType.MyAccount:
                    iconName += "profile";
                    break;
                case SettingsItemViewModel.SettingsItemType.Contact:
                    iconName += "contacts";
                    break;
                case SettingsItemViewModel.SettingsItemType.Video:
                    iconName += "video";
                    break;
                case SettingsItemViewModel.SettingsItemType.LogIn:
                    iconName += "login";
                    break;
                case SettingsItemViewModel.SettingsItemType.Cgu:
                    iconName += "cgu";
                    break;
                case SettingsItemViewModel.SettingsItemType.Faq:
                    iconName += "faq";
                    break;
                case SettingsItemViewModel.SettingsItemType.HelpDesk:
                    iconName += "help_desk";
                    break;
                case SettingsItemViewModel.SettingsItemType.Disconnect:
                    iconName += "disconnect";
                    break;
                case SettingsItemViewModel.SettingsItemType.Tutorial:
                    iconName += "tuto";
                    break;
                case SettingsItemViewModel.SettingsItemType.DeleteMyAccount:
                    iconName += "delete_account";
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (string.IsNullOrEmpty(iconName))
            {
                return;
            }

            var context = Application.Context;
            // GetIdentifier resolves the name to a resource id in the app package and returns 0
            // when no such drawable exists. In that case the image is left unset and a transparent
            // color filter is applied instead.
            var imageResId = context.Resources!.GetIdentifier(iconName, "drawable", context.PackageName);
            if (imageResId != 0)
            {
                IconView.SetImageResource(imageResId);
                return;
            }
            IconView.SetColorFilter(Color.Transparent);
        }
    }
    
    public class SettingsAdapter: ReactiveRecyclerViewAdapter<SettingsItemViewModel>
    {
        private readonly ISourceList<SettingsItemViewModel> _list;
        
        public SettingsAdapter(IObservable<IChangeSet<SettingsItemViewModel>> backingList) : base(backingList)
        {
            // Subscribes to the same change set, so _list holds the items in adapter order for
            // GetViewModelByPosition.
            _list = new SourceList<SettingsItemViewModel>(backingList);
        }
        
        /// <summary>
        /// The enum value of the item's type doubles as the RecyclerView view type, so rows of
        /// different types get separate holder pools.
        /// </summary>
        public override int GetItemViewType(int position) => (int)GetViewModelByPosition(position).Type;
        
        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            // A missing context throws ArgumentNullException here, before any inflation.
            ArgumentNullException.ThrowIfNull(parent.Context, nameof(parent.Context));
            var inflater = LayoutInflater.From(parent.Context);
            ArgumentNullException.ThrowIfNull(inflater, nameof(inflater));

            RecyclerView.ViewHolder holder;
            if (viewType == (int)SettingsItemViewModel.SettingsItemType.AppVersion)
            {
                // attachToRoot is false because RecyclerView attaches the row itself; parent is
                // passed only for its layout parameters.
                holder = new SettingVersionViewHolder(inflater.Inflate(Resource.Layout.cell_setting_version, parent, false));
            }
            else
            {
                holder = new SettingViewHolder(inflater.Inflate(Resource.Layout.cell_setting, parent, false));   
            }

            return holder;
        }
        
        /// <summary>
        /// Looks up by index in the mirrored list; past the end it returns null instead of
        /// throwing.
        /// </summary>
        private SettingsItemViewModel GetViewModelByPosition(int position) => position < _list.Count ? _list.Items.ElementAt(position) : null;
    }
}
