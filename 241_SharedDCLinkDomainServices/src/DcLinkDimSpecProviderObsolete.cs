/*
 * Holds every DC-link dimensioning value as an init-only property and serves the same interfaces
 * as the provider-backed implementation, without computing or looking anything up. The Calculate
 * and Get methods just return the stored values, so results depend entirely on what the creator
 * set in the object initializer. Copying, equality and hashing all work over the same twelve
 * properties.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainServices.Interfaces.LineModule;
using static Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DCLink.DomainServices
{
    [Obsolete("This class will be removed soon. Do not use it for new development.")]
    public sealed class DcLinkDimSpecProviderObsolete : IDcLinkDimSpecProvider, IDcLinkDimSpecProviderForLineModule, IEquatable<DcLinkDimSpecProviderObsolete>
    {
        // ---------- IAxisDataForDcLinkDimSpec ----------

        public StandardSupplySystem SupplySystem { get; init; }

        public double? SupplySystemVoltage { get; init; }

        public double? LineVoltage { get; init; }

        public bool? ShortTermFluctuationEnabled { get; init; }

        public ProductCertificates? ProductCertificates { get; init; }

        public AmbientConditions AmbientConditions { get; init; }

        public LineModule LineModuleType { get; init; }

        // ---------- IConverterDataForDclink ----------

        public double? DcLinkVoltage { get; init; }

        public double? MinUnderVoltage { get; init; }

        public CoolingMethod CoolingMethod { get; init; }

        // ---------- IDcLinkDataForConverter ----------

        public string FrameSize { get; init; }

        public int LogicalGroup { get; init; }

        /// <summary>
        /// Properties left out of the object initializer keep their defaults: null for the nullable
        /// values and FrameSize, and 0 for LogicalGroup.
        /// </summary>
        public DcLinkDimSpecProviderObsolete()
        {
        }

        /// <summary>
        /// Field-by-field copy used by both explicit Clone implementations. It must receive a
        /// non-null argument, since reading properties of a null other throws
        /// NullReferenceException.
        /// </summary>
        public DcLinkDimSpecProviderObsolete(DcLinkDimSpecProviderObsolete other)
        {
            SupplySystem = other.SupplySystem;
            SupplySystemVoltage = other.SupplySystemVoltage;
            LineVoltage = other.LineVoltage;
            ProductCertificates = other.ProductCertificates;
            AmbientConditions = other.AmbientConditions;
            DcLinkVoltage = other.DcLinkVoltage;
            MinUnderVoltage = other.MinUnderVoltage;
            LineModuleType = other.LineModuleType;
            CoolingMethod = other.CoolingMethod;
            ShortTermFluctuationEnabled = other.ShortTermFluctuationEnabled;
            FrameSize = other.FrameSize;
            LogicalGroup = other.LogicalGroup;
        }

        /// <summary>
        /// Each interface view gets its own independent copy rather than this instance.
        /// </summary>
        IDcLinkDimSpecProvider ICloneable<IDcLinkDimSpecProvider>.Clone() => new DcLinkDimSpecProviderObsolete(this);

        IDcLinkDimSpecProviderForLineModule ICloneable<IDcLinkDimSpecProviderForLineModule>.Clone() => new DcLinkDimSpecProviderObsolete(this);

        public override bool Equals(object obj) => Equals(obj as DcLinkDimSpecProviderObsolete);

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this reads as reference identity, or else a
        /// non-null other whose twelve properties all match. The four double? values go through the
        /// statically imported IsEqual rather than ==. AmbientConditions uses its default equality
        /// comparer, and the remaining values use ==.
        /// </summary>
        public bool Equals(DcLinkDimSpecProviderObsolete other)
        {
            return ReferenceEquals(this, other) || other != null && SupplySystem == other.SupplySystem &&
                   IsEqual(SupplySystemVoltage, other.SupplySystemVoltage) && IsEqual(LineVoltage, other.LineVoltage) &&
                   ProductCertificates == other.ProductCertificates &&
                   EqualityComparer<AmbientConditions>.Default.Equals(AmbientConditions, other.AmbientConditions) && IsEqual(DcLinkVoltage, other.DcLinkVoltage) &&
                   IsEqual(MinUnderVoltage, other.MinUnderVoltage) &&
                   LineModuleType == other.LineModuleType && CoolingMethod == other.CoolingMethod &&
                   ShortTermFluctuationEnabled == other.ShortTermFluctuationEnabled && FrameSize == other.FrameSize &&
                   LogicalGroup == other.LogicalGroup;
        }

        /// <summary>
        /// Hashes the exact stored values, including the doubles that Equals compares through
        /// IsEqual rather than ==.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(SupplySystem);
            hash.Add(SupplySystemVoltage);
            hash.Add(LineVoltage);
            hash.Add(ProductCertificates);
            hash.Add(AmbientConditions);
            hash.Add(DcLinkVoltage);
            hash.Add(MinUnderVoltage);
            hash.Add(LineModuleType);
            hash.Add(CoolingMethod);
            hash.Add(ShortTermFluctuationEnabled);
            hash.Add(FrameSize);
            hash.Add(LogicalGroup);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Returns the value given at construction. No axis data is consulted, unlike in the
        /// provider-backed implementation.
        /// </summary>
        public double? CalculateDcLinkVoltage() {
            return DcLinkVoltage;
        }

        public double? CalculateMinUnderVoltage() {
            return MinUnderVoltage;
        }

        public CoolingMethod GetCoolingMethod() {
            return CoolingMethod;
        }

        public string GetFrameSize()
        {
            return FrameSize;
        }

        /// <summary>
        /// Returns the stored group as set, or 0 when it was never initialised. No database lookup
        /// takes place here.
        /// </summary>
        public int GetLogicalGroup()
        {
            return LogicalGroup;
        }
    }
}
