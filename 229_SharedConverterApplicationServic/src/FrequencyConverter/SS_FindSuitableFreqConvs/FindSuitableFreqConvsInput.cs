/*
 * Collects what the frequency converter search needs into one object. The base class keeps the
 * axis data, motor data and dimensioning specifications, and this class adds filter settings,
 * converter data, control mode and simple load currents. Clone gives the copy its own filter
 * settings, motor data, specifications and load currents. Equals and the hash build on the base
 * class's results and add the four members declared here.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Converter.ApplicationServices.Common.SS_FindSuitableSolutions;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindSuitableFreqConvs
{
    /// <summary>
    /// Input for the frequency converter search: filter settings, motor data, axis data (IAxisDataForFC gives the
    /// portfolio settings), converter data, dimensioning specifications, the selected control mode and the simple load
    /// currents used when no motor is selected. The axis and converter data providers are shared by reference in clones.
    /// </summary>
    public class FindSuitableFreqConvsInput : BaseInput, ICloneable<FindSuitableFreqConvsInput>
    {
        /// <summary>
        /// Axis data, motor data and dimensioning specifications go to the base constructor. The
        /// base takes them in a different order than this constructor's parameter list.
        /// </summary>
        public FindSuitableFreqConvsInput(ProductFilterSettings productFilterSettings, IMotorData4ConverterDimensioning motorData4ConverterDimensioning,
            IAxisDataForConverters axisData, IConverterData converterData, DimensioningSpecifications dimensioningSpecifications,
            ControlMode? controlMode, SimpleLoadCurrents simpleLoadCurrents)
            : base(axisData, motorData4ConverterDimensioning, dimensioningSpecifications)
        {
            ProductFilterSettings = productFilterSettings;
            ConverterData = converterData;
            ControlMode = controlMode;
            SimpleLoadCurrents = simpleLoadCurrents;
        }

        public ProductFilterSettings ProductFilterSettings { get; }

        public IConverterData ConverterData { get; }

        public ControlMode? ControlMode { get; }

        public SimpleLoadCurrents SimpleLoadCurrents { get; }

        /// <summary>
        /// ControlMode is a nullable value and is copied as is. The other cloned members go through
        /// CloneSafe, with the motor data passing its interface as the type argument.
        /// </summary>
        public FindSuitableFreqConvsInput Clone()
        {
            return new FindSuitableFreqConvsInput(ProductFilterSettings.CloneSafe(), MotorData4ConverterDimensioning.CloneSafe<IMotorData4ConverterDimensioning>(),
                AxisDataForConverters, ConverterData, DimensioningSpecifications.CloneSafe(), ControlMode, SimpleLoadCurrents.CloneSafe());
        }

        /// <summary>
        /// After the reference shortcut, base.Equals checks the base members. Then each member
        /// added here is compared with ObjectsEqual.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            return obj is FindSuitableFreqConvsInput other
                   && base.Equals(other)
                   && ProductFilterSettings.ObjectsEqual(other.ProductFilterSettings)
                   && ConverterData.ObjectsEqual(other.ConverterData)
                   && ControlMode.ObjectsEqual(other.ControlMode)
                   && SimpleLoadCurrents.ObjectsEqual(other.SimpleLoadCurrents);
        }

        /// <summary>
        /// The base class's hash code is combined as one value with the four members declared here.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), ProductFilterSettings, ConverterData, ControlMode, SimpleLoadCurrents);
        }
    }
}
