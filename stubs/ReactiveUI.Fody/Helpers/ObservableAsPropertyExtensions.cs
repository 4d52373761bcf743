// Stand-in for ReactiveUI.Fody: ToPropertyEx feeds an [ObservableAsProperty] property from an observable.
using System.Linq.Expressions;
using System.Reflection;

namespace ReactiveUI.Fody.Helpers;

public static class ObservableAsPropertyExtensions
{
    // The weaver gives each [ObservableAsProperty] property a field of this name, read by its getter.
    private const string HelperSuffix = "Helper";

    public static ObservableAsPropertyHelper<TRet> ToPropertyEx<TObj, TRet>(
        this IObservable<TRet> item,
        TObj source,
        Expression<Func<TObj, TRet>> property,
        TRet initialValue = default)
        where TObj : class, IReactiveObject
    {
        var member = ((MemberExpression)property.Body).Member;
        // Subscription waits until the helper is stored, so a change raised while subscribing already reads it.
        var helper = item.ToProperty(source, property, initialValue, deferSubscription: true);
        member.DeclaringType
            .GetField(member.Name + HelperSuffix, BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(source, helper);
        _ = helper.Value;
        return helper;
    }
}
