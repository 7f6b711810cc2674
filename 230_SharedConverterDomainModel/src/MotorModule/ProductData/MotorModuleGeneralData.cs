/*
 * Describes a motor module's catalogue identity and construction. The base class holds the order
 * number, options, series, frame size, cooling method and dimensions. This class adds pulse
 * frequency limits, construction and load type, the double-module flag, series type and short
 * name, control unit generation and IGBT type. All properties are read-only, so an instance comes
 * either from the full constructor or, as a placeholder, from an order number and series alone.
 * Equality and hashing cover the base values plus every added property, and Clone rebuilds the
 * object through the full constructor with its own copy of the dimensions.
 */
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Common.DomainModel;
using System;

namespace Shared.Converter.DomainModel.MotorModule.ProductData
{
    public class MotorModuleGeneralData : BaseGeneralData, ICloneable<MotorModuleGeneralData>
    {
        public SZDouble MaxPulseFrequency { get; }

        public SZDouble MaxPulseFrequencyServo { get; }

        public TypeOfConstruction TypeOfConstruction { get; }

        public LoadType LoadType { get; }

        public bool IsDoubleMotorModule { get; }

        public SeriesType SeriesType { get; }

        public string SeriesNameShort { get; }

        public ControlUnitGeneration Mode { get; }

        public int IgbtType { get; }

        /// <summary>
        /// The base call takes a different order from this signature. Type of construction and load
        /// type sit between series description and frame size here, but they are kept by this class
        /// rather than passed to the base.
        /// </summary>
        public MotorModuleGeneralData(string orderNumber, string shortOptions, string series, int seriesId, string seriesDescription, TypeOfConstruction typeOfConstruction, LoadType loadType, string frameSize, CoolingMethod coolingMethod, ProductDimensions productDimensions, SZDouble maxPulseFrequency, SZDouble maxPulseFrequencyServo, bool isDoubleMotorModule, SeriesType seriesType, string seriesNameShort, ControlUnitGeneration mode, int igbtType) :
             base(orderNumber, shortOptions, series, seriesId, seriesDescription, frameSize, coolingMethod, productDimensions)
        {
            this.MaxPulseFrequency = maxPulseFrequency;
            this.MaxPulseFrequencyServo = maxPulseFrequencyServo;
            this.TypeOfConstruction = typeOfConstruction;
            this.LoadType = loadType;
            this.IsDoubleMotorModule = isDoubleMotorModule;
            this.SeriesType = seriesType;
            this.SeriesNameShort = seriesNameShort;
            this.Mode = mode;
            this.IgbtType = igbtType;
        }

        // Constructor only using orderNumber and Series to build a dummy MotorModule
        public MotorModuleGeneralData(string orderNumber, string series) :
             base(orderNumber,
                  String.Empty /*shortOptions*/, series,
                  -1 /*seriesId*/, String.Empty /*seriesDescription*/,
                  String.Empty /*frameSize*/,
                  CoolingMethod.AirCooled, null /*productDimensions*/)
        {

        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // The reference check short-circuits a comparison of an instance with itself.
            if (this == obj)
            {
                return true;
            }

            // Any object that is not a MotorModuleGeneralData makes this cast null, so the
            // comparison returns false.
            MotorModuleGeneralData item = obj as MotorModuleGeneralData;

            if (item == null)
            {
                return false;
            }

            // Two placeholders built from an order number and series compare equal here when their
            // base values match. Their added properties all stay at their defaults, and the static
            // string.Equals treats two null short names as equal rather than throwing.
            return base.Equals(item)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.MaxPulseFrequency, item.MaxPulseFrequency)
                   && Siemens.Sizer.Significance.Compare.Double.IsEqual(this.MaxPulseFrequencyServo, item.MaxPulseFrequencyServo)
                   && this.TypeOfConstruction.Equals(item.TypeOfConstruction)
                   && this.LoadType.Equals(item.LoadType)
                   && this.IsDoubleMotorModule == item.IsDoubleMotorModule
                   && this.SeriesType.Equals(item.SeriesType)
                   && string.Equals(this.SeriesNameShort, item.SeriesNameShort)
                   && this.Mode == item.Mode
                   && this.IgbtType == item.IgbtType;
        }

        public override int GetHashCode()
        {
            // The incremental HashCode builder is used because the base hash plus nine added
            // values make ten inputs, more than the eight arguments HashCode.Combine accepts.
            HashCode hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(this.MaxPulseFrequency);
            hashCode.Add(this.MaxPulseFrequencyServo);
            hashCode.Add(this.TypeOfConstruction);
            hashCode.Add(this.LoadType);
            hashCode.Add(this.IsDoubleMotorModule);
            hashCode.Add(this.SeriesType);
            hashCode.Add(this.SeriesNameShort);
            hashCode.Add(this.Mode);
            hashCode.Add(this.IgbtType);

            return hashCode.ToHashCode();
        }

        public new MotorModuleGeneralData Clone()
        {
            // ProductDimensions is the only value cloned explicitly. The null-conditional call
            // keeps a null dimension, as the placeholder constructor leaves it, null in the copy
            // instead of throwing. All other values are passed as they are.
            return new MotorModuleGeneralData(OrderNumber, ShortOptions, Series, SeriesId, SeriesDescription, TypeOfConstruction, LoadType, FrameSize, CoolingMethod, ProductDimensions?.Clone(), MaxPulseFrequency, MaxPulseFrequencyServo, IsDoubleMotorModule, SeriesType, SeriesNameShort, Mode, IgbtType);
        }
    }
}
