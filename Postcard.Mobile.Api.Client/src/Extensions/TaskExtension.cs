/*
 * Adds timeout wrappers for tasks. Each one races the given task against a cancellable delay, then
 * either returns the task's outcome or throws TimeoutException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Postcard.Mobile.Api.Client.Extensions
{
	public static class TaskExtension
	{
		public static async Task<TResult> TimeoutAfter<TResult>(this Task<TResult> task, TimeSpan timeout)
		{
			using var timeoutCancellationTokenSource = new CancellationTokenSource();

			// WhenAny finishes with whichever task completes first. If the delay wins, the
			// original task is not cancelled and keeps running.
			if (await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token)) == task)
			{
				// Cancelling here ends the pending delay early, so it doesn't stay alive until the
				// timeout passes.
				timeoutCancellationTokenSource.Cancel();
				return await task;  // Very important in order to propagate exceptions
			}

			throw new TimeoutException("The operation has timed out.");
		}

		public static async Task TimeoutAfter(this Task task, TimeSpan timeout)
		{
			using var timeoutCancellationTokenSource = new CancellationTokenSource();

			if (await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token)) == task)
			{
				timeoutCancellationTokenSource.Cancel();
				await task;  // Very important in order to propagate exceptions
				return;
			}

			throw new TimeoutException("The operation has timed out.");
		}
	}
}
