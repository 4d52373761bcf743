/*
 * Rejects an entire typed or pasted text chunk if any character in it is a surrogate or an
 * other-symbol character.
 */
namespace Postcard.Mobile.Client.Sydatia.Android.App.Picker.Message
{
    using Java.Lang;
    using global::Android.Text;
    using Q = Java.Lang;

    public class DisableEmojiInputFilter : Java.Lang.Object, IInputFilter
    {
        #region  Methods

        public ICharSequence FilterFormatted(ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            for (int i = start; i < end; i++)
            {
                var type = Character.GetType(source.CharAt(i));
                if (type == Character.Surrogate || type == Character.OtherSymbol)
                {
                    // One disallowed character drops the whole inserted range, not just that
                    // character.
                    return new Q.String("");
                }
            }
            // Returning null tells Android to accept the input unchanged.
            return null;
        }
        #endregion
    }
}
