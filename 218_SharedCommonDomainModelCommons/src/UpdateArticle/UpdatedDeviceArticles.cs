/*
 * Describes how one device's articles change: an old and new primary article, old and new lists of
 * secondary articles, an optional axis name and a configuration consequence. Helper members derive
 * the secondary articles added or removed by set difference. They also merge each side's primary
 * and secondary articles into one list; the new merged list is returned under the
 * ArticleContainerType.Motor key. Most members are virtual, so a derived type can change how
 * articles are merged or compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons.UpdateArticle
{
    public class UpdatedDeviceArticles : EqualityComparerBase<UpdatedDeviceArticles>
    {
        public string DeviceId { get; }

        /// <summary>
        /// if your component has an AxisName then set this property
        /// </summary>
        public string AxisName { get; }

        public ArticleWithQuantity OldPrimaryOrderNumber { get; }

        public ArticleWithQuantity NewPrimaryOrderNumber { get; }

        public IReadOnlyList<ArticleWithQuantity> OldSecondaryOrderNumber { get; }

        public IReadOnlyList<ArticleWithQuantity> NewSecondaryOrderNumber { get; }

        public IConfigurationConsequence ConfigurationConsequences { get; }

        public virtual bool IsPrimaryOrderNumberDifferent()
        {
            // Inside the class this calls the static object.Equals. That returns true for two
            // nulls or the same reference and false when only one side is null; otherwise it calls
            // the new article's Equals.
            return Equals(NewPrimaryOrderNumber, OldPrimaryOrderNumber) == false;
        }

        public virtual UpdatedDeviceArticles DeviceArticles()
        {
            // This returns the same instance, not a copy.
            return this;
        }

        /// <summary>
        /// Gets the merged new order numbers of all device parts.
        /// </summary>
        /// <returns>Dictionary of all merged new ordernumbers.</returns>
        public virtual IDictionary<ArticleContainerType, IReadOnlyList<ArticleWithQuantity>> MergedNewOrderNumbers
        {
            get
            {
                // The secondaries come first and the primary is appended last: secondaries [A, B]
                // with primary P give [A, B, P]. A null primary is added as a null entry.
                var orderNumberList = NewSecondaryOrderNumber.CloneEnumerable().ToList();
                orderNumberList.Add(NewPrimaryOrderNumber);
                // A new single-entry dictionary is built on every read, so changes a caller makes
                // to it do not reach this object.
                return new Dictionary<ArticleContainerType, IReadOnlyList<ArticleWithQuantity>>() { { ArticleContainerType.Motor, orderNumberList.AsReadOnly() } };
            }
        }
        /// <summary>
        /// Gets the merged old order numbers of all device parts.
        /// </summary>
        /// <returns>List of all merged old ordernumbers.</returns>
        public virtual IReadOnlyList<ArticleWithQuantity> MergedOldOrderNumbers
        {
            get
            {
                // This mirrors the new-side merge, but the list is returned without a container
                // key.
                var orderNumberList = OldSecondaryOrderNumber.CloneEnumerable().ToList();
                orderNumberList.Add(OldPrimaryOrderNumber);
                return orderNumberList;
            }
        }

        public UpdatedDeviceArticles(string deviceId, string axisName, ArticleWithQuantity oldPrimaryOrderNumber, ArticleWithQuantity newPrimaryOrderNumber, IReadOnlyList<ArticleWithQuantity> oldSecondaryOrderNumber, IReadOnlyList<ArticleWithQuantity> newSecondaryOrderNumber, IConfigurationConsequence configurationConsequences)
        {
            DeviceId = deviceId;
            AxisName = axisName;
            OldPrimaryOrderNumber = oldPrimaryOrderNumber;
            NewPrimaryOrderNumber = newPrimaryOrderNumber;
            OldSecondaryOrderNumber = oldSecondaryOrderNumber;
            NewSecondaryOrderNumber = newSecondaryOrderNumber;
            ConfigurationConsequences = configurationConsequences;
        }

        public virtual IReadOnlyList<ArticleWithQuantity> GetRemovedSecondaryOrderNumbers()
        {
            // Except is a set difference under ArticleWithQuantity's equality and also drops
            // duplicates. Old [A, A, B] against new [B] gives [A].
            return OldSecondaryOrderNumber.Except(NewSecondaryOrderNumber).ToList();
        }

        public virtual IReadOnlyList<ArticleWithQuantity> GetAddedSecondaryOrderNumbers()
        {
            // New [B, C] against old [A, B] gives [C].
            return NewSecondaryOrderNumber.Except(OldSecondaryOrderNumber).ToList();
        }

        public virtual IReadOnlyList<ArticleWithQuantity> GetAllNewSecondaryOrderNumbers()
        {
            // The stored list itself is returned, not a copy.
            return NewSecondaryOrderNumber;
        }

        /// <summary>
        /// Gets a list containing the motor's order number.
        /// </summary>
        /// <returns>list containing the motor order number.</returns>
        public virtual IReadOnlyList<ArticleWithQuantity> MergedOldPrimaryArticles
        {
            get
            {
                // The list always has one element, even when the primary article is null.
                return new List<ArticleWithQuantity>()
                {
                        OldPrimaryOrderNumber,
                };
            }
        }

        public virtual IReadOnlyList<ArticleWithQuantity> MergedNewPrimaryArticles
        {
            get
            {
                return new List<ArticleWithQuantity>()
                {
                        NewPrimaryOrderNumber,
                };
            }
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
                return true;
            if ((obj is UpdatedDeviceArticles other) == false)
                return false;
            // String != compares by value, so two equal ids held in different string instances
            // still match.
            if (DeviceId != other.DeviceId)
                return false;
            if (IsPrimaryOrderNumberDifferent() != other.IsPrimaryOrderNumberDifferent())
                return false;
            if (NewPrimaryOrderNumber != other.NewPrimaryOrderNumber)
                return false;
            if (OldPrimaryOrderNumber != other.OldPrimaryOrderNumber)
                return false;
            if (!NewSecondaryOrderNumber.SequenceEqualSafe(other.NewSecondaryOrderNumber))
                return false;
            if (!OldSecondaryOrderNumber.SequenceEqualSafe(other.OldSecondaryOrderNumber))
                return false;
            if (!ConfigConsequencesEqual(ConfigurationConsequences, other.ConfigurationConsequences))
            {
                return false;
            }
            if (AxisName != other.AxisName)
                return false;
            return true;
        }
        /// <summary>
        /// Both null returns true through the ?? fallback, and exactly one null returns false.
        /// Otherwise the first object's Equals decides. The method is protected so derived types
        /// can reuse the same null handling.
        /// </summary>
        protected bool ConfigConsequencesEqual(IConfigurationConsequence thisConfigConsequences, IConfigurationConsequence otherConfigConsequences)
        {
            if (thisConfigConsequences == null && otherConfigConsequences != null)
            {
                return false;
            }

            if (thisConfigConsequences != null && otherConfigConsequences == null)
            {
                return false;
            }

            return thisConfigConsequences?.Equals(otherConfigConsequences) ?? true;
        }



        public override int GetHashCode()
        {
            // Only fields that Equals also compares are hashed, and the secondary lists are left
            // out. Objects that differ only in their secondary articles share a hash code, which
            // stays consistent because Equals still tells them apart.
            HashCode hash = new HashCode();
            hash.Add(this.DeviceId);
            hash.Add(this.OldPrimaryOrderNumber);
            hash.Add(this.NewPrimaryOrderNumber);
            hash.Add(this.ConfigurationConsequences);
            hash.Add(this.AxisName);
            return hash.ToHashCode();
        }
    }
}
