/*
 * Collects portfolio selection values one at a time and turns them into an immutable
 * FreqConvPortfolioSelectionSettings. Each With method overwrites one field and returns the same
 * builder, so calls can be chained in any order. If a method is called twice, only the last value
 * is kept. Build reads the fields as they are at that moment and does not reset them, so one
 * builder can produce several settings objects that differ only in what was changed between the
 * calls.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.DomainModel.FrequencyConverter
{
    /// <summary>
    /// No validation happens here: a value that is never set reaches the settings constructor as
    /// its default.
    /// </summary>
    public class FreqConvPortfolioSelectionSettingsBuilder
    {
        private MotorSolution _motorSolution;
        private TechnologyFieldbus _fieldbus;
        /// <summary>
        /// Installation and mounting start from explicit defaults, so calling Build without
        /// WithInstallation or WithMounting still gives CentralCabinetMounted and Irrelevant. Every
        /// other field keeps its type's default until its With method is called.
        /// </summary>
        private PortfolioInstallation _installation = PortfolioInstallation.CentralCabinetMounted;
        private PortfolioFcMounting _mounting = PortfolioFcMounting.Irrelevant;
        private TechnologyRegenerativeBrake _regenerativeBrake;
        private SafetyFunctions _safety;
        private TechnologyMotionControl _motionControl;
        private TechnologySpeedControlMode _speedControlMode;

        private AmbientConditions _freqConvAmbientConditions;
        private ConverterVoltageData _freqConvVoltageData;
        private ProductCertificates _certificates;

        private IReadOnlyList<int> _freqConvSeries;

        public FreqConvPortfolioSelectionSettings Build()
        {
            // Arguments follow the constructor's parameter order, in which certificates come
            // before voltage data, not the order the fields are declared in.
            return new FreqConvPortfolioSelectionSettings(
                _motorSolution,
                _fieldbus,
                _installation,
                _mounting,
                _regenerativeBrake,
                _safety,
                _motionControl,
                _speedControlMode,
                _freqConvAmbientConditions,
                _certificates,
                _freqConvVoltageData,
                _freqConvSeries);
        }


        public FreqConvPortfolioSelectionSettingsBuilder WithMotorSolution(MotorSolution motorSolution)
        {
            // The value is stored as given, null included, and replaces any earlier one.
            _motorSolution = motorSolution;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithFieldBus(TechnologyFieldbus fieldbus)
        {
            _fieldbus = fieldbus;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithInstallation(PortfolioInstallation intallation)
        {
            _installation = intallation;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithMounting(PortfolioFcMounting mounting)
        {
            _mounting = mounting;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithRegenerativeBrake(TechnologyRegenerativeBrake regenerativeBrake)
        {
            _regenerativeBrake = regenerativeBrake;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithSafety(SafetyFunctions safetyFunction)
        {
            _safety = safetyFunction;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithMotionControl(TechnologyMotionControl motionControl)
        {
            _motionControl = motionControl;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithSpeedControlMode(TechnologySpeedControlMode speedControlMode)
        {
            _speedControlMode = speedControlMode;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithFreqConvAmbientConditions(AmbientConditions freqConvAmbientConditions)
        {
            _freqConvAmbientConditions = freqConvAmbientConditions;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithFreqConvVoltageData(ConverterVoltageData freqConvVoltageData)
        {
            _freqConvVoltageData = freqConvVoltageData;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithProductCertificates(ProductCertificates productCertificates)
        {
            _certificates = productCertificates;
            return this;
        }

        public FreqConvPortfolioSelectionSettingsBuilder WithFreqConvSeries(IReadOnlyList<int> freqConvSeries)
        {
            // The list reference itself is stored; no copy is made here.
            _freqConvSeries = freqConvSeries;
            return this;
        }

    }
}
