/*
 * Wraps a result-producing delegate as a Task that carries a priority, Normal by default, and
 * makes tasks comparable so a sort puts higher priorities first. For example, this High against
 * another Normal returns -1, so this task sorts ahead. Objects without a priority compare equal,
 * and Priority is reachable only through IRunnablePriority.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Common.ApplicationServices.Commons.TaskScheduling;

public sealed class PrioritizedTask<TOutputData> : Task<TOutputData>, IRunnablePriority, IComparable
{
    private readonly TaskPriority _priority;

    public PrioritizedTask(Func<TOutputData> action, CancellationToken cancellationToken)
        : base(action, cancellationToken)
	{
        _priority = TaskPriority.Normal;
    }

	public PrioritizedTask(Func<TOutputData> action, CancellationToken cancellationToken,TaskPriority priority)
		: base(action, cancellationToken)
	{
		_priority = priority;
	}

	#region IRunnablePriority Members
	TaskPriority IRunnablePriority.Priority => _priority;

	public int CompareTo(object obj)
    {
        if (obj is IRunnablePriority prioritizedTask)
        {
            if (prioritizedTask.Priority == _priority)
                return 0;

            if (prioritizedTask.Priority < _priority)
                return -1;

            return 1;
        }

        return 0;
    }

    #endregion
}
