/*
 * Holds the frequency-converter choices for a portfolio selection, on top of the settings kept by
 * BasePortfolioSelectionSettingsProvider, and turns them into a FreqConvPortfolioSelectionSettings
 * value. The seven converter properties are required and init-only, so they are fixed once the
 * object is built. Create reads both the inherited and the converter-specific state, and Clone
 * copies both into a new provider. Equals and GetHashCode extend the base comparison with the same
 * seven properties, so the two stay consistent.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Common.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

namespace Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation
{
    public sealed class FreqConvPortfolioSelectionSettingsProvider
        : BasePortfolioSelectionSettingsProvider, IFreqConvPortfolioSelectionSettingsProvider,
          IEquatable<FreqConvPortfolioSelectionSettingsProvider>
    {
        /// <summary>
        /// Required init-only: any object initializer, including the one in Clone, must set this
        /// and the six properties below, or it will not compile.
        /// </summary>
        public required TechnologyFieldbus Fieldbus { get; init; }
        public required PortfolioInstallation Installation { get; init; }
        public required PortfolioFcMounting Mounting { get; init; }
        public required TechnologyRegenerativeBrake RegenerativeBrake { get; init; }
        public required SafetyFunctions Safety { get; init; }
        public required TechnologyMotionControl MotionControl { get; init; }
        public required ProductCertificates Certificates { get; init; }

        /// <summary>
        /// Builds the settings from the current state on each call, so later changes to mutable
        /// inherited members show up only in settings created afterwards; the voltage data comes
        /// from the inherited GetConverterVoltageData rather than from the raw supply fields.
        /// </summary>
        public FreqConvPortfolioSelectionSettings Create()
        {
            return new FreqConvPortfolioSelectionSettings(MotorSolution,
                                                          Fieldbus,
                                                          Installation,
                                                          Mounting,
                                                          RegenerativeBrake,
                                                          Safety,
                                                          MotionControl,
                                                          SpeedControlMode,
                                                          AmbientConditions,
                                                          Certificates,
                                                          GetConverterVoltageData(),
                                                          Series);
        }

        /// <summary>
        /// AmbientConditions and AxisVoltageCalculator are copied through CloneSafe and Series
        /// through CloneList, so the clone does not share them with this instance; every other
        /// member, including the seven converter settings, is assigned as is.
        /// </summary>
        public IFreqConvPortfolioSelectionSettingsProvider Clone()
        {
            return new FreqConvPortfolioSelectionSettingsProvider
            {
                MotorSolution = MotorSolution,
                AmbientConditions = AmbientConditions.CloneSafe(),
                Series = Series.CloneList(),
                AxisVoltageCalculator = AxisVoltageCalculator.CloneSafe(),
                SpeedControlMode = SpeedControlMode,

                StandardSupplySystem = StandardSupplySystem,
                PermanentlyDivergentSupplyVoltage = PermanentlyDivergentSupplyVoltage,
                IsShortTermFluctuationEnabled = IsShortTermFluctuationEnabled,

                Fieldbus = Fieldbus,
                Installation = Installation,
                Mounting = Mounting,
                RegenerativeBrake = RegenerativeBrake,
                Safety = Safety,
                MotionControl = MotionControl,
                Certificates = Certificates
            };
        }

        #region IEquatable

        public override bool Equals(object? obj)
        {
            // An argument of another type becomes null here, so the typed overload returns false.
            return Equals(obj as FreqConvPortfolioSelectionSettingsProvider);
        }

        /// <summary>
        /// Equal only when the inherited settings match and all seven converter properties compare
        /// equal with ==; a property added to this class must also be added here and in
        /// GetHashCode.
        /// </summary>
        public bool Equals(FreqConvPortfolioSelectionSettingsProvider? other)
        {
            return other != null &&
                   base.Equals(other) &&
                   Fieldbus == other.Fieldbus &&
                   Installation == other.Installation &&
                   Mounting == other.Mounting &&
                   RegenerativeBrake == other.RegenerativeBrake &&
                   Safety == other.Safety &&
                   MotionControl == other.MotionControl &&
                   Certificates == other.Certificates;
        }

        #endregion

        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            // Folding in the base hash keeps the rule that equal objects hash equally, because
            // Equals also requires base.Equals to be true.
            hashCode.Add(base.GetHashCode());
            hashCode.Add(Fieldbus);
            hashCode.Add(Installation);
            hashCode.Add(Mounting);
            hashCode.Add(RegenerativeBrake);
            hashCode.Add(Safety);
            hashCode.Add(MotionControl);
            hashCode.Add(Certificates);

            return hashCode.ToHashCode();
        }
    }
}
