/*
 * Shows the user's contacts as a list where they can add contacts by hand or from the phone's
 * address book, edit or delete them, and, in selectable mode, return the checked contacts as
 * recipients. OnCreate reads the mode flag, builds the views, registers bindings that run on each
 * activation, and hooks the phonebook picker. A contact picked from the phonebook is turned into a
 * prefilled form and opened through the address picker. View model commands drive what happens
 * next: AddManual, AddFromPhoneBook and OnEdit open pickers, and each FetchAll result re-selects
 * the contact just created. Recipients travel in and out as JSON under one intent extra key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables.Fluent;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AutoMapper;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Quaritro.Xamarin.CrossPlatform;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Newtonsoft.Json;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts.ListComponent;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Fragment.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Dialog;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.Permission;
using Postcard.Mobile.Client.Sydatia.Android.Helpers.ViewModelHelper;
using Postcard.Mobile.Client.Sydatia.Android.Listeners;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Alert;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Contact;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Recipients;
using ReactiveMarbles.ObservableEvents;
using ReactiveUI;
using AndroidX.RecyclerView.Widget;
using DynamicData;
using DynamicData.Binding;
using DynamicData.Kernel;
using LinearLayoutManager = AndroidX.RecyclerView.Widget.LinearLayoutManager;
using Os = Android.OS;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Contacts
{
    /// <summary>
    /// Locked to portrait. It implements both dialog delegate interfaces so that the bottom sheet
    /// menus and alert dialogs call back into this activity.
    /// </summary>
    [global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactListActivity : ToolbarActivity<ContactListViewModel>, IMenuBottomSheetDialogFragmentDelegate, IAlertPostcardDialogFragmentDelegate
    {
        /// <summary>
        /// Read in OnCreate and defaults to true when absent, so a caller must pass false to get
        /// the plain list with no Save action and no selection.
        /// </summary>
        public const string KeyIsSelectable = "isSelectable";
        /// <summary>
        /// Passed to PermissionsChecker and matched again in OnRequestPermissionsResult to
        /// recognise the contacts permission reply.
        /// </summary>
        private const int PERMISSION_PHONEBOOK_REQUEST_CODE = 300;
        private const string KeyCardID = "CardId";

        /// <summary>
        /// One key serves both directions: the prefilled recipients in the launch intent and the
        /// selected recipients in the result intent, each stored as a JSON list of
        /// RecipientItemViewModel.
        /// </summary>
        private const string KeyRecipients = "recipients";

        private ContactAddressPicker _contactAddressPicker;
        private ContactPhonebookPicker _contactPhonebookPicker;

        /// <summary>
        /// Each picker is created on first access and then reused. Reuse keeps the Picked handler
        /// attached in SetupPickers on the same instance that later handles OnActivityResult.
        /// </summary>
        private ContactPhonebookPicker ContactPhonebookPicker => _contactPhonebookPicker ?? (_contactPhonebookPicker = new ContactPhonebookPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this));
        private ContactAddressPicker ContactAddressPicker => _contactAddressPicker ?? (_contactAddressPicker = new ContactAddressPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this));
        /// <summary>
        /// Resolved from the service locator on every access rather than cached.
        /// </summary>
        private IMapper _mapper => ServiceLocator.Current.GetService<IMapper>();

        /// <summary>
        /// Set when the address picker returns OK with a contact, then passed to Select after each
        /// FetchAll emission. It stays null until a contact has been created here.
        /// </summary>
        private string LastContactId { get; set; }
        /// <summary>
        /// Written by ShowLongClickMenu just before the menu opens, and read when the Delete item
        /// is chosen.
        /// </summary>
        private string IdToDelete { get; set; }
        private RecyclerView RecyclerView { get; set; }
        private Button AddRecipients { get; set; }
        private ConstraintLayout HasNoContactContainer { get; set; }
        private TextView HasNoContactTitle { get; set; }
        private TextView HasNoContactDescription { get; set; }
        private SwipeRefreshLayout SwipeRefreshLayout { get; set; }
        private MenuBottomSheetDialogFragment Menu { get; set; }
        private SwipeRefreshListener SwipeRefreshListener { get; set; }
        /// <summary>
        /// Decides which adapter is used and whether the Save action appears. It must be set before
        /// the first adapter or options menu is built.
        /// </summary>
        private bool IsSelectable = true;

        /// <summary>
        /// Builds a new list on every access. The ids are ContactMenuItem values, which
        /// OnMenuBottomSheetDialogItemClick casts back.
        /// </summary>
        private List<MenuItemViewModel> ContactAddMenu => new List<MenuItemViewModel>
        {
            new MenuItemViewModel {Id = (int) ContactMenuItem.Manual, Label = L.contact_add_manual},
            new MenuItemViewModel {Id = (int) ContactMenuItem.Phonebook, Label = L.contact_add_addressbook},
        };

        private List<MenuItemViewModel> LongClickMenu => new List<MenuItemViewModel>
        {
            new MenuItemViewModel {Id = (int) ContactMenuItem.Delete, Label = L.mp_general_delete},
        };

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning false suppresses the options menu, so the Save action exists only in
            // selectable mode.
            if (!IsSelectable)
            {
                return false;
            }

            MenuInflater.Inflate(Resource.Menu.menu_contact_list_activity, menu);

            menu.FindItem(Resource.Id.action_done).SetTitle(L.recipient_save);

            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.action_done)
            {
                // Returns the current selection to the caller and closes this screen.
                SetRecipientsResult();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Both the add menu and the long-press menu use this one callback, because they share the
        /// same fragment type and tag. Any id outside the three known items throws.
        /// </summary>
        public void OnMenuBottomSheetDialogItemClick(int id)
        {
            var contactMenuItem = (ContactMenuItem)id;
            switch (contactMenuItem)
            {
                case ContactMenuItem.Manual:
                    // The command runs only once it is subscribed. The visible reaction comes
                    // later through the WhenAnyObservable bindings in SetUpBindings.
                    ViewModel.AddManual.Execute().Subscribe();
                    break;
                case ContactMenuItem.Phonebook:
                    ViewModel.AddFromPhoneBook.Execute().Subscribe();
                    break;
                case ContactMenuItem.Delete:
                    ViewModel.Delete.Execute(IdToDelete).Subscribe();
                    break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnCreate(Os.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // This order matters. The mode must be known before the views and bindings are set up,
            // and ConfigureView must assign the views that SetUpBindings subscribes to.
            IsSelectable = Intent.GetBooleanExtra(KeyIsSelectable, true);
            ConfigureView();
            SetUpBindings();
            SetupPickers();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Builds a fresh adapter on every resume over the current Contacts change set, picking
            // the selectable or plain adapter type from IsSelectable.
            if (ViewModel != null)
            {
                SetupAdapter();
            }
        }

        protected override void OnActivityResult(int requestCode, [global::Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            // The phonebook picker is asked first, and if it claims the result nothing else runs.
            if (ContactPhonebookPicker.OnActivityResult(requestCode, resultCode, data))
            {
                return;
            }
            else if (ContactAddressPicker.OnActivityResult(requestCode, resultCode, data) && resultCode == Result.Ok)
            {
                var contact = CreateContactAddress.GetData(data);
                if (contact != null)
                {
                    LastContactId = contact.Id;
                }

                return;
            }
        }

        private void ConfigureView()
        {
            SetContentView(Resource.Layout.activity_contact_list);

            RecyclerView = FindViewById<RecyclerView>(Resource.Id.recyclerView);
            AddRecipients = FindViewById<Button>(Resource.Id.addContact);
            HasNoContactContainer = FindViewById<ConstraintLayout>(Resource.Id.hasNoContactContainer);
            HasNoContactTitle = FindViewById<TextView>(Resource.Id.hasNoContactTitle);
            HasNoContactDescription = FindViewById<TextView>(Resource.Id.hasNoContactDescription);

            // A pull-to-refresh gesture is routed through SwipeRefreshListener, whose AskRefresh
            // observable is bound to the Sync command during activation.
            SwipeRefreshLayout = FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            SwipeRefreshListener = new SwipeRefreshListener(this, SwipeRefreshLayout);
            SwipeRefreshLayout.SetOnRefreshListener(SwipeRefreshListener);

            var layoutManager = new LinearLayoutManager(this) { Orientation = LinearLayoutManager.Vertical };
            // Tells the RecyclerView that item changes never alter its own size, so it can skip
            // relayout of itself.
            RecyclerView.HasFixedSize = true;
            RecyclerView.SetLayoutManager(layoutManager);

            SupportActionBar.Title = L.contact_title;
            AddRecipients.Text = L.contact_add;
            HasNoContactTitle.Text = L.contact_no_contact_title;
            HasNoContactDescription.Text = L.contact_no_contact_description;
        }

        private void ShowAddContactMenu()
        {
            // Replaces any previous Menu reference. Both menus use the same fragment tag.
            Menu = MenuBottomSheetDialogFragment.Instantiate(this, nameof(MenuBottomSheetDialogFragment), ContactAddMenu);
            Menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
        }

        private void ShowLongClickMenu(string id)
        {
            // The id must be stored before showing the menu, because the delete choice arrives
            // later through the shared callback with only the menu item id.
            IdToDelete = id;
            Menu = MenuBottomSheetDialogFragment.Instantiate(this, nameof(MenuBottomSheetDialogFragment), LongClickMenu);
            Menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
        }

        private void SetupAdapter()
        {
            RecyclerView.Adapter adapter;
            if (IsSelectable)
            {
                adapter = new ContactSelectableListAdapter(ViewModel.Contacts.ToObservableChangeSet());
            }
            else
            {
                adapter = new ContactListAdapter(ViewModel.Contacts.ToObservableChangeSet());
            }
            RecyclerView.SetAdapter(adapter);
        }

        private void SetUpBindings()
        {
            // Every subscription here is disposed on deactivation and created again on the next
            // activation. That includes the FetchAll execution at the end, so contacts are fetched
            // again each time the screen activates.
            this.WhenActivated(disposeBag =>
            {
                AddRecipients.Events()
                    .Click
                    .Subscribe(_ =>
                    {
                        ShowAddContactMenu();
                    })
                    .DisposeWith(disposeBag);

                // Each time HasContacts changes, the recipients passed in the launch intent are
                // matched against the loaded contacts and the matches are marked Selected. For
                // example, with two prefilled recipients of which only one is in the list, only
                // that contact becomes selected. Nothing is ever unselected here.
                this.WhenAnyValue(v => v.ViewModel.HasContacts)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(hasContact =>
                    {
                        var recipients = GetData(Intent);
                        if (hasContact && recipients != null)
                        {
                            foreach (var recipient in recipients)
                            {
                                var item = ViewModel.Contacts.FirstOrDefault(c => ItemViewModelHelper.ItemViewModelComparaision(c, recipient));
                                if (item != null)
                                {
                                    item.Selected = true;
                                }
                            }
                        }
                    }).DisposeWith(disposeBag);

                this.WhenAnyValue(a => a.ViewModel.HasContacts)
                    .Subscribe(hasContacts =>
                    {
                        // Shows the empty-state panel or the list, never both.
                        HasNoContactContainer.Visibility = hasContacts ? ViewStates.Gone : ViewStates.Visible;
                        RecyclerView.Visibility = hasContacts ? ViewStates.Visible : ViewStates.Gone;
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyObservable(v => v.ViewModel.AddManual)
                    .Subscribe(_ =>
                    {
                        // Opens an empty address form for a new contact.
                        ContactAddressPicker.Pick();
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyObservable(v => v.ViewModel.AddFromPhoneBook)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ =>
                    {
                        OpenContactPhoneBook();
                    })
                    .DisposeWith(disposeBag);

                this.WhenAnyObservable(v => v.ViewModel.OnEdit)
                    .Subscribe(id =>
                    {
                        // OnEdit supplies only the contact id. The form is opened with just Id set
                        // and the picker works from that.
                        ContactAddressPicker.Pick(new CreateOrEditContactViewModel { Id = id });
                    })
                    .DisposeWith(disposeBag);

                SwipeRefreshListener.WhenAnyObservable(v => v.AskRefresh)
                    .InvokeCommand(this, v => v.ViewModel.Sync)
                    .DisposeWith(disposeBag);

                this.WhenAnyObservable(v => v.ViewModel.FetchAll)
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ =>
                    {
                        // Runs after every FetchAll emission, so the newly created contact gets
                        // selected once it appears in the refreshed list. LastContactId may be
                        // null when nothing was just created.
                        ViewModel.Select.Execute(LastContactId).Subscribe();
                    })
                    .DisposeWith(disposeBag);
                this.WhenAnyObservable(v => v.ViewModel.OnLongPress)
                    .Subscribe(ShowLongClickMenu)
                    .DisposeWith(disposeBag);

                // Started last, after the FetchAll handler above is subscribed, so that handler
                // sees this first result.
                ViewModel.FetchAll.Execute().Subscribe();
            });
        }

        private void OpenContactPhoneBook()
        {
            // The picker opens only when access is already granted. Otherwise nothing happens
            // here, and OnRequestPermissionsResult calls this again when the matching request
            // succeeds.
            if (PermissionsChecker.CheckPermission(this, global::Android.Manifest.Permission.ReadContacts, PERMISSION_PHONEBOOK_REQUEST_CODE) == PermissionStatus.Granted)
            {
                ContactPhonebookPicker.Pick();
            }
        }

        private void SetupPickers()
        {
            // A picked phone contact is not saved directly. It is converted into a form prefill
            // and shown through the address picker for the user to confirm. Only the contact's
            // first address is used.
            ContactPhonebookPicker.Picked += (sender, args) =>
            {
                var contact = args.Data;
                if (contact == null)
                {
                    return;
                }
                var contactViewModel = new CreateOrEditContactViewModel
                {
                    Company = contact.Company,
                    FirstName = contact.Firstname,
                    LastName = contact.Lastname,
                };
                var address = args.Data?.Addresses?.FirstOrDefault();
                if (address != null)
                {
                    // A single-line address goes whole into Street. A structured one is split into
                    // its parts, with Box falling back to the box parsed out of the street, and
                    // the country carried only as a name.
                    if (address.IsSingleLineAddress())
                    {
                        contactViewModel.Street = address.Street;
                    }
                    else
                    {
                        contactViewModel.Box = address.Box ?? address.ParsedStreet?.Box;
                        contactViewModel.Number = address.ParsedStreet?.Number;
                        contactViewModel.Street = address.ParsedStreet?.Street;
                        contactViewModel.CityName = address.City;
                        contactViewModel.PostalCode = address.Zipcode;
                        contactViewModel.State = address.State;
                        contactViewModel.Country = new Core.ViewModels.Country.CountryItemViewModel() { Name = address.Country };
                    }
                }
                ContactAddressPicker?.Pick(contactViewModel);
            };
        }

        private void SetRecipientsResult()
        {
            // Collects the contacts currently checked in the list.
            var selectedContact = ViewModel.Contacts
                .Where(c => c.Selected)
                .AsList();

            // A null mapping becomes an empty list, so the caller always receives a JSON array,
            // even when nothing is selected.
            var recipients = _mapper.Map<List<RecipientItemViewModel>>(selectedContact) ?? new List<RecipientItemViewModel>();

            var intent = new Intent();
            intent.PutExtra(KeyRecipients, JsonConvert.SerializeObject(recipients));
            SetResult(Result.Ok, intent);
            Finish();
        }

        public static Intent PrefillData(Intent intent, IList<RecipientItemViewModel> prefilledData, int cardId)
        {
            // A null list leaves the intent unchanged, and the card id is not written either.
            if (prefilledData == null)
            {
                return intent;
            }

            var jsonCollection = JsonConvert.SerializeObject(prefilledData);
            intent.PutExtra(KeyRecipients, jsonCollection);
            intent.PutExtra(KeyCardID, cardId);
            return intent;
        }

        public static IList<RecipientItemViewModel> GetData(Intent intent)
        {
            // Works on both the launch intent and the result intent, since both use the same key.
            // It returns null when the extra is absent.
            var myResult = intent.GetStringExtra(KeyRecipients);

            if (myResult == null)
            {
                return null;
            }

            return (IList<RecipientItemViewModel>)JsonConvert.DeserializeObject(myResult, typeof(IList<RecipientItemViewModel>));
        }

        public void ClickActionOneButton(IAlertPostcardDialogFragment sender, string id = null)
        {
            // If parsing fails, dialog keeps its default value. Only the RedirectToSettings tag
            // opens this app's details page in system settings.
            System.Enum.TryParse(id, out AlertPostcardDialogTags dialog);
            if (dialog == AlertPostcardDialogTags.RedirectToSettings)
            {
                var intent = new Intent();
                intent.SetAction(global::Android.Provider.Settings.ActionApplicationDetailsSettings);
                var uri = global::Android.Net.Uri.FromParts("package", global::Android.App.Application.Context.PackageName, null);
                intent.SetData(uri);
                StartActivity(intent);
            }
        }

#pragma warning disable RCS1163 // Unused parameter.
public void ClickActionTwoButton(IAlertPostcardDialogFragment sender, string id = null)
{
}
#pragma warning restore RCS1163 // Unused parameter.

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [global::Android.Runtime.GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Only the first grant result is checked. A denial shows a dialog tagged
            // RedirectToSettings, whose first button leads to the settings page through
            // ClickActionOneButton.
            if (requestCode == PERMISSION_PHONEBOOK_REQUEST_CODE && grantResults.Length > 0)
            {
                if (grantResults[0] != global::Android.Content.PM.Permission.Granted)
                {
                    AlertPostCardDialogFragmentHelper.CreateAndDisplayDialog(this.SupportFragmentManager, new AlertAccessPhoneBookRefused(), AlertPostcardDialogTags.RedirectToSettings);
                    return;
                }
                OpenContactPhoneBook();
            }
        }
    }
}
