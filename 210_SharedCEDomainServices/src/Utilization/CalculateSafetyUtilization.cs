using Shared.CE.DomainModel.Utilization;
using Shared.Common.DomainServices.Commons.Pipeline;
using System.Linq;

namespace Shared.CE.DomainServices.Utilization
{
    /// <summary>
    /// Adds the safety share per control mode to the running utilization.
    /// </summary>
    public class CalculateSafetyUtilization : PipeBase<IEnumerable<ExtendedAxisPropertyContainer>, double?>
    {
        private readonly SafetyDataProvider _provider;

        public CalculateSafetyUtilization(SafetyDataProvider safetyDataProvider)
        {
            _provider = safetyDataProvider;
        }

        /// <summary>
        /// Check, if the handling has to be interrupted because of unfulfilled technical conditions resp. utilization already exceeds the limit
        /// </summary>
        /// <param name="result">previous result</param>
        /// <returns>true if the handling has to be interrupted</returns>
        protected override bool IsHandlingCompleted(double? result) => result == null;

        protected override double? HandleRequest(IEnumerable<ExtendedAxisPropertyContainer> input, double? prevResult)
        {
            prevResult += CalculateUtilization(input);

            return prevResult;
        }

        private double? CalculateUtilization(IEnumerable<ExtendedAxisPropertyContainer> assignedAxes)
        {
            var utilization = 0.0;

            // Within each control mode the values are sorted by First, highest first, so the most
            // expensive axis is counted with its full First value.
            foreach (var modeGroup in assignedAxes.GroupBy(x => x.ControlMode)
                .ToDictionary(x => x.Key, x => x.Select(y => _provider.GetSafetyUtilization(y.ControlMode, y.Performance.Level, y.SafetyCategory)).OrderByDescending(y => y?.First)))
            {
                // Every other axis in the mode adds only its Nth value, e.g. First values 5 and 3
                // with Nth 1 give 5 + 1.
                utilization += modeGroup.Value.First().First;
                utilization += modeGroup.Value.Skip(1).Sum(x => x.Nth);
            }

            return utilization * _provider.UtilizationFactor;
        }
    }
}
