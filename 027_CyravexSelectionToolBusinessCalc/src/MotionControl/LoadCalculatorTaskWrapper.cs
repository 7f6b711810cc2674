namespace Cyravex.SelectionTool.Business.Calculation.MotionControl;

public class LoadCalculatorTaskWrapper<T>
{
    public readonly Task<T> Task;
    public T Result
    {
        get
        {
            // Blocks the calling thread until the background calculation finishes; an exception
            // from the calculation surfaces here wrapped in an AggregateException.
            Task.Wait();
            return Task.Result;
        }
    }

    public LoadCalculatorTaskWrapper(Func<LoadCalculatorTaskWrapper<T>, T> method)
    {
        // Passes this wrapper into the calculation so it can set IsResultValid while running.
        Task = new Task<T>(() => method(this));
        Task.Start();
    }

    /// <summary>
    /// Set to false if the calculated <see cref="Result"/> is incorrect and shouldn't be used.
    /// </summary>
    public bool IsResultValid { get; set; } = true;
}
