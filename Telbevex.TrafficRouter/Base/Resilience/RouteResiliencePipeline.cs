using System;
using System.Threading.Tasks;
using Telbevex.Base;
using Telbevex.TrafficRouter.BaseCore;

namespace Telbevex.TrafficRouter.Base.Resilience
{
    /// <summary>
    /// Bounded retry policy for route actions. The retry level is chosen per route:
    ///
    ///   RouteResilience.Idempotent      retries anything plausibly transient
    ///   RouteResilience.SafeOnly        retries only failures that prove the
    ///                                   request never executed
    ///   RouteResilience.None            pass-through, no wrapper
    ///   RouteResilience.IdempotencyKey  pass-through, no wrapper
    ///
    /// Retries are reported through <c>callinfo.AddTimestamp</c>.
    /// </summary>
    public static class RouteResiliencePipeline
    {
        /// <summary>Total attempts = 1 original + 2 retries. Kept deliberately small
        /// and FIXED.</summary>
        public const int MaxAttempts = 3;
        /// <summary>Master switch (default ON).</summary>
        public static bool Enabled { get; set; } = true;

        // Jitter is added per attempt.
        private static readonly int[] BackoffMs = { 200, 600, 1500 };

        public static async Task<T> ExecuteAsync<T>(
            RouteResilience level,
            Func<Task<T>> action,
            TrafficRouterCallInfo callinfo,
            string actionLabel)
        {
            // When disabled, or for None and IdempotencyKey, the action runs exactly once with no
            // timestamps.
            if (!Enabled || level == RouteResilience.None
                || level == RouteResilience.IdempotencyKey)
            {
                return await action();
            }

            // Decide what counts as transient FOR THIS route. Idempotent retries
            // anything plausibly transient; SafeOnly retries ONLY failures that
            // are definitively pre-execution.
            Func<Exception, bool> shouldRetry = level switch
            {
                RouteResilience.SafeOnly  => TransientErrorDetector.IsDefinitivelyPreExecution,
                RouteResilience.Idempotent => TransientErrorDetector.IsTransient,
                _ => ex => false,
            };

            Exception lastEx = null;
            // Each iteration invokes the action afresh, so the delegate must be safe to run up to
            // MaxAttempts times for the chosen level.
            for (int attempt = 1; attempt <= MaxAttempts; attempt++)
            {
                // The when-filter runs before unwinding. On the last attempt, or for an exception
                // the level does not retry, nothing is caught and the original exception and stack
                // propagate.
                try
                {
                    return await action();
                }
                catch (Exception ex) when (attempt < MaxAttempts && shouldRetry(ex))
                {
                    lastEx = ex;
                    // Jitter adds 0–199 ms. Attempt 1 waits 200–399 ms and attempt 2 waits 600–799
                    // ms.
                    int delay = BackoffMs[attempt - 1] + Random.Shared.Next(0, 200);

                    // Timestamps tell the user that a retry happened here.
                    callinfo.AddTimestamp(
                        $"resilience: {actionLabel} attempt {attempt}/{MaxAttempts} failed " +
                        $"({ex.GetType().Name}: {Truncate(ex.Message, 120)}) — retrying in {delay}ms " +
                        $"[level={level}]");

                    // The wait takes no cancellation token, so a pending retry always sleeps its
                    // full delay.
                    await Task.Delay(delay);
                }
                // Non-transient, or out of attempts: the ORIGINAL exception type
                // propagates untouched, so every caller's existing catch blocks keep
                // their exact semantics.
            }

            // Defensive: the final attempt's exception propagates from the loop, so
            // this is not reached in practice.
            if (lastEx != null)
            {
                callinfo.AddTimestamp(
                    $"resilience: {actionLabel} exhausted {MaxAttempts} attempts " +
                    $"(last: {lastEx.GetType().Name}) [level={level}]");
                throw lastEx;
            }
            return default(T);
        }

        /// <summary>
        /// Null or empty becomes empty, and longer text is cut. For example, 150 characters with
        /// max 120 gives the first 120 plus "…".
        /// </summary>
        private static string Truncate(string s, int max)
            => string.IsNullOrEmpty(s) ? string.Empty : (s.Length <= max ? s : s[..max] + "…");
    }
}
