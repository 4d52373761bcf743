/*
 * Input filter that rejects emoji and other symbol characters.
 */
using Android.Text;
using Java.Lang;

namespace Postcard.Mobile.Client.Sydatia.Android.App.Activity.Postcard.Text.Picker
{
    public class DisableEmojiInputFilter : Java.Lang.Object, IInputFilter
    {
        private const int Surrogate = 19;
        private const int OtherSymbol = 28;

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            // A surrogate or other-symbol character anywhere in the inserted range replaces the
            // whole insertion with an empty string; null accepts it unchanged.
            for (var i = start; i < end; i++)
            {
                var type = Character.GetType(source.CharAt(i));
                if (type == Surrogate ||
                    type == OtherSymbol)
                {
                    return new Java.Lang.String("");
                }
            }

            return null;
        }
    }
}
