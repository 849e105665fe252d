using System;
using System.Threading;
using System.Threading.Tasks;

namespace Brimerel.QUASANIX.Glutamate.Core
{
  public static class Helper
  {
    /// <summary>
    /// The epsilon is used to compare numbers are equal to within small tolerance.
    /// Reference for best practices: https://en.wikipedia.org/wiki/Machine_epsilon
    /// </summary>
    public const double DEFAULT_NEARLY_EQUAL_EPSILON = 0.00001;

    /// <summary>
    /// Smallest positive normalized double value.
    /// </summary>
    private const double MIN_NORMAL = 2.2250738585072014e-308;

    /// <summary>
    /// Timeout an async task per: https://stackoverflow.com/a/13838943
    /// </summary>
    public static async Task<TResult> TimeoutAfter<TResult>
    (this Task<TResult> task, TimeSpan timeout)
    {

      using (var timeoutCancellationTokenSource = new CancellationTokenSource())
      {
        // Cancelling the delay once the task wins stops the timer. On timeout the original task is
        // not cancelled and keeps running.
        var completedTask = await Task.WhenAny(task, Task.Delay(timeout, timeoutCancellationTokenSource.Token));
        if (completedTask == task)
        {
          timeoutCancellationTokenSource.Cancel();
          return await task;  // Very important in order to propagate exceptions
        }
        else
        {
          throw new TimeoutException("The operation has timed out.");
        }
      }
    }

    /// <summary>
    /// Compare two doubles for equality per suggestion of: https://stackoverflow.com/a/15050396
    /// </summary>
    public static bool NearlyEqual(double a, double b, double epsilon = DEFAULT_NEARLY_EQUAL_EPSILON)
    {
      // https://en.wikipedia.org/wiki/Machine_epsilon
      // Reference for best practices

      var absA = Math.Abs(a);
      var absB = Math.Abs(b);

      var diff = Math.Abs(a - b);

      // Equals is used rather than == so that NaN matches NaN. Infinities of the same sign also
      // match here.
      if (a.Equals(b))
      { // shortcut, handles infinities
        return true;
      }
      else if (a == 0 || b == 0 || (absA + absB < MIN_NORMAL))
      {
        // a or b is zero or both are extremely close to it
        // relative error is less meaningful here
        return diff < (epsilon * MIN_NORMAL);
      }
      else
      { // use relative error
        // Relative error. For example, with a = 1.0 and b = 1.00001, diff is 1e-5 and the sum is
        // 2.00001. The ratio is about 5e-6, which is under the default 1e-5, so the result is
        // true.
        return diff / (absA + absB) < epsilon;
      }
    }
  }
}
