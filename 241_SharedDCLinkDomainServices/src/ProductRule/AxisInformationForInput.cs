/*
 * Immutable value object that carries one axis's supply, voltage, DC link assignment, certificate,
 * ambient and line module settings as input for product rules. The shorter constructor forwards to
 * the full one with no connected axis. Clone copies every value into a new instance and
 * deep-copies only the ambient conditions. Equals compares members one at a time and stops at the
 * first difference, comparing voltages within a tolerance. GetHashCode sums member hashes so that
 * objects Equals accepts still hash alike.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Shared.DCLink.DomainServices.ProductRule
{
    /// <summary>
    /// Holds axis information to be provided for input.
    /// </summary>
    public class AxisInformationForInput : EqualityComparerBase<AxisInformationForInput>, ICloneable<AxisInformationForInput>
    {
        /// <summary>
        /// Every property below is read by Equals; GetHashCode reads all but the voltage values,
        /// which Equals compares within a tolerance. Add new ones to both.
        /// </summary>
        public string Id { get; }
        public StandardSupplySystem SupplySystem { get; }
        public string AxisName { get; }
        public double MinLineVoltage { get; }
        public double CalculatedDcLinkVoltage { get; }
        public string AssignedDcLinkId { get; }
        public AxisDriveType AxisType { get; }
        public ProductCertificates ProductCertificates { get; }
        public AmbientConditions AmbientConditions { get; }
        public bool IsUnderDcLinkGroup { get; }
        public string ConnectedAxisId { get; }
        /// <summary>
        /// Nullable: null means no undervoltage was calculated. Only whether a value is present
        /// feeds the hash code.
        /// </summary>
        public double? CalculatedMinUndervoltage { get; }
        public bool FluctuationEnabled { get; }

        public LineModule LineModuleType { get; }

        /// <summary>
        /// Shorter form for axes with no connection to another axis; ConnectedAxisId stays null.
        /// </summary>
        public AxisInformationForInput(string id, StandardSupplySystem supplySystem, string axisName, double minLineVoltage, double calculatedDcLinkVoltage, string assignedDcLinkId, AxisDriveType axisType, ProductCertificates axisCertificates, AmbientConditions ambientConditions, bool isUnderDcLinkGroup, double? calculatedMinUndervoltage, bool fluctuationEnabled, LineModule lineModuleType)
            : this(id, supplySystem, axisName, minLineVoltage, calculatedDcLinkVoltage, assignedDcLinkId, axisType, axisCertificates, ambientConditions, isUnderDcLinkGroup, calculatedMinUndervoltage, fluctuationEnabled, lineModuleType, null)
        {
        }

        public AxisInformationForInput(string id, StandardSupplySystem supplySystem, string axisName, double minLineVoltage, double calculatedDcLinkVoltage, string assignedDcLinkId, AxisDriveType axisType, ProductCertificates axisCertificates, AmbientConditions ambientConditions, bool isUnderDcLinkGroup, double? calculatedMinUndervoltage, bool fluctuationEnabled, LineModule lineModuleType, string connectedAxisId)
        {
            Id = id;
            SupplySystem = supplySystem;
            AxisName = axisName;
            MinLineVoltage = minLineVoltage;
            AssignedDcLinkId = assignedDcLinkId;
            AxisType = axisType;
            ProductCertificates = axisCertificates;
            AmbientConditions = ambientConditions;
            CalculatedDcLinkVoltage = calculatedDcLinkVoltage;
            IsUnderDcLinkGroup = isUnderDcLinkGroup;
            ConnectedAxisId = connectedAxisId;
            CalculatedMinUndervoltage = calculatedMinUndervoltage;
            FluctuationEnabled = fluctuationEnabled;
            LineModuleType = lineModuleType;
        }

        /// <summary>
        /// Returns a new instance with the same values. AmbientConditions is cloned when present,
        /// so changing the copy's conditions leaves this one intact. The other values are passed
        /// through unchanged.
        /// </summary>
        public AxisInformationForInput Clone()
        {
            return new AxisInformationForInput(
                id: Id,
                supplySystem: SupplySystem,
                axisName: AxisName,
                minLineVoltage: MinLineVoltage,
                calculatedDcLinkVoltage: CalculatedDcLinkVoltage,
                assignedDcLinkId: AssignedDcLinkId,
                axisType: AxisType,
                axisCertificates: ProductCertificates,
                ambientConditions: AmbientConditions?.Clone(),
                isUnderDcLinkGroup: IsUnderDcLinkGroup,
                calculatedMinUndervoltage: CalculatedMinUndervoltage,
                fluctuationEnabled: FluctuationEnabled,
                lineModuleType: LineModuleType,
                connectedAxisId: ConnectedAxisId);
        }

        /// <summary>
        /// Starts from a fixed seed and adds each member's hash, with null strings and null ambient
        /// conditions counting as 0. The voltages are left out because values within tolerance
        /// count as equal yet would hash differently. For the nullable undervoltage only HasValue
        /// is added, so any two non-null values contribute the same term. Because the terms are
        /// added, swapping the Id and AxisName values also gives the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return 1272663303 + (Id?.GetHashCode() ?? 0) +
                (AxisName?.GetHashCode() ?? 0) +
                SupplySystem.GetHashCode() +
                (AssignedDcLinkId?.GetHashCode() ?? 0) +
                AxisType.GetHashCode() +
                ProductCertificates.GetHashCode() +
                (AmbientConditions?.GetHashCode() ?? 0) +
                IsUnderDcLinkGroup.GetHashCode() +
                (ConnectedAxisId?.GetHashCode() ?? 0) +
                CalculatedMinUndervoltage.HasValue.GetHashCode() +
                FluctuationEnabled.GetHashCode() +
                LineModuleType.GetHashCode();
        }

        /// <summary>
        /// Checks run in a fixed order and the first differing member returns false, so reaching
        /// the end means every member matched.
        /// </summary>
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

            // An object that is not an AxisInformationForInput, or a type derived from it, falls
            // through to false at the end.
            if (obj is AxisInformationForInput other)
            {
                // The static string.Equals is ordinal and treats two null values as equal. The
                // same holds for the other string members below.
                if (!string.Equals(Id, other.Id)) 
                {
                    return false;
                }

                if (!string.Equals(AxisName, other.AxisName))
                {
                    return false;
                }

                if (!SupplySystem.Equals(other.SupplySystem))
                {
                    return false;
                }

                // Voltages use the tolerance comparison Compare.Double.IsEqual instead of ==, so
                // tiny rounding differences do not make two inputs differ.
                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(MinLineVoltage, other.MinLineVoltage)) 
                {
                    return false;
                }

                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(CalculatedDcLinkVoltage, other.CalculatedDcLinkVoltage))
                {
                    return false;
                }

                if (!string.Equals(AssignedDcLinkId, other.AssignedDcLinkId))
                {
                    return false;
                }

                if (AxisType != other.AxisType)
                {
                    return false;
                }

                if (ProductCertificates != other.ProductCertificates) 
                {
                    return false;
                }

                if (!ObjectExtensions.ObjectsEqual(AmbientConditions, other.AmbientConditions))
                {
                    return false;
                }

                if (IsUnderDcLinkGroup != other.IsUnderDcLinkGroup)
                {
                    return false;
                }

                if (!string.Equals(ConnectedAxisId, other.ConnectedAxisId)) 
                {
                    return false;
                }

                // The nullable undervoltage goes through the same tolerance comparison, using its
                // double? overload.
                if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(CalculatedMinUndervoltage, other.CalculatedMinUndervoltage))
                {
                    return false;
                }

                if (FluctuationEnabled != other.FluctuationEnabled)
                {
                    return false;
                }

                if (LineModuleType != other.LineModuleType)
                {
                    return false;
                }

                return true;
            }

            return false;
        }
    }
}
