/*
 * Describes a gearbox by its order number, identity, series, type, shaft dimensions, output type,
 * explosion protection classes and operating limits, all set once in the constructor. Equals walks
 * every property in turn and stops at the first difference: strings, enums, the series number and
 * the nullable flag compare exactly, while the SZDouble values go through the significance
 * library's Double.IsEqual. GetHashCode folds every property into one number in a fixed order.
 */
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Motor.DomainModel.Enums;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel.ProductData
{
    public class GearBoxGeneralData : EqualityComparerBase<GearBoxGeneralData>
    {
        public string? OrderNumber { get; }
        public string? ShortOptions { get; }
        /// <summary>
        /// Id is the only string declared non-nullable, but the constructor stores whatever it
        /// receives.
        /// </summary>
        public string Id { get; }
        public long SeriesId { get; }
        public string? SeriesDescription { get; }
        public string? Type { get; }
        public string? TypeShort { get; }
        public GearboxType TypeId { get; }
        public SZDouble? SizeIndex { get; }
        public bool? AccordingToVDINorm { get; }
        public SZDouble? ShaftLength { get; }
        public SZDouble? ShaftDiameter { get; }
        public GearboxOutputType? OutputType { get; }
        public ExplosionProtectionGas ExProtectionGas { get; }
        public ExplosionProtectionDust ExProtectionDust { get; }
        public SZDouble? MaxAltitude { get; }
        public SZDouble? MaxTemperature { get; }

        /// <summary>
        /// The constructor stores each argument as passed without checks; the assignment order
        /// differs from the parameter order but has no effect, since each property is set
        /// independently.
        /// </summary>
        public GearBoxGeneralData(string? orderNumber, string? shortOptions, string id, long seriesId, string? seriesDescription, string? type, string? typeShort,
            GearboxType typeId, SZDouble? sizeIndex, bool? accordingToVDINorm, SZDouble? shaftLength, SZDouble? shaftDiameter, GearboxOutputType? outputType, ExplosionProtectionGas exProtectionGas,
            ExplosionProtectionDust exProtectionDust, SZDouble? maxAltitude, SZDouble? maxTemperature)
        {
            this.OrderNumber = orderNumber;
            this.ShortOptions = shortOptions;
            this.Id = id;
            this.SeriesId = seriesId;
            this.SeriesDescription = seriesDescription;
            this.Type = type;
            this.TypeShort = typeShort;
            this.TypeId = typeId;
            this.AccordingToVDINorm = accordingToVDINorm;
            this.SizeIndex = sizeIndex;
            this.ShaftLength = shaftLength;
            this.ShaftDiameter = shaftDiameter;
            this.OutputType = outputType;
            this.ExProtectionDust = exProtectionDust;
            this.ExProtectionGas = exProtectionGas;
            this.MaxAltitude = maxAltitude;
            this.MaxTemperature = maxTemperature;
        }

        public override bool Equals(object? obj)
        {
            if (this == obj) return true;
            if (!(obj is GearBoxGeneralData other)) return false;
            // The static string.Equals compares ordinally and counts two nulls as equal, so a
            // missing order number on both sides does not make the records differ.
            if (!string.Equals(this.OrderNumber, other.OrderNumber)) return false;
            if (!string.Equals(this.ShortOptions, other.ShortOptions)) return false;
            if (!string.Equals(this.Id, other.Id)) return false;
            if (this.SeriesId != other.SeriesId) return false;
            // For strings the != operator compares content, so this check behaves like the
            // string.Equals calls around it.
            if (this.SeriesDescription != other.SeriesDescription) return false;
            if (!string.Equals(this.Type, other.Type)) return false;
            if (!string.Equals(this.TypeShort, other.TypeShort)) return false;
            if (this.TypeId != other.TypeId) return false;
            // The size index, shaft dimensions and limits go through Double.IsEqual, so values
            // within the library's tolerance still count as equal.
            if (!Double.IsEqual(this.SizeIndex, other.SizeIndex)) return false;
            // The nullable flag uses lifted comparison: two nulls are equal, while null against
            // false or true differs.
            if (this.AccordingToVDINorm != other.AccordingToVDINorm) return false;
            if (!Double.IsEqual(this.ShaftLength, other.ShaftLength)) return false;
            if (!Double.IsEqual(this.ShaftDiameter, other.ShaftDiameter)) return false;
            // OutputType is a nullable enum, so here too null only equals null.
            if (this.OutputType != other.OutputType) return false;
            if (this.ExProtectionGas != other.ExProtectionGas) return false;
            if (this.ExProtectionDust != other.ExProtectionDust) return false;
            if (!Double.IsEqual(this.MaxAltitude, other.MaxAltitude)) return false;
            if (!Double.IsEqual(this.MaxTemperature, other.MaxTemperature)) return false;
            return true;
        }

        public override int GetHashCode()
        {
            // Each step multiplies the running value by the same constant and adds the next
            // property's hash, in an unchecked context so overflow wraps instead of throwing;
            // unlike a plain sum, swapping two properties' values changes the result. Null strings
            // pass through the default comparer, which yields 0 for null.
            return unchecked(((((((((((((((((-1994320011 * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(this.OrderNumber))
                         * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(this.ShortOptions))
                         * -1521134295 + EqualityComparer<string>.Default.GetHashCode(this.Id))
                         * -1521134295 + this.SeriesId.GetHashCode())
                         * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(this.SeriesDescription))
                         * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(this.Type))
                         * -1521134295 + EqualityComparer<string?>.Default.GetHashCode(this.TypeShort))
                         * -1521134295 + this.TypeId.GetHashCode())
                         * -1521134295 + this.SizeIndex.GetHashCode())
                         * -1521134295 + this.AccordingToVDINorm.GetHashCode())
                         * -1521134295 + this.ShaftLength.GetHashCode())
                         * -1521134295 + this.ShaftDiameter.GetHashCode())
                         * -1521134295 + this.OutputType.GetHashCode())
                         * -1521134295 + this.ExProtectionGas.GetHashCode())
                         * -1521134295 + this.ExProtectionDust.GetHashCode())
                         * -1521134295 + this.MaxAltitude.GetHashCode())
                         * -1521134295 + this.MaxTemperature.GetHashCode());
        }
    }
}
