// Stand-in for ReactiveUI.Fody: marks a property whose getter the weaver makes read the helper stored by ToPropertyEx.
namespace ReactiveUI.Fody.Helpers;

[AttributeUsage(AttributeTargets.Property)]
public sealed class ObservableAsPropertyAttribute : Attribute
{
}
