/*
 * Extends BaseGeneralData, which receives the order number, options, series, frame size, cooling
 * method and dimensions. This class adds line-module-specific facts such as module type,
 * construction, product id and type, and limits on cable length, altitude, temperature and
 * parallel count. All values arrive through one long positional constructor and are read-only.
 * Clone feeds the same values back into that constructor. Equals first requires the base class's
 * Equals to agree, then compares each added field and exits at the first difference; GetHashCode
 * folds the base hash in first.
 */
using System;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.LineModule.ProductData
{
    public class LineModuleGeneralData : BaseGeneralData, ICloneable<LineModuleGeneralData>
    {
        public TypeOfConstruction TypeOfConstruction { get; }

        public SZDouble MaxCableLengthShielded { get; }

        /// <summary>
        /// The global:: prefix anchors the lookup at the root namespace, so LineModule resolves to
        /// the enum in Shared.Common.DomainModel.Commons.Enums rather than to the enclosing
        /// LineModule namespace.
        /// </summary>
        public global::Shared.Common.DomainModel.Commons.Enums.LineModule LineModuleType { get; }

        public int ProductId { get; }

        public LineModuleProductType ProductType { get; }

        public bool IsDriveCliqCompatible { get; }

        public bool IsMoveable { get; }

        public ConnectableSide ConnectableSides { get; }

        public SZDouble MaxAltitude { get; }

        public SZDouble MaxAmbientTemperature { get; }
        
        public string SeriesNameShort { get; }

        public int MaxParallel { get; }

        /// <summary>
        /// Held as a string here, unlike the int TransformerWindings of
        /// ParallelLineModuleRelatedData, and compared with string.Equals.
        /// </summary>
        public string TransformerWindings { get; }

        /// <summary>
        /// Parameter order differs from property order: productId and lineModuleType sit between
        /// seriesId and seriesDescription, and isDQCompatible sets IsDriveCliqCompatible. Only the
        /// eight base arguments go to BaseGeneralData; the rest are stored here.
        /// </summary>
        public LineModuleGeneralData(
            string orderNumber,
            string shortOptions,
            string series,
            int seriesId,
            int productId,
            global::Shared.Common.DomainModel.Commons.Enums.LineModule lineModuleType,
            string seriesDescription,
            string frameSize,
            TypeOfConstruction typeOfConstruction,
            CoolingMethod coolingMethod,
            ProductDimensions productDimensions,
            SZDouble maxCableLengthShielded,
            LineModuleProductType productType,
            bool isDQCompatible,
            bool isMoveable, 
            ConnectableSide connectableSides,
            SZDouble maxAltitude,
            SZDouble maxAmbientTemperature,
            string seriesNameShort, int maxParallel,
            string transformerWindings) 
            : base(
                orderNumber, 
                shortOptions, 
                series, 
                seriesId, 
                seriesDescription,
                frameSize,
                coolingMethod, 
                productDimensions)
        {
            LineModuleType = lineModuleType;
            TypeOfConstruction = typeOfConstruction;
            MaxCableLengthShielded = maxCableLengthShielded;
            ProductId = productId;
            ProductType = productType;
            IsDriveCliqCompatible = isDQCompatible;
            IsMoveable = isMoveable;
            ConnectableSides = connectableSides;
            MaxAltitude = maxAltitude;
            MaxAmbientTemperature = maxAmbientTemperature;
            SeriesNameShort = seriesNameShort;
            MaxParallel = maxParallel;
            TransformerWindings = transformerWindings;
        }

        /// <summary>
        /// Arguments follow the constructor's order exactly. Moving one without the other
        /// misassigns same-typed values, such as the two SZDouble limits MaxAltitude and
        /// MaxAmbientTemperature. Only ProductDimensions is cloned, with a null guard; strings,
        /// enums and SZDouble values are passed as they are.
        /// </summary>
        public LineModuleGeneralData Clone()
        {
            return new LineModuleGeneralData(
                OrderNumber,
                ShortOptions,
                Series,
                SeriesId,
                ProductId,
                LineModuleType,
                SeriesDescription,
                FrameSize,
                TypeOfConstruction,
                CoolingMethod, 
                ProductDimensions?.Clone(),
                MaxCableLengthShielded,
                ProductType, 
                IsDriveCliqCompatible, 
                IsMoveable, 
                ConnectableSides,
                MaxAltitude, 
                MaxAmbientTemperature,
                SeriesNameShort,
                MaxParallel, 
                TransformerWindings);
        }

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

            if (obj is not LineModuleGeneralData other)
            {
                return false;
            }

            // Passes obj, not other, so the base class applies its own checks to the inherited
            // fields before any field of this class is compared.
            if (!base.Equals(obj))
            {
                return false;
            }

            if (LineModuleType != other.LineModuleType)
            {
                return false;
            }

            if (TypeOfConstruction != other.TypeOfConstruction)
            {
                return false;
            }
            
            if (ProductId != other.ProductId)
            {
                return false;
            }
            
            // The SZDouble limits use IsEqual, while the enums, ints and bools here use exact
            // comparison.
            if (!MaxCableLengthShielded.IsEqual(other.MaxCableLengthShielded))
            {
                return false;
            }

            if (!ProductType.Equals(other.ProductType))
            {
                return false;
            }
            
            if (IsDriveCliqCompatible != other.IsDriveCliqCompatible)
            {
                return false;
            }
            
            if (IsMoveable != other.IsMoveable)
            {
                return false;
            }
            
            if (ConnectableSides != other.ConnectableSides)
            {
                return false;
            }
            
            if (!MaxAmbientTemperature.IsEqual(other.MaxAmbientTemperature))
            {
                return false;
            }

            if (!MaxAltitude.IsEqual(other.MaxAltitude))
            {
                return false;
            }

            // Static string.Equals tolerates null: two null names are equal, null against a
            // non-null name is not, and the comparison is ordinal.
            if (!string.Equals(SeriesNameShort, other.SeriesNameShort))
            {
                return false;
            }

            if (MaxParallel != other.MaxParallel)
            {
                return false;
            }

            if (!string.Equals(TransformerWindings, other.TransformerWindings))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hashcode = new HashCode();
            // Including the base hash keeps the inherited fields in the hash, matching the
            // base.Equals step in Equals.
            hashcode.Add(base.GetHashCode());
            hashcode.Add(LineModuleType);
            hashcode.Add(TypeOfConstruction);
            hashcode.Add(MaxCableLengthShielded);
            hashcode.Add(ProductId);
            hashcode.Add(ProductType);
            hashcode.Add(IsDriveCliqCompatible);
            hashcode.Add(IsMoveable);
            hashcode.Add(ConnectableSides);
            hashcode.Add(MaxAltitude);
            hashcode.Add(MaxAmbientTemperature);
            hashcode.Add(SeriesNameShort);
            hashcode.Add(MaxParallel);
            hashcode.Add(TransformerWindings);

            return hashcode.ToHashCode();
        }
    }
}
