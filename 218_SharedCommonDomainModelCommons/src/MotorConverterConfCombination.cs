/*
 * Describes one motor-to-converter combination rule: the motor and related article numbers and
 * option codes as conditions, plus the severity and text of the message the rule defines. Values
 * compare field by field, and the hash code is built from the same fields, with list entries added
 * in their order. Only the full constructor strips null or empty article numbers, and Clone
 * rebuilds the object through that constructor, passing the list through CloneList.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;

namespace Shared.Common.DomainModel.Commons
{
    [Serializable]
    public class MotorConverterConfCombination : EqualityComparerBase<MotorConverterConfCombination>, ICloneable<MotorConverterConfCombination>
    {
        #region Properties

        /// <summary>
        /// Motor Article Number
        /// </summary>
        public string? MotorOderNumber { get; set; }

        /// <summary>
        /// Comma seperated Motor detailed additional option short text code, without comma (,) grouping
        /// </summary>
        public string? MotorShortOptions { get; set; }

        /// <summary>
        /// List of Article No (PM/PV)
        /// </summary>
        public List<string>? AndOrderNumbers { get; set; }

        /// <summary>
        /// And1 detailed Short Text Code (options) with no grouping for the Condition,
        /// </summary>
        public string? And1ShortOption { get; set; }

        /// <summary>
        /// And1 detailed Short Text Code (options) No (NOT) Grouping Condition
        /// </summary>
        public string? And1NotShortOption { get; set; }

        /// <summary>
        /// AND.NOT Article Number
        /// </summary>
        public string? AndNotOrderNumber { get; set; }

        /// <summary>
        /// Rule defined Message Severity
        /// </summary>
        public Severity MessageSeverity { get; set; }

        /// <summary>
        /// Rule defined Message Text
        /// </summary>
        public string? MessageText { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property unset, with MessageSeverity at the enum's default value; no list
        /// filtering happens on this path.
        /// </summary>
        public MotorConverterConfCombination()
        {
        }

        public MotorConverterConfCombination(string? motorOderNumber, string? motorShortOptions, List<string>? andOrderNumbers, string? and1ShortOption, string? and1NotShortOption, string? andNotOrderNumber, Severity messageSeverity, string? messageText)
        {
            MotorOderNumber = motorOderNumber;
            MotorShortOptions = motorShortOptions;
            AndOrderNumbers = andOrderNumbers;
            // Filters the list object that was passed in, so the caller's list loses its null or
            // empty entries as well; for example ["A", "", null, "B"] becomes ["A", "B"]. Lists
            // assigned through the property setter are not filtered.
            AndOrderNumbers?.RemoveAll((s) => string.IsNullOrEmpty(s));
            And1ShortOption = and1ShortOption;
            And1NotShortOption = and1NotShortOption;
            AndNotOrderNumber = andNotOrderNumber;
            MessageSeverity = messageSeverity;
            MessageText = messageText;
        }

        #endregion

        #region EqualityComparer
        public override bool Equals(object? obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so an instance of a derived class is never
            // equal to a base instance even when all properties match.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            if (obj is not MotorConverterConfCombination other)
            {
                return false;
            }

            // Static string.Equals compares ordinally and case-sensitively, and treats two null
            // values as equal.
            if (!string.Equals(MotorOderNumber, other.MotorOderNumber))
            {
                return false;
            }
            if (!string.Equals(MotorShortOptions, other.MotorShortOptions))
            {
                return false;
            }
            if (!AndOrderNumbers.SequenceEqualSafe(other.AndOrderNumbers))
            {
                return false;
            }
            if (!string.Equals(And1ShortOption, other.And1ShortOption))
            {
                return false;
            }
            if (!string.Equals(And1NotShortOption, other.And1NotShortOption))
            {
                return false;
            }
            if (!string.Equals(AndNotOrderNumber, other.AndNotOrderNumber))
            {
                return false;
            }
            if (MessageSeverity != other.MessageSeverity)
            {
                return false;
            }

            if (!string.Equals(MessageText, other.MessageText))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Every property feeds the hash, so changing any of them changes the hash code, and a
        /// hash-based collection that already holds the object can then fail to find it.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new();
            hashCode.Add(MotorOderNumber);
            hashCode.Add(MotorShortOptions);
            // A null list adds nothing, so it hashes like an empty list; items are added one by
            // one in list order.
            if (AndOrderNumbers != null)
            {
                foreach (var item in AndOrderNumbers)
                {
                    hashCode.Add(item);
                }
            }
            hashCode.Add(And1ShortOption);
            hashCode.Add(And1NotShortOption);
            hashCode.Add(AndNotOrderNumber);
            hashCode.Add(MessageSeverity);
            hashCode.Add(MessageText);
            return hashCode.ToHashCode();
        }
        #endregion

        /// <summary>
        /// Rebuilds through the full constructor, so the copy's list is also stripped of null or
        /// empty entries.
        /// </summary>
        public MotorConverterConfCombination Clone()
        {
            return new MotorConverterConfCombination(
                MotorOderNumber,
                MotorShortOptions,
                AndOrderNumbers.CloneList(),
                And1ShortOption,
                And1NotShortOption,
                AndNotOrderNumber,
                MessageSeverity,
                MessageText);
        }
    }
}
