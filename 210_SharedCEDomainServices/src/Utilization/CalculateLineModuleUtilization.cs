using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Utilization;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;

namespace Shared.CE.DomainServices.Utilization
{
    /// <summary>
    /// Adds the share of every line module, taking parallel connections into account, to the
    /// running utilization.
    /// </summary>
    public sealed class CalculateLineModuleUtilization : PipeBase<IEnumerable<ExtendedLineModulePropertyContainer>, double?>
    {
        private readonly LineModuleDataProvider _provider;

        public CalculateLineModuleUtilization(LineModuleDataProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Check, if the handling has to be interrupted because of unfulfilled technical conditions resp. utilization already exceeds the limit
        /// </summary>
        /// <param name="result">previous result</param>
        /// <returns>true if the handling has to be interrupted</returns>
        protected override bool IsHandlingCompleted(double? result) => result == null;

        protected override double? HandleRequest(IEnumerable<ExtendedLineModulePropertyContainer> input, double? prevResult)
        {
            // With no line modules the previous result passes through unchanged.
            if (input is null)
            {
                return prevResult;
            }

            foreach (var line in input)
            {
                // A missing performance level is passed as -1 so the provider lookup still runs;
                // whatever it returns for that value, including null, goes into the sum.
                prevResult += _provider.GetLineModuleParallelUtilization(line.Type, line.Performance?.Level ?? (PerformanceLevel)(-1),
                    line.TypeOfConstruction, line.StandardSupplySystem, line.FrameSize, line.NumberOfParallelConnections);
            }

            return prevResult;
        }
    }
}
