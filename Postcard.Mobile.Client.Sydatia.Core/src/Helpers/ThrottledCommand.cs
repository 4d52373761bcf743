using System.Reactive;
using ReactiveUI;

namespace Postcard.Mobile.Client.Sydatia.Core.Helpers;

public static class ThrottledCommand
{
    /// <summary>
    /// A command that runs execute, except within interval of the run before: such an execution
    /// does nothing, so a double tap acts once.
    /// </summary>
    public static ReactiveCommand<Unit, Unit> Create(Action execute, TimeSpan interval)
    {
        var lastRun = DateTime.MinValue;
        return ReactiveCommand.Create(() =>
        {
            var now = DateTime.UtcNow;
            if (now - lastRun < interval)
            {
                return;
            }

            lastRun = now;
            execute();
        });
    }
}
