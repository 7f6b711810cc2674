/*
 * Attaches fault logging to a task without changing what the caller receives. Each overload, given
 * a non-null classInstance, registers a continuation that runs only if the task faults. The
 * continuation flattens nested AggregateExceptions and logs every inner exception through
 * GLog.Error, wrapped in a TaskException that names the instance. Both overloads return the
 * original task, not the continuation, so awaiting it still rethrows the fault.
 */
using Cyravex.Logging;
using System;
using System.Threading.Tasks;

namespace Cyravex.Base.Tasks;
public static class TaskExtension
{
    public static Task<T> ExceptionHandler<T>(this Task<T> task, object classInstance)
    {
        if (classInstance == null)
        {
            return task;
        }

        // ExecuteSynchronously lets the logging run on the thread that completes the task. Handle
        // returning true for every exception means Handle itself never rethrows.
        task.ContinueWith((tsk) =>
        {
            if (tsk.Exception != null)
            {
                tsk.Exception.Flatten()
                    .Handle((ex) =>
                    {
                        GLog.Error(classInstance, new TaskException("Task exception in " + classInstance, ex));
                        return true;
                    });
            }
        }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);

        return task;
    }

    public static Task ExceptionHandler(this Task task, object classInstance)
    {
        if (classInstance == null)
        {
            return task;
        }

        task.ContinueWith((tsk) =>
        {
            if (tsk.Exception != null)
            {
                tsk.Exception.Flatten()
                    .Handle((ex) =>
                    {
                        GLog.Error(classInstance, new TaskException("Task exception in " + classInstance, ex));
                        return true;
                    });
            }
        }, TaskContinuationOptions.NotOnRanToCompletion | TaskContinuationOptions.NotOnCanceled | TaskContinuationOptions.ExecuteSynchronously);

        return task;
    }
}
