/*
 * Checks that disposing a one-worker ScriptThreadPool, while one action blocks and another waits
 * in its queue, still lets both finish, the queued one with 42. It also checks that Dispose itself
 * returns once the blocking action is released.
 */
using Bravaza.CSharpV8.Scripting;
using Xunit;

namespace ConfigurationEngines.Tests;

public class ScriptThreadPoolTests
{
    [Fact]
    public async Task Work_still_queued_at_dispose_completes()
    {
        using var started = new ManualResetEventSlim();
        using var gate = new ManualResetEventSlim();
        var pool = new ScriptThreadPool(1);
        Task first = pool.ExecuteAsync(() => { started.Set(); gate.Wait(); });
        Task<int> queued = pool.ExecuteAsync(() => 42);
        Assert.True(started.Wait(5000));

        // The only worker is busy, so the second action is still queued when Dispose cancels.
        var disposer = new Thread(pool.Dispose);
        disposer.Start();
        // Dispose must already be waiting before the gate opens, or the queued action could run
        // before disposal begins.
        Assert.True(SpinWait.SpinUntil(() => (disposer.ThreadState & ThreadState.WaitSleepJoin) != 0, 5000));
        gate.Set();

        Assert.True(disposer.Join(5000));
        await first.WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Equal(42, await queued.WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
