/*
 * Computes DC-link capacitance totals as a queued service job. It gathers one capacitance per axis
 * from the motor module data, the line module capacitance multiplied by the number of parallel
 * connections, and one capacitance per braking module. It then hands all three groups to
 * TotalCapacitanceCalculations. The result carries both the computed totals and the per-axis
 * dictionary.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.DCLink.DomainServices;
using System.Linq;
using System.Threading;

namespace Shared.DCLink.ApplicationServices.VS_CalculateTotalCapacitance
{
    /// <remarks>
    /// VS stands for 'Value Service'
    /// </remarks>
    public class VS_CalculateTotalCapacitance
        : ServiceBase<CalculateTotalCapacitanceInput, CalculateTotalCapacitanceResult>, IVS_CalculateTotalCapacitance
    {
        private const int MaxRequestTableSize = 25;

        public VS_CalculateTotalCapacitance(IServiceInfrastructure serviceInfrastructure)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
        { }

        protected override CalculateTotalCapacitanceResult JobFunction(CalculateTotalCapacitanceInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            if (input == null)
                return new CalculateTotalCapacitanceResult(null, null);
            
            // Axes with no motor module data or no capacitance count as 0, so the dictionary has
            // one entry for every axis id.
            var driveModules = input.AxisIds.ToDictionary(x=>x, x=>input.MotorModuleData.GetValueOrDefault(x)?.GetDcLinkCapacitance()?.Value ?? 0);
            // Null when the line module data, its capacitance or the connection count is missing,
            // and then treated as 0 below. A capacitance of 2 with 3 parallel connections gives 6.
            var linePowerModule = input?.LineModuleData?.DcLinkCapacitance?.Value * input?.NumberOfParallelConnections;
            
            var energyBackConsumptions = input?.BrakingModuleIds.Select(x => input.BrakingModuleData?.GetDcLinkCapacitance(x)?.Value ?? 0.0).ToList();

            // Cancellation is checked only here, after all inputs are collected and before the
            // total is calculated.
            cancelToken.ThrowIfCancellationRequested();

            return new CalculateTotalCapacitanceResult(TotalCapacitanceCalculations.CalculateTotalCapacitanceValues(driveModules.Select(x=>x.Value), [linePowerModule ?? 0], energyBackConsumptions), driveModules);
        }
    }
}
