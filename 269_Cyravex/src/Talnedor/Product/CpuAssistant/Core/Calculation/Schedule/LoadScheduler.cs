/*
 * Simulates a preemptive, priority-driven timeline of periodic tasks in fixed time steps and
 * returns the resulting sequence of load time slices. Schedule calls Prepare to reset all shared
 * state and then drains SimulateSchedule. On each iteration SimulateSchedule enqueues tasks whose
 * start time has come, lets the chosen queued instance run, and emits a slice whenever the running
 * instance changes or finishes. The running instance, the queue, the per-task bookkeeping and
 * three time counters are fields shared by all helpers, so every helper relies on Prepare having
 * run first. The run ends on the maximum run time, when every task with a limited execution count
 * has finished, or when only the idle filler remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation.Schedule
{
    internal class LoadScheduler : IScheduler
    {
        /// <summary>
        /// Digits kept when times are rounded; passed to every ScheduledTask and TaskToSchedule so
        /// all compared times share one precision.
        /// </summary>
        private readonly int _precisionDigitsAfterDecimalPoint;
        private readonly ValueWithUnit _stepSize;
        private readonly Unit                _resultUnit;

        /// <summary>
        /// Queued instance that currently receives simulated time; it is an element of _queue and
        /// is compared by reference.
        /// </summary>
        private ScheduledTask                _currentTask;
        /// <summary>
        /// Instances that are due and not yet finished; several instances of one task may wait here
        /// at once, up to MaxAmountToSchedule.
        /// </summary>
        private List<ScheduledTask>          _queue;
        private ValueWithUnit                _totalRunTime;
        /// <summary>
        /// Time given to _currentTask since it last became current; it becomes the duration of the
        /// next emitted slice and is reset in SwitchTask.
        /// </summary>
        private ValueWithUnit                _runTimeSinceLastTaskSwitch;
        private List<TaskToSchedule>         _tasksToSchedule;
        /// <summary>
        /// True when at least one configured task has a finite Executions count, which lets
        /// KeepRunning stop once all of them are done.
        /// </summary>
        private bool                         _hasFinishingTasks;
        private ValueWithUnit                _maxRunTime;

        /// <summary>
        /// All counters are added in the step unit and converted to the result unit, so both must
        /// share a base unit.
        /// </summary>
        public LoadScheduler(ValueWithUnit stepSize, Unit resultUnit, int precisionDigitsAfterDecimalPoint)
        {
            if (stepSize.Unit.DefaultUnit != resultUnit.DefaultUnit)
            {
                throw new UnitException("Cannot use units with different base units for step size and result of load scheduling.");
            }

            _stepSize = stepSize;
            _resultUnit = resultUnit;
            _precisionDigitsAfterDecimalPoint = precisionDigitsAfterDecimalPoint;
        }

        /// <summary>
        /// ToList forces the whole lazy simulation before _totalRunTime is read, because the
        /// timeout flag is only meaningful after the last step.
        /// </summary>
        public ISchedule Schedule(IScheduleConfiguration configuration)
        {
            Prepare(configuration);

            var             schedule = SimulateSchedule().ToList();
            bool            hasReachedMaxRuntime = _totalRunTime >= _maxRunTime;

            return new Schedule(schedule, hasReachedMaxRuntime);
        }

        private void Prepare(IScheduleConfiguration configuration)
        {
            if (configuration.Tasks.Any(t => t.RunTime.Unit.DefaultUnit != _resultUnit.DefaultUnit) ||
                configuration.Tasks.Any(t => t.CycleTime.Unit.DefaultUnit != _resultUnit.DefaultUnit))
            {
                throw new UnitException("Cannot use units with different base units for input and output of load scheduling.");
            }

            _queue = new List<ScheduledTask>();
            // An Executions value of -1 means unlimited repetitions; any other value lets the run
            // end once that task is done.
            _hasFinishingTasks = configuration.Tasks.Any(t => t.Executions != -1);
            // Each task, the idle filler included, gets its own TaskToSchedule holding its last
            // start time and execution count.
            _tasksToSchedule = configuration.Tasks
                                            .Concat(new IdleTask(_resultUnit).Yield()) // If no task is scheduled at some point, create an idle task to fill this time slice(s)
                                            .Select(t => new TaskToSchedule(t, _resultUnit, _precisionDigitsAfterDecimalPoint))
                                            .ToList();

            // Counters run in the step unit and are converted to the result unit only when slices
            // are created.
            _totalRunTime = 0.As(_stepSize.Unit);
            _runTimeSinceLastTaskSwitch = 0.As(_stepSize.Unit);

            // Enqueues everything due at time zero and picks the first instance to run.
            _currentTask = NextTaskToRun();
            _maxRunTime = configuration.MaxRunTime;
        }

        /// <summary>
        /// Each iteration covers exactly one step of simulated time, split between two instances
        /// when a switch falls inside it. Example: with a 1 ms step, a task of run time 2.5 ms that
        /// nothing interrupts runs three full steps, then HandleTaskDone yields a 2.5 ms slice and
        /// gives the 0.5 ms excess to the next instance.
        /// </summary>
        private IEnumerable<ITimeSlice> SimulateSchedule()
        {
            while (KeepRunning())
            {
                // NextTaskToRun also enqueues newly due tasks, so this check is what brings new
                // instances into the queue each iteration.
                if (InterruptsCurrentTask(NextTaskToRun()))
                {
                    yield return HandleInterrupt();
                }
                else
                {
                    Step(_stepSize);
                }

                // Also checked after an interrupt, since the time given to the incoming instance
                // may already finish it, producing a second slice in the same iteration.
                if (_currentTask.IsDone())
                {
                    yield return HandleTaskDone();
                }
            }

            // Emits the unfinished part of the last real task; a trailing idle slice is dropped.
            if (IsTaskInProgress())
            {
                yield return CreateTimeSlice();
            }
        }

        private bool KeepRunning()
        {
            bool calculationHasBeenTimedOut = _totalRunTime >= _maxRunTime;
            // Finite tasks are removed from _tasksToSchedule after their last execution, so this
            // turns true once every remaining entry has Executions of -1.
            bool hasRunAllFinishingTasks = _hasFinishingTasks && _tasksToSchedule.All(t => t.Task.Executions == -1);
            // False when no real task is configured or all have been removed, leaving only the
            // idle filler.
            bool hasTasksToExecute = _tasksToSchedule.Any(t => !(t.Task is IdleTask));

            return hasTasksToExecute && calculationHasBeenTimedOut == false && hasRunAllFinishingTasks == false;
        }

        /// <summary>
        /// Reference comparison: a different instance of the same task, such as its next cycle,
        /// also counts as an interrupt.
        /// </summary>
        private bool InterruptsCurrentTask(ScheduledTask nextTaskToRun)
        {
            return nextTaskToRun != _currentTask;
        }

        /// <summary>
        /// Splits the current step at the incoming instance's scheduled start. The outgoing
        /// instance is credited restOfStep, its slice is closed, and the incoming one receives the
        /// rest, so the iteration still advances one step. Example: step 1 ms, total 10 ms,
        /// incoming start 9.6 ms gives 0.4 ms to the outgoing and 0.6 ms to the incoming; a start
        /// of exactly 10 ms gives 0 and 1 ms.
        /// </summary>
        private ITimeSlice HandleInterrupt()
        {
            var             restOfStep = _totalRunTime - NextTaskToRun().ScheduledStartTime;

            Step(restOfStep);

            // If the extra time finished the outgoing instance, HandleTaskDone closes it and
            // counts the execution; otherwise SwitchTask leaves it queued to resume later.
            var             timeSlice = (_currentTask.IsDone()) ? HandleTaskDone() : SwitchTask(NextTaskToRun());
            var             newStep = _stepSize - restOfStep;

            Step(newStep);

            return timeSlice;
        }

        /// <summary>
        /// Counts the execution, then rewinds all counters by the overshoot past RunTime so the
        /// slice ends exactly at completion, switches, and replays the overshoot on the next
        /// instance.
        /// </summary>
        private ITimeSlice HandleTaskDone()
        {
            PopFinishedFromQueue();

            // Not negative here, because callers reach this only after IsDone holds.
            var             overlap = _currentTask.ElapsedTime - _currentTask.Task.RunTime;
            Step(-overlap);

            var             timeSlice = SwitchTask(NextTaskToRun());

            Step(overlap);

            return timeSlice;
        }

        /// <summary>
        /// Advances the running instance and both counters together; a negative value rewinds them,
        /// as HandleTaskDone does.
        /// </summary>
        private void Step(ValueWithUnit stepSize)
        {
            _currentTask.ElapsedTime    += stepSize;
            _runTimeSinceLastTaskSwitch += stepSize;
            _totalRunTime               += stepSize;
        }

        private bool IsTaskInProgress()
        {
            return (_currentTask != null && _runTimeSinceLastTaskSwitch != 0.As(_stepSize.Unit) && !(_currentTask.Task is IdleTask));
        }

        /// <summary>
        /// The slice is built before the counter reset and the switch, because CreateTimeSlice
        /// reads both.
        /// </summary>
        private ITimeSlice SwitchTask(ScheduledTask nextTaskToRun)
        {
            var                 timeSlice = CreateTimeSlice();

            _runTimeSinceLastTaskSwitch = 0.As(_stepSize.Unit);
            _currentTask = nextTaskToRun;

            return timeSlice;
        }

        /// <summary>
        /// Start time is derived backwards from the counters: a total of 12 ms with 3 ms since the
        /// last switch gives a slice starting at 9 ms and lasting 3 ms.
        /// </summary>
        private LoadTimeSlice CreateTimeSlice()
        {
            var startTime = (_totalRunTime - _runTimeSinceLastTaskSwitch).AsUnit(_resultUnit).Round(_precisionDigitsAfterDecimalPoint);
            var duration = _runTimeSinceLastTaskSwitch.AsUnit(_resultUnit).Round(_precisionDigitsAfterDecimalPoint);
            // Marks a slice that ends the instance's run, which Schedule uses to find execution
            // boundaries.
            var isFinisher = _currentTask.IsDone();

            return new LoadTimeSlice(startTime, duration, _currentTask.Task.CycleType, isFinisher);
        }

        private ScheduledTask NextTaskToRun()
        {
            EnqueueTasksThatWantToRun();

            return GetFirstFromQueue();
        }

        private void EnqueueTasksThatWantToRun()
        {
            foreach (var taskToSchedule in _tasksToSchedule.Where(ShouldEnqueue))
            {
                // Start of the next cycle, or InitialStartTime for the first instance; this is the
                // nominal start even when the instance is enqueued late.
                var             nextStartTime = taskToSchedule.LastTimeScheduled + taskToSchedule.Task.CycleTime;

                if (taskToSchedule.LastTimeScheduled.IsNull)
                {
                    nextStartTime = taskToSchedule.InitialStartTime;
                }

                // Recorded even when the cap below rejects the instance, so a rejected cycle is
                // skipped rather than retried.
                taskToSchedule.LastTimeScheduled = nextStartTime;

                var             currentlyScheduledTasks = _queue.Count(w => w.Task.Equals(taskToSchedule.Task));
                // While an instance of the same cycle type runs, one extra queued instance is
                // allowed. Example: cap 1 with one instance of this task queued and running gives
                // count 1 below 2, so the next cycle is queued.
                var             forceLoad = _currentTask?.Task.CycleType == taskToSchedule.Task.CycleType;
                var             currentMaxAmountToSchedule = taskToSchedule.Task.MaxAmountToSchedule + ((forceLoad) ? 1 : 0);

                // A cap of -1 means no limit.
                if (taskToSchedule.Task.MaxAmountToSchedule == -1 || currentlyScheduledTasks < currentMaxAmountToSchedule)
                {
                    _queue.Add(new ScheduledTask(taskToSchedule.Task, nextStartTime, _resultUnit, _precisionDigitsAfterDecimalPoint));
                }
            }
        }

        /// <summary>
        /// A task is due when it still has executions left, counting queued instances, and its next
        /// start time has been reached. Example: Executions 3, TimesExecuted 2 and one queued gives
        /// 2 + 1, not below 3, so nothing more is enqueued.
        /// </summary>
        private bool ShouldEnqueue(TaskToSchedule taskToSchedule)
        {
            var             currentlyScheduledTasks = _queue.Count(w => w.Task.Equals(taskToSchedule.Task));
            var             executionsNotFinished = taskToSchedule.Task.Executions == -1 || taskToSchedule.TimesExecuted + currentlyScheduledTasks < taskToSchedule.Task.Executions;
            var             isDeadlyToStart = (taskToSchedule.LastTimeScheduled.IsNull && taskToSchedule.InitialStartTime <= _totalRunTime) || 
                                              (!taskToSchedule.LastTimeScheduled.IsNull && taskToSchedule.LastTimeScheduled + taskToSchedule.Task.CycleTime <= _totalRunTime);

            return executionsNotFinished && isDeadlyToStart;
        }

        /// <summary>
        /// The largest Priority value wins; among those the earliest scheduled start, and OrderBy's
        /// stable sort keeps queue order on ties.
        /// </summary>
        private ScheduledTask GetFirstFromQueue()
        {
            var             highestPriority = _queue.Max(t => t.Task.Priority);

            return _queue.OrderBy(t => t.ScheduledStartTime)
                         .First(t => t.Task.Priority == highestPriority);
        }

        /// <summary>
        /// Counting happens before removal; if the task has now run all its executions, every
        /// queued instance of it is dropped as well.
        /// </summary>
        private void PopFinishedFromQueue()
        {
            IncrementTimesExecuted();

            _queue.Remove(_currentTask);
        }

        private void IncrementTimesExecuted()
        {
            // Matches by task reference, so the wrapper must still be in _tasksToSchedule; First
            // throws otherwise.
            var             taskToSchedule = _tasksToSchedule.First(t => t.Task == _currentTask.Task);

            taskToSchedule.TimesExecuted++;

            if (FinishedAllExecutions(taskToSchedule))
            {
                RemoveTaskFromScheduling(taskToSchedule);
            }
        }

        private void RemoveTaskFromScheduling(TaskToSchedule taskToSchedule)
        {
            _tasksToSchedule.Remove(taskToSchedule);
            _queue.RemoveAll(t => t.Task == taskToSchedule.Task);
        }

        /// <summary>
        /// Tasks with Executions of -1 never match, because TimesExecuted starts at 0 and only
        /// increases, so they stay scheduled.
        /// </summary>
        private static bool FinishedAllExecutions(TaskToSchedule taskToSchedule)
        {
            return taskToSchedule.TimesExecuted == taskToSchedule.Task.Executions;
        }

        #region Internal classes
        
        /// <summary>
        /// One queued run of a task: its nominal start and the time it has received, both converted
        /// to the result unit and rounded.
        /// </summary>
        private sealed class ScheduledTask
        {
            private readonly int         _precisionDigitsAfterDecimal;
            private readonly ValueWithUnit _scheduledStartTime;
            private readonly Unit        _unit;
            private          ValueWithUnit _elapsedTime;

            public ScheduledTask(ISequentialTask task, ValueWithUnit scheduledStartTime, Unit unit, int precisionDigitsAfterDecimal)
            {
                _unit = unit;
                _precisionDigitsAfterDecimal = precisionDigitsAfterDecimal;

                Task = task;
                _scheduledStartTime = scheduledStartTime;
                ElapsedTime = ValueWithUnit.Create(0, unit);
            }

            public ValueWithUnit ElapsedTime
            {
                get => _elapsedTime;
                // Rounding after every addition keeps IsDone's comparison at the configured
                // precision.
                set => _elapsedTime = value.AsUnit(_unit).Round(_precisionDigitsAfterDecimal);
            }

            public ValueWithUnit ScheduledStartTime => _scheduledStartTime.AsUnit(_unit).Round(_precisionDigitsAfterDecimal);

            public ISequentialTask Task { get; }

            /// <summary>
            /// Compares against the run time rounded the same way, so elapsed time that rounds to
            /// RunTime counts as done.
            /// </summary>
            public bool IsDone()
            {
                return ElapsedTime >= Task.RunTime.AsUnit(_unit).Round(_precisionDigitsAfterDecimal);
            }
        }

        /// <summary>
        /// Per-task state kept across cycles: when the last instance was scheduled and how many
        /// executions have finished.
        /// </summary>
        private sealed class TaskToSchedule
        {
            private readonly int         _precisionDigitsAfterDecimal;
            private readonly Unit        _unit;
            /// <summary>
            /// Null until the first instance is enqueued; that is how ShouldEnqueue and
            /// EnqueueTasksThatWantToRun choose InitialStartTime.
            /// </summary>
            private          ValueWithUnit _lastTimeScheduled;

            public TaskToSchedule(ISequentialTask task, Unit unit, int precisionDigitsAfterDecimal)
            {
                _unit = unit;
                _precisionDigitsAfterDecimal = precisionDigitsAfterDecimal;
                _lastTimeScheduled = ValueWithUnit.CreateNull(_unit);

                Task = task;
            }

            public ValueWithUnit InitialStartTime => Task.InitialStartTime;

            public ValueWithUnit LastTimeScheduled
            {
                get => _lastTimeScheduled;
                set => _lastTimeScheduled = value.AsUnit(_unit).Round(_precisionDigitsAfterDecimal);
            }

            public ISequentialTask Task { get; }
            public int TimesExecuted { get; set; }
        }

        #endregion
    }
}
