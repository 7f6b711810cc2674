using System.Threading;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons.Enums;

using Shared.Axis.DomainServices;

using Shared.Converter.DomainServices.Interfaces;


namespace Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage
{
    /// <summary>
    /// This service job handles the logic for calculating axis voltages.
    /// </summary>
    public class CalculateAxisVoltageServiceJob : ServiceJobExBase<CalculateAxisVoltageInput, CalculateAxisVoltageResult>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage.CalculateAxisVoltageServiceJob" /> class.
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure instance that provides generic functions needed by this sevice job.</param>
        public CalculateAxisVoltageServiceJob(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure)
        {
        }

        /// <inheritdoc />
        public override CalculateAxisVoltageResult Execute(CalculateAxisVoltageInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // The calculator is built from the supply and undervoltage values, so the nominal
            // DC-link voltage depends on both inputs.
            var voltageCalculator = new DcLinkVoltageCalculator(input.SuplyVoltage, input.UnderVoltage);
            // The nominal value is always computed for the line drive type, whatever axis this
            // input describes.
            var nominalVoltage    = voltageCalculator.CalculateDcLinkVoltage(AxisDriveType.MultiAxis, input.LineModuleType, input.RegulationMode);
            // The fluctuation voltage comes from the undervoltage, not the supply voltage, scaled
            // by the given percentage.
            var fluctuationVoltage = VoltageCalculatorForFluctuation.CalculateFluctuationVoltage(input.UnderVoltage, input.FluctuationPercent);
            // The DC-link fluctuation is derived from the fluctuation voltage of the previous
            // step, so that step must run first.
            var dcFluctuationVoltage = VoltageCalculatorForFluctuation.CalculateDcLinkFluctuationVoltage(fluctuationVoltage, input.RegulationMode, input.LineModuleType);
            // The three values are passed in this order: nominal, fluctuation, then DC-link
            // fluctuation.
            var result             = new CalculateAxisVoltageResult(nominalVoltage, fluctuationVoltage, dcFluctuationVoltage);

            return result;
        }
    }
}
