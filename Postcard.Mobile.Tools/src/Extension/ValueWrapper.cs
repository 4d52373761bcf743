namespace Postcard.Mobile.Tools.Extension
{
    /// <summary>
    /// A value in a box of its own, so that each emission of the same value is a new object.
    /// </summary>
    public class ValueWrapper<T>
    {
        public ValueWrapper(T check)
        {
            Check = check;
        }

        public T Check { get; }
    }
}
