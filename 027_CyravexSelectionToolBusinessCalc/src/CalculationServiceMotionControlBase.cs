/*
 * Builds the result tables for a device's motion-control and failsafe limits: the CPU load sum and
 * its breakdown, motion processing time, motion credits and safety reaction times. Each
 * calculation method asks CpuLoadCalculatorFactory for a new load calculator for the given device
 * and solution graph. It fills a DataTable whose first cell is a text id flagged IsTextId and
 * whose other cells hold values, then returns it either wrapped in a CalculationResult or as a
 * bare DataTable for the detailed view. Most methods return the table with headers only when the
 * calculator has no CpuMlfb. The extended failsafe runtime is read under a five-second timeout and
 * replaced by an invalid-calculation text when it does not finish or is not valid.
 */
using System;
using System.Data;
using System.Linq;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation
{
    /// <summary>
    /// Abstract base whose protected helpers derived calculation services call, one helper per
    /// limit row or detailed table.
    /// </summary>
    public abstract class CalculationServiceMotionControlBase : CalculationServiceBase
    {
        /// <summary>
        /// Consulted only by CalculateDetailedLoadPercentages, to decide whether the motion and
        /// failsafe rows appear.
        /// </summary>
        private readonly MotionControlService _motionControlHelper;
        /// <summary>
        /// Every helper calls this factory again, so each calculation works on its own calculator
        /// and no calculator state carries over between calls.
        /// </summary>
        protected ICpuLoadCalculatorFactory CpuLoadCalculatorFactory { get; }

        protected CalculationServiceMotionControlBase(IProductService productService, ICpuLoadCalculatorFactory cpuLoadCalculatorFactory, IMotionControlAccessorProvider accessorProvider) : base(productService)
        {
            CpuLoadCalculatorFactory = cpuLoadCalculatorFactory;
            _motionControlHelper = new MotionControlService(accessorProvider);
        }

        protected CalculationResult CalculateMotionCpuLoadSum(Device device, ISolutionGraph solutionGraph)
        {
            // Two columns: the row's text id and its load value.
            string[] columns = { "Limits.MotionCpuLoad.Typic.Load", "Limits.MotionCpuLoad.Typic" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            // The three percentages are summed first and rounded once to whole numbers. For
            // example, 12.4 + 3.3 + 1.1 = 16.8 becomes 17, while the detailed breakdown rounds
            // each part separately to 12, 3 and 1.
            var motionCpuLoadSum = ((loadCalculator.MotionControlLoadPercentage() + loadCalculator.FailsafeLoadPercentage() + loadCalculator.CommunicationLoadPercentage()).Round(0));
            var motionCpuLoadSumHeader =
                ValueWithUnit.Create("Limits.Motion.Sum", Unit.String);
            // The header cell is flagged IsTextId so it is handled as a text id, while the second
            // cell carries the numeric sum.
            data.Rows.Add(new CalculationResult(motionCpuLoadSumHeader) { IsTextId = true }, new CalculationResult(motionCpuLoadSum));
            return new CalculationResult(data);
        }

        protected CalculationResult CalculateMotionProcessingTime(Device device, ISolutionGraph solutionGraph)
        {
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            // Returns a single value rather than a table: the motion runtime converted to
            // milliseconds and rounded to three decimals.
            return new CalculationResult(loadCalculator.MotionControlRuntime().AsUnit(Unit.MilliSecond).Round(3));
        }

        protected CalculationResult CalculateCycleTimesSelectionCriteria()
        {
            // A one-column table with one text row that shows the selection-criteria text.
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(1, "Limits.ColumnHeader.Empty");
            var motionCpuLoadSumHeader =
                ValueWithUnit.Create("CycleTimes.SelectionCriteria.Value", Unit.String);
            data.Rows.Add(new CalculationResult(motionCpuLoadSumHeader) { IsTextId = true });
            return new CalculationResult(data);
        }

        protected DataTable CalculateDetailedCycleTimesSelectionCriteria()
        {
            // Detailed counterpart: two headed columns and no rows.
            return DetailedCalculationHelper.GetEmptyDataTableWithColumns(2, "  ", "Limits.ColumnHeader.Empty");
        }

        protected CalculationResult CalculatedFailsafeRuntime(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.SafetyReactionTime.Unit" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            // Without a CPU article number there is nothing to compute, so the headed but empty
            // table is returned.
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return new CalculationResult(data);
            }
            var failsafeRuntime = loadCalculator.FailsafeRuntime();
            var safetyReactionRuntimeHeader =
                ValueWithUnit.Create("Limits.SafetyReactionRuntime", Unit.String);
            data.Rows.Add(new CalculationResult(safetyReactionRuntimeHeader) { IsTextId = true }, new CalculationResult(failsafeRuntime));
            return new CalculationResult(data);
        }

        protected DataTable CalculatedDetailedFailsafeRuntime(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.SafetyReactionTime.Unit" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return data;
            }

            // The maximum reaction time is added only when the CalculationModel property text
            // equals the IOConfiguration value. A missing property gives null through ?. and
            // leaves the table with headers only.
            if (device.GetProperty("CalculationModel")?.ToString() == "CalculationModel.IOConfiguration")
            {
                var safetyReactionRuntimeMax = loadCalculator.FailsafeReactionTimeMax();
                var safetyReactionTimeHeader = ValueWithUnit.Create("Limits.SafetyReactionTime.Max", Unit.String);
                data.Rows.Add(new CalculationResult(safetyReactionTimeHeader) { IsTextId = true }, new CalculationResult(safetyReactionRuntimeMax));
            }

            return data;
        }
        
        protected CalculationResult CalculatedFailsafeExtendedRuntime(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.SafetyReactionTime.Unit" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return new CalculationResult(data);
            }
            return CreateFailsafeExtendedRuntimeTable(loadCalculator, data);
        }

        private CalculationResult CreateFailsafeExtendedRuntimeTable(ICpuLoadCalculator calculator, DataTable data)
        {
            // Stays null unless the timed action gets as far as assigning the task. The value
            // starts as a null seconds value.
            LoadCalculatorTaskWrapper<ValueWithUnit> failsafeTask = null;
            ValueWithUnit failsafeExtendedRuntime = ValueWithUnit.CreateNull(Unit.Second);

            // A true result means the five-second delay finished first. Clearing failsafeTask then
            // sends the flow into the invalid-calculation branch below.
            if(RunWithTimeout(() => 
            { 
                failsafeTask = calculator.FailsafeExtendedRuntime();
                failsafeExtendedRuntime = failsafeTask.Result;
            }, 5))
            {
                failsafeTask = null;
            }

            var safetyReactionHeader = ValueWithUnit.Create("Limits.SafetyReactionRuntime", Unit.String);

            // Covers a timeout, an action that failed before it assigned the task, and a task that
            // finished but reports an invalid result.
            if (failsafeTask == null || !failsafeTask.IsResultValid)
            {
                // The value cell is replaced by a text id, so both cells of this row carry
                // IsTextId.
                failsafeExtendedRuntime = ValueWithUnit.Create("Limits.SafetyReactionTime.InvalidCalculation", Unit.String);
                data.Rows.Add(new CalculationResult(safetyReactionHeader) { IsTextId = true }, new CalculationResult(failsafeExtendedRuntime) { IsTextId = true });
                return new CalculationResult(data);
            }
            data.Rows.Add(new CalculationResult(safetyReactionHeader) { IsTextId = true }, new CalculationResult(failsafeExtendedRuntime));
            return new CalculationResult(data);

        }

        /// <summary>
        /// Runs the action on the thread pool and races it against a delay of timeoutInSeconds. It
        /// blocks the caller until one of the two finishes and returns true only when the delay
        /// won. Any exception raised while waiting gives false.
        /// </summary>
        private bool RunWithTimeout(Action action, int timeoutInSeconds)
        {
            try
            {
                var delayTask = System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(timeoutInSeconds));
                var delayTaskFactory = new System.Threading.Tasks.TaskFactory();
                // ContinueWhenAny hands the first completed task to the continuation. A faulted
                // action task also counts as completed, so an action that throws yields false
                // rather than a timeout.
                var completedFirstTask = delayTaskFactory.ContinueWhenAny(
                new[]
                {   System.Threading.Tasks.Task.Run(action),
                    delayTask
                },
                finishedTask => {
                    // Comparing by reference to delayTask tells which task completed first.
                    if(finishedTask == delayTask)
                    {
                        //Timeout before task finished
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });
                // Waits for the continuation, at most about the timeout length, before its boolean
                // is read.
                completedFirstTask.Wait();
                return completedFirstTask.Result;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Detailed counterpart of the extended runtime. Here the maximum reaction time is read
        /// directly through Result, with no timeout around it.
        /// </summary>
        protected DataTable CalculatedDetailedFailsafeExtendedRuntime(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.SafetyReactionTime.Unit" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return data;
            }

            // Same CalculationModel condition as in CalculatedDetailedFailsafeRuntime: other
            // models get the headed table with no rows.
            if (device.GetProperty("CalculationModel")?.ToString() == "CalculationModel.IOConfiguration")
            {
                var safetyReactionRuntimeMaxTask = loadCalculator.FailsafeExtendedReactionTimeMax();
                var safetyReactionRuntimeMax = safetyReactionRuntimeMaxTask.Result;
                var safetyReactionTimeHeader = ValueWithUnit.Create("Limits.SafetyReactionTime.Max", Unit.String);
                // An invalid result is shown as an invalid-calculation text id in place of the
                // number.
                if (!safetyReactionRuntimeMaxTask.IsResultValid)
                {
                    var safetyReactionRuntimeMaxInvalid = ValueWithUnit.Create("Limits.SafetyReactionTime.InvalidCalculation", Unit.String);
                    data.Rows.Add(new CalculationResult(safetyReactionTimeHeader) { IsTextId = true }, new CalculationResult(safetyReactionRuntimeMaxInvalid) { IsTextId = true });
                }
                else
                {
                    data.Rows.Add(new CalculationResult(safetyReactionTimeHeader) { IsTextId = true }, new CalculationResult(safetyReactionRuntimeMax));
                }
                
            }

            return data;
        }
        /// <summary>
        /// One summary row: standard motion-control credits used versus the maximum available,
        /// under the three headed columns.
        /// </summary>
        protected CalculationResult CalculateMotionResourcesSum(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.Motion.Projected", "Limits.Motion.Available" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return new CalculationResult(data);
            }
            var motionControlCreditsProjected = loadCalculator.MotionControlCreditsStandardUsed();
            var motionControlCreditsAvailable = loadCalculator.MotionControlCreditsStandardMax();
            var motionResourcesSumHeader =
                ValueWithUnit.Create("Limits.Motion.Sum", Unit.String);
            data.Rows.Add(new CalculationResult(motionResourcesSumHeader) { IsTextId = true }, new CalculationResult(motionControlCreditsProjected),
                new CalculationResult(motionControlCreditsAvailable));
            return new CalculationResult(data);
        }

        /// <summary>
        /// Same layout as CalculateMotionResourcesSum, but with the extended credits used and their
        /// maximum.
        /// </summary>
        protected CalculationResult CalculateMotionExtendedResourcesSum(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.Motion.Projected", "Limits.Motion.Available" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return new CalculationResult(data);
            }
            var motionControlCreditsProjected = loadCalculator.MotionControlCreditsExtendedUsed();
            var motionControlCreditsAvailable = loadCalculator.MotionControlCreditsExtendedMax();
            var motionResourcesSumHeader =
                ValueWithUnit.Create("Limits.Motion.Sum", Unit.String);
            data.Rows.Add(new CalculationResult(motionResourcesSumHeader) { IsTextId = true }, new CalculationResult(motionControlCreditsProjected),
                new CalculationResult(motionControlCreditsAvailable));
            return new CalculationResult(data);
        }


        /// <summary>
        /// One row per technology. The available cell is left as a null string value because the
        /// maximum appears only in the summary row.
        /// </summary>
        protected DataTable CalculateDetailedMotionResources(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.Motion.Projected", "Limits.Motion.Available" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return data;
            }

            var credits = loadCalculator.MotionControlCreditsStandardPerTechnology();
            foreach (var credit in credits)
            {
                var textId = ValueWithUnit.Create(credit.Id, Unit.String);
                // Projected credits are count times cost. For example, 3 items at a credit cost of
                // 2 give 6.
                var projected = new CalculationResult(credit.Count * credit.CreditCost);
                data.Rows.Add(new CalculationResult(textId) { IsTextId = true }, projected, new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }
            return data;
        }

        protected DataTable CalculateDetailedMotionExtendedResources(Device device, ISolutionGraph solutionGraph)
        {
            string[] columns = { "Limits.ModuleDescription", "Limits.Motion.Projected", "Limits.Motion.Available" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                return data;
            }

            // Extended counterpart of CalculateDetailedMotionResources, built row by row the same
            // way.
            var credits = loadCalculator.MotionControlCreditsExtendedPerTechnology();
            foreach (var credit in credits)
            {
                var textId = ValueWithUnit.Create(credit.Id, Unit.String);
                var projected = new CalculationResult(credit.Count * credit.CreditCost);
                data.Rows.Add(new CalculationResult(textId) { IsTextId = true }, projected, new CalculationResult(ValueWithUnit.CreateNull(Unit.String)));
            }
            return data;
        }

        protected DataTable CalculateDetailedLoadPercentages(Device device, ISolutionGraph solutionGraph)
        {
            var loadCalculator = CpuLoadCalculatorFactory.CreateLoadCalculator(device, solutionGraph);
            if (string.IsNullOrEmpty(loadCalculator.CpuMlfb))
            {
                // Unlike the other helpers, this returns a table without any columns when there is
                // no CPU article number.
                return new DataTable();
            }

            var cpuLoads = loadCalculator.LoadPercentages();
            string[] columns = { "Limits.MotionCpuLoad.Typic.Load", "Limits.MotionCpuLoad.Typic" };
            var data = DetailedCalculationHelper.GetEmptyDataTableWithColumns(columns.Length, columns);

            //Motiontypes
            if (_motionControlHelper.IsMotionEnabled(device))
            {
                // The motion row appears only when the helper reports motion enabled for the
                // device. Its value is rounded to whole percent.
                var textId = new CalculationResult(ValueWithUnit.Create("Limits.Motion", Unit.String)) { IsTextId = true };
                var loadPercentage = new CalculationResult(cpuLoads.MotionControlLoadPercentage.Round(0));
                data.Rows.Add(textId, loadPercentage);
            }

            //Failsafe
            if (_motionControlHelper.IsFailsafeEnabled(device))
            {
                // The failsafe row likewise depends on the failsafe flag from the helper.
                var textId = new CalculationResult(ValueWithUnit.Create("Limits.Failsafe", Unit.String)) { IsTextId = true };
                var loadPercentage = new CalculationResult(cpuLoads.FailsafeLoadPercentage.Round(0));
                data.Rows.Add(textId, loadPercentage);
            }

            //Communication
            var communicationTextId = new CalculationResult(ValueWithUnit.Create("Limits.Motion.Communictation", Unit.String)) { IsTextId = true };
            // The communication row is always added whenever a CPU article number exists, so the
            // table has at least this row.
            var communicationLoadPercentage = new CalculationResult(cpuLoads.CommunicationLoadPercentage.Round(0));
            data.Rows.Add(communicationTextId, communicationLoadPercentage);

            return data;
        }

        protected CalculationResult CalculateSafetyReactionTime(Device device, ISolutionGraph solutionGraph)
        {
            // Takes the first module in all plugged racks that belongs to the "Cpu" or "ImWithCpu"
            // article group. If none is found, an empty string is passed to the analyzer.
            var cpuMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
                                .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")
                                                       || ProductService.IsMemberOfArticleGroup(module.Mlfb, "ImWithCpu"))
                                ?.Mlfb ?? string.Empty;
            // Reaction-time data comes from a failsafe analyzer created for the solution graph,
            // not from the load calculator the other helpers use.
            var safetyReactionTime = CpuLoadCalculatorFactory.CreateFailsafeAnalyzer(solutionGraph).TimingData(device, cpuMlfb);

            // Converting the timing data into the result table is left to
            // LimitsHelperFailsafeReactionTime.
            return new CalculationResult(LimitsHelperFailsafeReactionTime.CreateDataTableFrom(safetyReactionTime));
        }

        protected DataTable CalculateDetailedSafetyReactionTime(Device device, ISolutionGraph solutionGraph)
        {
            // Same CPU lookup as in CalculateSafetyReactionTime.
            var cpuMlfb = device.GetArticlesAllPluggedInRacks<Module>(solutionGraph)
                              .FirstOrDefault(module => ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu")
                                                     || ProductService.IsMemberOfArticleGroup(module.Mlfb, "ImWithCpu"))
                              ?.Mlfb ?? string.Empty;
            var safetyReactionTime = CpuLoadCalculatorFactory.CreateFailsafeAnalyzer(solutionGraph).TimingData(device, cpuMlfb);

            // The detailed table also receives FeatureService from the base class, which the
            // summary table does not.
            return LimitsHelperFailsafeReactionTime.CreateDetailedDataTableFrom(safetyReactionTime,FeatureService);
        }
    }
}
