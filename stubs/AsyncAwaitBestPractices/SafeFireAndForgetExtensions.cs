// Stand-in for AsyncAwaitBestPractices on this machine: runs a task without awaiting it; a fault goes to the handler instead of ending the program.
namespace AsyncAwaitBestPractices;

public static class SafeFireAndForgetExtensions
{
    public static async void SafeFireAndForget(this Task task, Action<Exception> onException = null)
    {
        try
        {
            await task.ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            onException?.Invoke(ex);
        }
    }
}
