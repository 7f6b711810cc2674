using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance.Compare;
using System;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Converter.DomainModel.Common
{
    /// <summary>
    /// Class containing data of a converter which is used for arrangement.
    /// </summary>
    public class ConverterDataForArrangement : ICloneable<ConverterDataForArrangement>, IEquatable<ConverterDataForArrangement>
    {
        /// <summary>
        /// Rate power of the converter in kW.
        /// </summary>
        public double RatedPower { get; }

        /// <summary>
        /// Frame size of the converter.
        /// </summary>
        public string FrameSize { get; }

        /// <summary>
        /// Order number of the basetype.
        /// </summary>
        public string BaseTypeOrderNumber { get; }

        /// <summary>
        /// Dimensions of the product.
        /// </summary>
        public ProductDimensions Dimensions { get; set; }

        /// <summary>
        /// The design (open or closed) in which the converter is built.
        /// </summary>
        public TypeOfConstruction TypeOfConstruction { get; }

        /// <summary>
        /// Only Dimensions can be changed after construction. Equality and the hash depend on it,
        /// so changing it while the object is a dictionary key breaks the lookup.
        /// </summary>
        public ConverterDataForArrangement(double ratedPower, string frameSize, string baseTypeOrderNumber,
            ProductDimensions dimensions, TypeOfConstruction typeOfConstruction)
        {
            RatedPower = ratedPower;
            FrameSize = frameSize;
            BaseTypeOrderNumber = baseTypeOrderNumber;
            Dimensions = dimensions;
            TypeOfConstruction = typeOfConstruction;
        }

        public ConverterDataForArrangement Clone()
        {
            // Strings cannot be changed, so cloning them gives back the same instances. Only
            // Dimensions is actually deep-copied.
            return new ConverterDataForArrangement(RatedPower, FrameSize?.Clone() as string, BaseTypeOrderNumber?.Clone() as string, Dimensions?.Clone(), TypeOfConstruction);
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The as-cast turns any other type into null, and the typed Equals then returns false.
            return Equals(obj as ConverterDataForArrangement);
        }

        public bool Equals(ConverterDataForArrangement other)
        {
            // Dimensions is compared with its default equality comparer, and RatedPower within the
            // Double.IsEqual tolerance.
            return other != null && Double.IsEqual(RatedPower, other.RatedPower) && string.Equals(FrameSize, other.FrameSize) && string.Equals(BaseTypeOrderNumber, other.BaseTypeOrderNumber) && TypeOfConstruction == other.TypeOfConstruction && System.Collections.Generic.EqualityComparer<ProductDimensions>.Default.Equals(Dimensions, other.Dimensions);
        }

        public override int GetHashCode()
        {
            return System.HashCode.Combine(RatedPower, FrameSize, BaseTypeOrderNumber, Dimensions, TypeOfConstruction);
        }
    }
}
