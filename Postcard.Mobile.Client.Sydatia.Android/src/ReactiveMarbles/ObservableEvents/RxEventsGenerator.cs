/*
 * Maps a receiver's compile-time type to an object that exposes its events as observables, through
 * Events() extension overloads picked by overload resolution. Each specific overload builds a new
 * wrapper around the passed object, so calling Events() twice gives two wrappers over the same
 * instance. The generic overload takes every other type and returns a default NullEvents. The
 * attribute class records one Type argument and may only be applied to an assembly.
 */
#nullable enable

using System;

using ReactiveMarbles.ObservableEvents;


namespace ReactiveMarbles.ObservableEvents
{
    internal static class ObservableGeneratorExtensions
    {
        /// <summary>
        /// Chosen whenever no overload below takes exactly the receiver's declared type. For an
        /// argument typed as an unlisted subclass of Button, T binds to that subclass, an identity
        /// match that beats the Button overload's reference conversion, so the result is this
        /// default and not RxButtonEvents. Cast to a listed type to get its wrapper.
        /// </summary>
        public static ReactiveMarbles.ObservableEvents.NullEvents Events<T>(this T eventHost)
        {
            return default;
        }

        /// <summary>
        /// When parameter types tie exactly, C# prefers the non-generic method over the generic
        /// one, so a receiver declared as View lands here.
        /// </summary>
        public static Android.Views.RxViewEvents Events(this Android.Views.View item)
        {
            return new Android.Views.RxViewEvents(item);
        }

        /// <summary>
        /// Selection goes by declared type, not runtime type: a Button held in a View variable gets
        /// RxViewEvents from the overload above.
        /// </summary>
        public static Android.Widget.RxButtonEvents Events(this Android.Widget.Button item)
        {
            return new Android.Widget.RxButtonEvents(item);
        }

        public static Android.Widget.RxCheckBoxEvents Events(this Android.Widget.CheckBox item)
        {
            return new Android.Widget.RxCheckBoxEvents(item);
        }

        public static Android.Widget.RxEditTextEvents Events(this Android.Widget.EditText item)
        {
            return new Android.Widget.RxEditTextEvents(item);
        }

        public static Android.Widget.RxImageButtonEvents Events(this Android.Widget.ImageButton item)
        {
            return new Android.Widget.RxImageButtonEvents(item);
        }

        public static Android.Widget.RxTextViewEvents Events(this Android.Widget.TextView item)
        {
            return new Android.Widget.RxTextViewEvents(item);
        }

        public static AndroidX.ConstraintLayout.Widget.RxConstraintLayoutEvents Events(this AndroidX.ConstraintLayout.Widget.ConstraintLayout item)
        {
            return new AndroidX.ConstraintLayout.Widget.RxConstraintLayoutEvents(item);
        }

        public static Google.Android.Material.CheckBox.RxMaterialCheckBoxEvents Events(this Google.Android.Material.CheckBox.MaterialCheckBox item)
        {
            return new Google.Android.Material.CheckBox.RxMaterialCheckBoxEvents(item);
        }

        public static Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.RxColorButtonPickerEvents Events(this Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.ColorButtonPicker item)
        {
            return new Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.RxColorButtonPickerEvents(item);
        }

        public static Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontColorOptionButtonEvents Events(this Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.FontColorOptionButton item)
        {
            return new Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontColorOptionButtonEvents(item);
        }

        public static Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontOptionButtonEvents Events(this Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.FontOptionButton item)
        {
            return new Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontOptionButtonEvents(item);
        }

        public static Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontSizeOptionButtonEvents Events(this Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.FontSizeOptionButton item)
        {
            return new Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.OptionsButton.RxFontSizeOptionButtonEvents(item);
        }

        public static Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.RxTextButtonEvents Events(this Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.TextButton item)
        {
            return new Postcard.Mobile.Client.Sydatia.Android.App.CustomView.CustomFont.Components.RxTextButtonEvents(item);
        }
    }
}

namespace ReactiveMarbles.ObservableEvents
{
    /// <summary>
    /// AllowMultiple keeps its default of false, so a single assembly can carry this attribute only
    /// once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal class GenerateStaticEventObservablesAttribute : Attribute
    {
        /// <summary>
        /// Stores the given type as passed; a null argument is not rejected here.
        /// </summary>
        public GenerateStaticEventObservablesAttribute(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}
