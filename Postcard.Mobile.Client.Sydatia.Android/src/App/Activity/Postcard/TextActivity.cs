/*
 * A screen that edits the single text overlay of a postcard image inside a photo editor view and
 * returns the result as serialized transforms. It reads the editor size and the serialized
 * transforms from intent extras, sizes the editor view to that aspect ratio, and hands the
 * transforms to the cross controller through a data source. The controller calls back through the
 * delegate interfaces for the editor view, image sources, touches and saving. Text entry is
 * delegated to PhotoEditorTextPicker, whose Picked event feeds Controller.DrawText. Touching a
 * drawn text opens a bottom-sheet menu to edit or delete it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Quaritro.Image.Transformations.Maui.Platforms.Android.Foundations.Work;
using Quaritro.Xamarin.PhotoEditor;
using Quaritro.Xamarin.PhotoEditor.Helpers;
using Quaritro.Xamarin.PhotoEditor.Image;
using Quaritro.Xamarin.PhotoEditor.Interfaces;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable;
using Quaritro.Xamarin.PhotoEditor.Transforms.Viewable.Interfaces;
using Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker;
using Postcard.Mobile.Client.Sydatia.Android.App.Components.Activity;
using Postcard.Mobile.Client.Sydatia.Android.App.Dialogs;
using Postcard.Mobile.Client.Sydatia.Android.App.Extension;
using Postcard.Mobile.Client.Sydatia.Android.App.Picker;
using Postcard.Mobile.Client.Sydatia.Core.CrossControllers.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Delegate.Customization;
using Postcard.Mobile.Client.Sydatia.Core.DataSource.Customization;
using Postcard.Mobile.Client.Sydatia.Core.LocalizedModel.Customization;
using Postcard.Mobile.Client.Sydatia.Core.Serialization;
using Postcard.Mobile.Client.Sydatia.Core.ViewModels.Customization;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard;

/// <summary>
/// Locked to portrait, so the layout does not have to handle rotation.
/// </summary>
[global::Android.App.Activity(Theme = "@style/MobilePostcard.Theme.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
public class TextActivity
    : ToolbarActivity<CustomizationTextViewModel, CustomizationLocalizedModel, CustomizationTextCrossController>,
        IMenuBottomSheetDialogFragmentDelegate,
        ICustomizationTextCrossControllerDelegate,
        ICustomizationImagesDataSourceDelegate
{
    public TextActivity()
    {
    }

    /// <summary>
    /// The serializer is created on first use and reused for both deserializing and serializing.
    /// </summary>
    private readonly Lazy<JsonTransformSerializer> _transformSerializer = new();

    private JsonTransformSerializer TransformSerializer => _transformSerializer.Value;

    #region ExtraKeys

    /// <summary>
    /// These are the intent extra keys a caller sets to launch this activity.
    /// </summary>
    public static class ExtraKeys
    {
        public const string Width = "width";
        public const string Height = "height";
        public const string Transforms = "transforms";
    }

    #endregion

    #region PhotoEditorTextPicker

    private PhotoEditorTextPicker _photoEditorTextPicker;

    /// <summary>
    /// Created on first access with this activity as its host. OnActivityResult forwards to it so
    /// it can raise Picked.
    /// </summary>
    protected PhotoEditorTextPicker PhotoEditorTextPicker => _photoEditorTextPicker ??= new PhotoEditorTextPicker((global::Postcard.Mobile.Client.Sydatia.Android.App.Picker.ActivityComponentWrapper)this);

    #endregion

    /// <summary>
    /// The cached white background image. It is created in GetDrawerImageSource and disposed in
    /// OnDestroy.
    /// </summary>
    private Quaritro.Xamarin.PhotoEditor.Image.IImageSource _drawerImageSource;
    /// <summary>
    /// Holds the transform last touched, which is the target of the Delete menu item.
    /// </summary>
    private DrawTextTransform drawTextTransformTouched = null;
    private MenuBottomSheetDialogFragment _menu = null;

    #region Views

    private Quaritro.Xamarin.PhotoEditor.PhotoEditorView _photoEditorView { get; set; }
    private ConstraintLayout _constraintLayout { get; set; }
    private global::Android.Widget.Button _writeTextButton { get; set; }

    #endregion

    #region Menu

    /// <summary>
    /// The numeric values double as the menu item ids passed back to
    /// OnMenuBottomSheetDialogItemClick.
    /// </summary>
    public enum TextMenuItem
    {
        Edit = 1,
        Delete = 2
    }

    /// <summary>
    /// A new list is built on each access, so the labels reflect the current localized model.
    /// </summary>
    public List<MenuItemViewModel> Menu => new()
    {
        new MenuItemViewModel
        {
            Id = (int)TextMenuItem.Edit,
            Label = LocalizeModel.ChangeText
        },
        new MenuItemViewModel
        {
            Id = (int)TextMenuItem.Delete,
            Label = LocalizeModel.Delete
        },
    };

    /// <summary>
    /// Edit reopens the text picker. Delete removes the touched transform and clears it, and does
    /// nothing if nothing was touched. Any other id throws.
    /// </summary>
    public void OnMenuBottomSheetDialogItemClick(int id)
    {
        switch((TextMenuItem)id)
        {
            case TextMenuItem.Edit:
                PickText();
                break;
            case TextMenuItem.Delete:
                if (drawTextTransformTouched != null)
                {
                    // A ReactiveUI command runs only when its Execute observable is subscribed to,
                    // hence the Subscribe call.
                    ViewModel.DeleteDrawTransformCommand.Execute(drawTextTransformTouched).Subscribe();
                    drawTextTransformTouched = null;
                }
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(id), id, null);
        }
    }

    #endregion

    #region Activity life cycle

    protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        // The controller is wired up before InitView, because InitView sets its TextTransform and
        // DataSource and schedules ConfigurePhotoEditorView.
        Controller.Delegate = this;
        Controller.ViewModel = ViewModel;

        InitView();

        // A picked text and color are drawn by the controller on the editor.
        PhotoEditorTextPicker.Picked += (sender, args) =>
        {
            Controller.DrawText(args.Data.Message, args.Data.Color);
        };
    }

    protected override void OnDestroy()
    {
        if (_drawerImageSource != null)
        {
            _drawerImageSource.Dispose();
            _drawerImageSource = null;
        }
        base.OnDestroy();
    }

    #endregion

    #region Main Action

    /// <summary>
    /// The picker opens prefilled with the text and color currently being edited.
    /// </summary>
    void PickText()
    {
        PhotoEditorTextPicker.Pick(new ColoredMessage
        {
            Message = ViewModel.CurrentEditingText,
            Color = ViewModel.CurrentEditingColor
        });
    }


    #endregion

    #region Menu items

    public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
    {
        MenuInflater.Inflate(Resource.Menu.menu_photo_editor, menu);
        menu.FindItem(Resource.Id.action_done)
            .SetTitle(L.mp_general_ok);
        return true;
    }

    public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
    {

        switch (item.ItemId)
        {
            case Resource.Id.action_done:
                // This only starts the save. The result is returned to the caller in SaveClick.
                ViewModel.SaveCommand.Execute().Subscribe();
                return true;
            default:
                return base.OnOptionsItemSelected(item);
        }
    }

    #endregion

    #region ActivityResult

    protected override void OnActivityResult(int requestCode, global::Android.App.Result resultCode, global::Android.Content.Intent data)
    {
        base.OnActivityResult(requestCode, resultCode, data);

        // Lets the picker recognize its own request code and raise Picked with the chosen text.
        PhotoEditorTextPicker.OnActivityResult(requestCode, resultCode, data);
    }

    #endregion

    #region VIEW

    void InitView()
    {
        SetContentView(Resource.Layout.activity_editor_text);

        _photoEditorView = FindViewById<Quaritro.Xamarin.PhotoEditor.PhotoEditorView>(Resource.Id.imageEditorView);
        _constraintLayout = FindViewById<ConstraintLayout>(Resource.Id.constraintLayout);
        _writeTextButton = FindViewById<global::Android.Widget.Button>(Resource.Id.writeText);

        // On Android 10 and 11 only, the editor view is switched to software rendering.
        if (Build.VERSION.SdkInt is BuildVersionCodes.Q or BuildVersionCodes.R)
        {
            _photoEditorView.SetLayerType(global::Android.Views.LayerType.Software, null);
        }

        SupportActionBar.Title = LocalizeModel.AddText;
        _writeTextButton.Text = LocalizeModel.ChangeText;

        // Missing extras default to 0.
        var width = Intent.GetIntExtra(ExtraKeys.Width, 0);
        var height = Intent.GetIntExtra(ExtraKeys.Height, 0);
        var transforms = Intent.GetStringExtra(ExtraKeys.Transforms);

        _writeTextButton.Click += (sender, args) =>
        {
            PickText();
        };

        var constraint = new ConstraintSet();
        constraint.Clone(_constraintLayout);
        // The view keeps the caller's aspect ratio. For example, 1200 by 800 gives the ratio
        // "1200:800".
        constraint.SetDimensionRatio(Resource.Id.imageEditorView, $"{width}:{height}");
        constraint.ApplyTo(_constraintLayout);

        // Only viewable transforms are kept and passed to the data source.
        var items = TransformSerializer
            .Deserialize(transforms)
            .OfType<IViewableTransform>()
            .ToList();

        // The first text transform, if there is one, becomes the text being edited. Otherwise it
        // is null.
        Controller.TextTransform = items.OfType<DrawTextTransform>().FirstOrDefault();
        Controller.DataSource = new CustomizationImagesDataSource
        {
            CustomizationImagesDataSourceType = CustomizationImagesDataSourceType.Others,
            Transforms = items,
            Delegate = this
        };

        // The editor is configured only after layout, when the view has its final size.
        _photoEditorView.DoOnGlobalLayout(() =>
        {
            Controller.ConfigurePhotoEditorView(0);
        }, true);
    }

    public IPhotoEditorView GetPhotoEditorView()
    {
        return _photoEditorView;
    }

    public IPhotoEditor GetPhotoEditor()
    {
        return new PhotoEditor();
    }

    /// <summary>
    /// Reports the size from the intent extras, not the on-screen size, and gives 0 by 0 when the
    /// extras are missing.
    /// </summary>
    public Size GetPhotoEditorViewSize()
    {
        var width = Intent.GetIntExtra(ExtraKeys.Width, 0);
        var height = Intent.GetIntExtra(ExtraKeys.Height, 0);

        return new Size(width, height);
    }

    public Quaritro.Xamarin.PhotoEditor.Image.IImageSource GetImageSource(Quaritro.Image.Transformations.Maui.Foundations.Transformations.IBitmap bitmap)
    {
        return bitmap.ToNative().ToImageSource();
    }

    /// <summary>
    /// A touch is ignored while the menu is showing and resumed. A menu that is present but not
    /// resumed is dismissed first, the touched transform is recorded, and a new menu is shown.
    /// </summary>
    public void DidDrawerGetTouch(DrawTextTransform drawTransform)
    {
        if (_menu != null && _menu.IsResumed)
        {
            return;
        }

        if (_menu != null)
        {
            _menu.DismissAllowingStateLoss();
            _menu = null;
        }

        drawTextTransformTouched = drawTransform;

        _menu = MenuBottomSheetDialogFragment.Instantiate(
            this,
            nameof(MenuBottomSheetDialogFragment),
            Menu);

        _menu.Show(SupportFragmentManager, nameof(MenuBottomSheetDialogFragment));
    }

    /// <summary>
    /// The "text" extra is set only for a non-null transform, serialized as a one-element list. The
    /// result is set on the UI thread, so this can be called from any thread.
    /// </summary>
    public void SaveClick(DrawTextTransform transform)
    {
        var intent = new global::Android.Content.Intent();

        if (transform != null)
        {
            var text = TransformSerializer.Serialize(new List<IImageTransform> { transform });
            intent.PutExtra("text", text);
        }

        RunOnUiThread(() =>
        {
            SetResult(global::Android.App.Result.Ok, intent);
            SupportFinishAfterTransition();
        });
    }

    public void CloseClick()
    {
        throw new InvalidOperationException("Android doesn't normally have a Close button");
    }

    public void GoToAddText()
    {
       PickText();
    }

    /// <summary>
    /// The white bitmap is created once, at the size from the first call, and that same instance is
    /// returned on every later call.
    /// </summary>
    public Quaritro.Xamarin.PhotoEditor.Image.IImageSource GetDrawerImageSource(Size size, CustomizationImagesDataSourceType type)
    {
        if (_drawerImageSource == null)
        {
            _drawerImageSource = global::Android.Graphics.Bitmaps.WithColor(size, global::Android.Graphics.Color.White).ToImageSource();
        }
        return _drawerImageSource;
    }

    #endregion
}
