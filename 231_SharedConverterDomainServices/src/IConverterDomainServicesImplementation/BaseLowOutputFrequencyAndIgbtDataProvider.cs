/*
 * Base provider that gathers the motor operating points and the derating data for low output
 * frequency and IGBT derating used in converter dimensioning. Motor queries go through the
 * injected motor data, using voltages from the converter data provider or from the caller.
 * Subclasses supply the two lookups keyed by IGBT type, plus Clone. The gathering method adds each
 * part only when its dimensioning flag asks for it, and otherwise fills in null or an empty list.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Common.DomainModel;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.IConverterDomainServicesImplementation
{
    public abstract class BaseLowOutputFrequencyAndIgbtDataProvider : ILowOutputFrequencyAndIgbtDataProvider
    {
        /// <summary>
        /// Fields are set once by the constructor and used by both public methods.
        /// </summary>
        protected readonly IConverterDataProvider ConverterData;
        protected readonly IMotorData4ConverterDimensioning MotorData;
        /// <summary>
        /// Lookups by IGBT type that subclasses implement. They are called only when the matching
        /// dimensioning flag is set.
        /// </summary>
        protected abstract IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType);
        protected abstract IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType);

        public abstract ILowOutputFrequencyAndIgbtDataProvider Clone();

        protected BaseLowOutputFrequencyAndIgbtDataProvider(IConverterDataProvider converterData, IMotorData4ConverterDimensioning motorData)
        {
            ConverterData = converterData;
            MotorData = motorData;
        }

        public MotorCurrentsForConverterDimensioning GetMotorCurrents(int seriesId)
        {
            // Gets the terminal and DC link voltages for the series first, because the motor
            // currents are worked out for those voltages. The call passes CancellationToken.None,
            // so it cannot be cancelled.
            CalculatedVoltages motorVoltages = ConverterData.GetVoltagesForConverterSeriesId(seriesId);
            return MotorData.GetMotorCurrentsForTerminalVoltage(motorVoltages.TerminalVoltage, seriesId, motorVoltages.DcLinkVoltage, CancellationToken.None);
        }

        public LowOutputFrequencyAndIgbtData
            GetLowOutputFrequencyAndIgbtData(int seriesId, int igbtType, DimensioningSpecifications dimSpecs, CalculatedVoltages motorVoltages)
        {
            // Returns null when no voltages are given, or when neither low-output-frequency flag
            // is true. A null dimSpecs also ends here, because the null-conditional access yields
            // null, which is not true.
            if (motorVoltages is null ||
                (dimSpecs?.ConsiderLowOutputFrequencyForNotLoadCycle != true &&
                 dimSpecs?.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle != true))
            {
                return null;
            }

            (double p1, double p2)? overloadPoint = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                ? MotorData.GetFrequencyAtOverloadPoint(
                    motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, seriesId)
                : null;
            // The overload point and both point lists are asked of the motor only for the
            // non-load-cycle case. Otherwise the overload point is null and the lists are empty,
            // so consumers can loop over the lists without null checks.
            IList<(double p1, double p2)> baseLoadPoints = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                ? MotorData.GetFrequencyAtAdditionalBaseLoadPoints(
                    motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, seriesId)
                : new List<(double p1, double p2)>();
            IList<(double p1, double p2)> additionalOverloadPoints = dimSpecs.ConsiderLowOutputFrequencyForNotLoadCycle
                ? MotorData.GetFrequencyAtAdditionalOverloadPoints(
                    motorVoltages.TerminalVoltage, motorVoltages.DcLinkVoltage, seriesId)
                : new List<(double p1, double p2)>();
            // Controlled by ConsiderLowOutputFrequency, a flag separate from the two checked
            // above. The derating table can therefore be empty even when the motor points were
            // requested.
            IReadOnlyList<LowOutputFrequencyDeratingData> lowOutputFrequencyDeratingData = dimSpecs.ConsiderLowOutputFrequency
                ? GetLowOutputFrequencyDeratingByIgbtType(igbtType)
                : new List<LowOutputFrequencyDeratingData>();

            // IGBT derating curves are looked up only for the load-cycle flag; otherwise they stay
            // null.
            var igbtDeratingCurves = dimSpecs.ConsiderLowOutputFrequencyOrIgbtDeratingForLoadCycle
                ? GetIgbtDeratingCurvesByType(igbtType)
                : null;

            var lowOutputFrequencyAndIgbtData = new LowOutputFrequencyAndIgbtData()
            {
                OverloadPoint = overloadPoint,
                BaseLoadPoints = baseLoadPoints,
                AdditionalOverloadPoints = additionalOverloadPoints,
                LowOutputFrequencyDeratingData = lowOutputFrequencyDeratingData,
                IgbtDeratingCurves = igbtDeratingCurves
            };

            return lowOutputFrequencyAndIgbtData;
        }
    }
}
