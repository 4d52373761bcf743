/*
 * Declares an empty internal class with no members or behavior.
 */
namespace ReactiveMarbles.ObservableEvents
{
    internal class NullEvents
    {
    }
}
