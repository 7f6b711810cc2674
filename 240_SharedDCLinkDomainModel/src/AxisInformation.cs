/*
 * Describes one axis for DC link checks: its id, name, rated power as text, drive type, line
 * module type, a combi flag, and a list of rule results keyed by product rule violation. Equality
 * and hashing cover every one of these values, so two instances built separately compare equal
 * when all their fields match. Clone gives a copy with its own rules list, so later edits to
 * either list leave the other alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.ProductRule;

namespace Shared.DCLink.DomainModel
{
    [Serializable]
    public class AxisInformation : EqualityComparerBase<AxisInformation>, ICloneable<AxisInformation>, IValidationResultsForRuleEngine
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string RatedPower { get; set; }
        public List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>> Rules { get; set; }
        public AxisDriveType AxisType { get; set; } = AxisDriveType.MultiAxis;
        
        public LineModule LineModuleType { get; set; } = LineModule.Basic;
        
        public bool IsCombi { get; set; } = false;

        /// <summary>
        /// Sets every string to empty and the rules list to an empty list, so a default instance
        /// has no null members for Equals, GetHashCode or Clone to meet.
        /// </summary>
        public AxisInformation()
        {
            Id = string.Empty;
            Name = string.Empty;
            RatedPower = string.Empty;
            Rules = new List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>>();
        }

        /// <summary>
        /// Stores the rules list as passed, without copying it, so the caller and this instance
        /// share the same list.
        /// </summary>
        public AxisInformation(
            string id,
            string name,
            string ratedPower,
            List<SerializableKeyValuePair<ProductRuleViolationForDcLink, ValidationResult>> rules,
            AxisDriveType axisType,
            LineModule lineModuleType,
            bool isCombi)
        {
            Id = id;
            Name = name;
            RatedPower = ratedPower;
            Rules = rules;
            AxisType = axisType;
            LineModuleType = lineModuleType;
            IsCombi = isCombi;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Id, Name, RatedPower, Rules.GetEnumerableHashCode(), AxisType, LineModuleType, IsCombi);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj is not AxisInformation other) return false;

            if (!string.Equals(Id, other.Id)) return false;
            if (!string.Equals(Name, other.Name)) return false;
            if (!string.Equals(RatedPower, other.RatedPower)) return false;
            // Rules are compared as sequences through SequenceEqualSafe, which pairs with the
            // enumerable hash that GetHashCode uses for the same list.
            if (!Rules.SequenceEqualSafe(other.Rules)) return false;
            if (AxisType != other.AxisType) return false;
            if (LineModuleType != other.LineModuleType) return false;
            if (IsCombi != other.IsCombi) return false;
            return true;
        }

        public AxisInformation Clone()
        {
            return new AxisInformation(Id, Name, RatedPower, Rules.CloneEnumerable().ToList(), AxisType, LineModuleType, IsCombi);
        }
    }
}
