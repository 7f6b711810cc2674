/*
 * Bundles the per-axis settings a DC link check needs, such as supply system, frame size, logical
 * group, voltages, drive type, certificates, ambient conditions, line module, cooling and
 * construction, as read-only values set once by the constructor. Nullable members mark values that
 * may be absent. Equality compares every member plus the ItemId inherited from PropertyContainer,
 * using Double.IsEqual for the voltages, and Clone builds a new container that carries a cloned
 * AmbientConditions.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Siemens.Sizer.Significance.Compare;

namespace Shared.DCLink.DomainModel
{
    public class AxisPropertyContainer : PropertyContainer, ICloneable<AxisPropertyContainer>
    {
        public StandardSupplySystem? SupplySystem { get; }

        public string FrameSize { get; }

        public int LogicalGroup { get; }

        public double? DcLinkVoltage { get; }

        public double? MinSupplyVoltage { get; }
        
        public double? CalculatedMinUndervoltage { get; }

        public bool? FluctuationEnabled { get; }
        
        public AxisDriveType? AxisDriveType { get; }
        
        public ProductCertificates? Certificates { get; }

        /// <summary>
        /// Besides FrameSize, this is the only reference-type member; Equals compares it with
        /// object.Equals and Clone replaces it with its own clone.
        /// </summary>
        public AmbientConditions AmbientConditions { get; }

        public LineModule? LineModuleType { get; }

        public CoolingMethod? CoolingMethod { get; }

        public TypeOfConstruction? TypeOfConstruction { get; }

        public AxisPropertyContainer(
            string id,
            StandardSupplySystem? supplySystem,
            string frameSize,
            int logicalGroup,
            double? dcLinkVoltage,
            double? minSupplyVoltage,
            double? calculatedMinUndervoltage,
            bool? fluctuationEnabled,
            AxisDriveType? axisDriveType,
            ProductCertificates? certificates,
            AmbientConditions ambientConditions,
            LineModule? lineModuleType,
            CoolingMethod? coolingMethod,
            TypeOfConstruction? typeOfConstruction

            )
        {
            // ItemId comes from the PropertyContainer base and is the only member not declared
            // here; Equals and Clone both carry it across.
            ItemId = id;
            SupplySystem = supplySystem;
            FrameSize = frameSize;
            LogicalGroup = logicalGroup;
            DcLinkVoltage = dcLinkVoltage;
            MinSupplyVoltage = minSupplyVoltage;
            AxisDriveType = axisDriveType;
            Certificates = certificates;
            AmbientConditions = ambientConditions;
            CalculatedMinUndervoltage = calculatedMinUndervoltage;
            FluctuationEnabled = fluctuationEnabled;
            LineModuleType = lineModuleType;
            CoolingMethod = coolingMethod;
            TypeOfConstruction = typeOfConstruction;
        }

        /// <summary>
        /// Explicit interface implementation, so this Clone is reachable only through an
        /// ICloneable&lt;AxisPropertyContainer&gt; reference. Every value is passed straight
        /// through except AmbientConditions, which is cloned so the copy does not share that
        /// object; a null AmbientConditions stays null.
        /// </summary>
        AxisPropertyContainer ICloneable<AxisPropertyContainer>.Clone()
        {
            return new AxisPropertyContainer(
                ItemId,
                SupplySystem,
                FrameSize,
                LogicalGroup,
                DcLinkVoltage,
                MinSupplyVoltage,
                CalculatedMinUndervoltage,
                FluctuationEnabled,
                AxisDriveType,
                Certificates,
                AmbientConditions?.Clone(),
                LineModuleType,
                CoolingMethod,
                TypeOfConstruction
                );
        }

        public override bool Equals(object obj)
        {
            // Checks ItemId directly rather than calling base.Equals, and compares the three
            // nullable voltages with Double.IsEqual instead of ==, while the enum and bool members
            // use == or object.Equals.
            return obj is AxisPropertyContainer container &&
                   string.Equals(ItemId, container.ItemId) &&
                   SupplySystem == container.SupplySystem && 
                   string.Equals(FrameSize, container.FrameSize) && 
                   LogicalGroup == container.LogicalGroup && 
                   Double.IsEqual(DcLinkVoltage, container.DcLinkVoltage) && 
                   Double.IsEqual(MinSupplyVoltage, container.MinSupplyVoltage) && 
                   Equals(AxisDriveType, container.AxisDriveType) && 
                   Equals(Certificates, container.Certificates) &&
                   Equals(AmbientConditions, container.AmbientConditions) &&
                   FluctuationEnabled == container.FluctuationEnabled &&
                   Double.IsEqual(CalculatedMinUndervoltage, container.CalculatedMinUndervoltage) &&
                   Equals(LineModuleType, container.LineModuleType) &&
                   Equals(CoolingMethod, container.CoolingMethod) &&
                   Equals(TypeOfConstruction, container.TypeOfConstruction);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the base class hash, then folds in each member with the multiplier
                // -1521134275 inside unchecked, so overflow wraps instead of throwing.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * -1521134275) + SupplySystem?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + FrameSize?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + LogicalGroup.GetHashCode();
                // Nullable doubles add only 1 or 0 for whether a value is present, so containers
                // whose voltages differ, for example 600.0 and 600.0001, contribute the same term
                // here while Equals decides through Double.IsEqual.
                hashCode = (hashCode * -1521134275) + (DcLinkVoltage.HasValue ? 1 : 0);
                hashCode = (hashCode * -1521134275) + (MinSupplyVoltage.HasValue ? 1 : 0);
                hashCode = (hashCode * -1521134275) + AxisDriveType?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + Certificates?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + AmbientConditions?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + (CalculatedMinUndervoltage.HasValue ? 1 : 0);
                hashCode = (hashCode * -1521134275) + FluctuationEnabled?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + LineModuleType?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + CoolingMethod?.GetHashCode() ?? 0;
                hashCode = (hashCode * -1521134275) + TypeOfConstruction?.GetHashCode() ?? 0;
                return hashCode;
            }
        }
    }
}
