/*
 * Collects the converter facts that product rules are checked against: whether a frequency
 * converter is selected, DC link support, frame size, an optional DC link assignment limit, a
 * low-voltage frame size restriction flag, two voltage limit pairs and a DC link logical group.
 * The constructor fixes all values. Equals compares every member in turn and stops at the first
 * difference. Clone rebuilds the two tuples, so the copy does not share them with the source.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    public class ConverterDataForProductRuleValidation : EqualityComparerBase<ConverterDataForProductRuleValidation>, ICloneable<ConverterDataForProductRuleValidation>
    {
        public bool IsFreqConvSelected { get; }

        public bool DcLinkSupport { get; }
        
        public string FrameSize { get; }

        public int? DcLinkAssignmentLimitation { get; }

        public bool LowVoltageFrameSizeRestriction { get; }

        public Tuple<int, int> VoltageLimitsMin { get; }

        public Tuple<int, int> VoltageLimitsMax { get; }
        
        public int DcLinkLogicalGroup { get; }


        /// <summary>
        /// Nothing is validated: a null frame size or null limit tuples are stored as given, and
        /// both Equals and Clone cope with those nulls.
        /// </summary>
        public ConverterDataForProductRuleValidation(bool isFreqConvSelected, bool dcLinkSupport, string frameSize,
            int? dcLinkAssignmentLimitation, bool lowVoltageFrameSizeRestriction,
            Tuple<int, int> voltageLimitsForMin, Tuple<int, int> voltageLimitsForMax, int dcLinkLogicalGroup)
        {
            IsFreqConvSelected = isFreqConvSelected;
            DcLinkSupport = dcLinkSupport;
            FrameSize = frameSize;
            DcLinkAssignmentLimitation = dcLinkAssignmentLimitation;
            LowVoltageFrameSizeRestriction = lowVoltageFrameSizeRestriction;
            VoltageLimitsMin = voltageLimitsForMin;
            VoltageLimitsMax = voltageLimitsForMax;
            DcLinkLogicalGroup = dcLinkLogicalGroup;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (this == obj)
            {
                return true;
            }

            // Only an instance of this class or a subclass gets past this pattern; anything else
            // is unequal.
            if (!(obj is ConverterDataForProductRuleValidation other))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(IsFreqConvSelected, other.IsFreqConvSelected))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(DcLinkSupport, other.DcLinkSupport))
            {
                return false;
            }

            // string.Equals compares ordinally and case-sensitively, and two null frame sizes
            // count as equal.
            if (!string.Equals(FrameSize, other.FrameSize))
            {
                return false;
            }

            if (!ObjectExtensions.ObjectsEqual(DcLinkAssignmentLimitation, other.DcLinkAssignmentLimitation))
            {
                return false;
            }


            if (!ObjectExtensions.ObjectsEqual(LowVoltageFrameSizeRestriction, other.LowVoltageFrameSizeRestriction))
            {
                return false;
            }

            // The static object.Equals treats two null tuples as equal and otherwise uses Tuple's
            // item-by-item comparison, so a limit (1, 2) matches a separately created (1, 2).
            if (!Equals(VoltageLimitsMin, other.VoltageLimitsMin))
            {
                return false;
            }

            if (!Equals(VoltageLimitsMax, other.VoltageLimitsMax))
            {
                return false;
            }

            // The logical group is a plain int and is compared directly with !=.
            if (DcLinkLogicalGroup != other.DcLinkLogicalGroup)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(IsFreqConvSelected, DcLinkSupport, FrameSize, DcLinkAssignmentLimitation, LowVoltageFrameSizeRestriction, VoltageLimitsMin, VoltageLimitsMax);
        }

        public ConverterDataForProductRuleValidation Clone()
        {
            // Tuple.Create builds new pairs holding the same two ints, and a null limit stays
            // null; the remaining members are values or immutable strings and are passed through
            // unchanged.
            return new ConverterDataForProductRuleValidation(IsFreqConvSelected, DcLinkSupport, FrameSize,
                DcLinkAssignmentLimitation, LowVoltageFrameSizeRestriction,
                VoltageLimitsMin != null ? Tuple.Create(VoltageLimitsMin.Item1, VoltageLimitsMin.Item2) : null,
                VoltageLimitsMax != null ? Tuple.Create(VoltageLimitsMax.Item1, VoltageLimitsMax.Item2) : null,
                DcLinkLogicalGroup);
        }
    }
}
