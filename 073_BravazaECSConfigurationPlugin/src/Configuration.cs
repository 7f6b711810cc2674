using System;
using System.Collections.Generic;
using Siemens.Sizer.ConfigurationEngineInterface;
using Bravaza.ECS.ConfigurationPlugin.Helpers;

namespace Bravaza.ECS.ConfigurationPlugin
{
    public class Configuration : IConfiguration
    {
        public IReadOnlyList<IOptionCollection> OptionCollectionList { get; set; }
        public IConfigurationConsequence ConfigConsequence { get; set; }
        public IResultStatus ResultStatus { get; set; }
        public IOrderNumbers OrderNumbers { get; set; }

        /// <summary>
        /// Create a new instance with error status set.
        /// </summary>
        public static Configuration NewError(string resultMessage, string internalResultStatus)
        {
            // Set error status
            return new Configuration
            {
                ResultStatus = new ResultStatus
                {
                    State = ResultState.Error,
                    Message = resultMessage,
                    InternalMessage = internalResultStatus
                }
            };
        }

        /// <summary>
        /// Clone the configuration.
        /// </summary>
        public IConfiguration Clone()
        {
            var clone = new Configuration();

            // If this instance's OptionCollection list is not null, clone its contents
            if (OptionCollectionList != null)
            {
                var optionCollections = new List<IOptionCollection>();

                // Clone the OptionCollection instances
                foreach (IOptionCollection t in OptionCollectionList)
                {
                    // A null entry stays null in the copy, so list length and positions match the
                    // source and ListCompare still finds the lists equal.
                    optionCollections.Add(t?.Clone());
                }

                clone.OptionCollectionList = optionCollections;
            }
            // Set the clone's OptionCollection list to null if this instance's OptionCollection list is null
            else
            {
                // A null list stays null rather than becoming empty, so Equals against the source
                // still holds.
                clone.OptionCollectionList = null;
            }

            // Clone the other objects
            clone.ConfigConsequence = ConfigConsequence?.Clone();
            // Each member is cloned, not shared, so changing the clone's status or order numbers
            // leaves this instance unchanged.
            clone.ResultStatus = this.ResultStatus?.Clone();
            clone.OrderNumbers = OrderNumbers?.Clone();

            return clone;
        }

        /// <summary>
        /// Get the hash code
        /// </summary>
        public override int GetHashCode()
        {
            // The option list is hashed by content through ListHash rather than by reference, so
            // two configurations that Equals treats as equal also yield the same hash.
            return HashCode.Combine(CompareTools.ListHash(OptionCollectionList), ConfigConsequence, this.ResultStatus, OrderNumbers);
        }

        /// <summary>
        /// A non-IConfiguration argument becomes null through "as", so it equals nothing except a
        /// null left side, which cannot happen for an instance call.
        /// </summary>
        public override bool Equals(object other) => Equals(this, other as IConfiguration);

        public bool Equals(IConfiguration other) => Equals(this, other);

        /// <summary>
        /// Compares the given objects for equality, safely behaving when one/both objects are null.
        /// </summary>
        /// <param name="a">First object to compare</param>
        /// <param name="b">Second object to compare</param>
        /// <returns>true when both are null or when both are non-null and equal according to their Equals(object) methods.</returns>
        public static bool Equals(IConfiguration a, IConfiguration b)
        {
            // Both are null
            if ((object)a == null && (object)b == null)
            {
                return true;
            }

            // Only one is null
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            // Equals(a.OrderNumbers, b.OrderNumbers) binds to object.Equals(object, object), not
            // to this class's two-argument overload, so each member's own Equals decides, and two
            // null members count as equal.
            return Equals(a.OrderNumbers, b.OrderNumbers)
                   && Equals(a.ConfigConsequence, b.ConfigConsequence)
                   && CompareTools.ListCompare(a.OptionCollectionList, b.OptionCollectionList)
                   && Equals(a.ResultStatus, b.ResultStatus);
        }
    }
}
