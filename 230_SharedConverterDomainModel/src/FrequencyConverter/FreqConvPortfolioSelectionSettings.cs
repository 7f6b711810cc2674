/*
 * Holds the frequency converter choices a portfolio selection is made with. Seven values are
 * stored here: fieldbus, installation, mounting, regenerative brake, safety, motion control and
 * certificates. Motor solution, ambient conditions, voltage data, series and speed control mode go
 * to BasePortfolioSelectionSettings. All values are set once in the constructor and only read
 * afterwards, so changing a choice means building a new instance, for example with
 * FreqConvPortfolioSelectionSettingsBuilder. Clone rebuilds the object through the same
 * constructor. Equals and GetHashCode combine the base class comparison with the seven values kept
 * here.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;
using System.Collections.Generic;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <inheritdoc />
    public class FreqConvPortfolioSelectionSettings : BasePortfolioSelectionSettings, ICloneable<FreqConvPortfolioSelectionSettings>
    {
        /// <inheritdoc />
        [Newtonsoft.Json.JsonConstructor]
        public FreqConvPortfolioSelectionSettings(MotorSolution motorSolution,
                                                TechnologyFieldbus fieldbusInterface,
                                                PortfolioInstallation installation,
                                                PortfolioFcMounting mounting,
                                                TechnologyRegenerativeBrake regenerativeBrake,
                                                SafetyFunctions safety,
                                                TechnologyMotionControl motionControl,
                                                TechnologySpeedControlMode speedControlMode,
                                                AmbientConditions freqConvAmbientConditions,
                                                ProductCertificates certificates,
                                                ConverterVoltageData freqConvVoltageData,
                                                IReadOnlyList<int> freqConvSeries) : base(motorSolution, freqConvAmbientConditions, freqConvVoltageData, freqConvSeries, speedControlMode)
        {
            // Only the seven values not handed to the base constructor are stored here. Because of
            // the JsonConstructor attribute, Newtonsoft.Json uses this constructor when
            // deserializing and fills each parameter from the JSON property with the matching
            // name.
            Fieldbus = fieldbusInterface;
            Installation = installation;
            Mounting = mounting;
            RegenerativeBrake = regenerativeBrake;
            Safety = safety;
            MotionControl = motionControl;
            Certificates = certificates;
        }

        /// <inheritdoc />
        public TechnologyFieldbus Fieldbus { get; }

        /// <inheritdoc />
        public PortfolioInstallation Installation { get; }

        /// <inheritdoc />
        public PortfolioFcMounting Mounting { get; }

        /// <inheritdoc />
        public TechnologyRegenerativeBrake RegenerativeBrake { get; }

        /// <inheritdoc />
        public SafetyFunctions Safety { get; }

        /// <inheritdoc />
        public TechnologyMotionControl MotionControl { get; }

        /// <inheritdoc />
        public ProductCertificates Certificates { get; }

        /// <inheritdoc />
        public new FreqConvPortfolioSelectionSettings Clone()
        {
            // The new modifier hides the base Clone, so a call through a
            // BasePortfolioSelectionSettings reference does not reach this method. Ambient
            // conditions and voltage data go through ?.Clone(), so a null stays null. The series
            // list goes through CloneList, and every other value is passed to the constructor as
            // it is.
            return new FreqConvPortfolioSelectionSettings(MotorSolution,
                                                        Fieldbus,
                                                        Installation,
                                                        Mounting,
                                                        RegenerativeBrake,
                                                        Safety,
                                                        MotionControl,
                                                        SpeedControlMode,
                                                        AmbientConditions?.Clone(),
                                                        Certificates,
                                                        ConverterVoltageData?.Clone(),
                                                        Series.CloneList());
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any other type fails here, including a plain base settings object, even if it holds
            // the same values.
            if (!(obj is FreqConvPortfolioSelectionSettings compareSettings))
            {
                return false;
            }

            // base.Equals checks the values held by the base class first. The && chain returns
            // false at the first value that differs.
            return base.Equals(compareSettings) &&
                   Fieldbus == compareSettings.Fieldbus &&
                   Installation == compareSettings.Installation &&
                   Mounting == compareSettings.Mounting &&
                   RegenerativeBrake == compareSettings.RegenerativeBrake &&
                   Safety == compareSettings.Safety &&
                   MotionControl == compareSettings.MotionControl &&
                   Certificates == compareSettings.Certificates;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Adds the base hash and then the same seven values that Equals compares, in the same
            // order, so equal instances produce equal hashes as long as the base class follows the
            // same rule.
            var hashCode = new System.HashCode();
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
