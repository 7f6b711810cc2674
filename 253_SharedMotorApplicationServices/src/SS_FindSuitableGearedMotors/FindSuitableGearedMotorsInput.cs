/*
 * Bundles the four groups of settings that a search for suitable geared motors takes as input into
 * one immutable value, and adds member-wise copying, equality and hashing. The constructor stores
 * the four references as given. Clone copies each one through its own Clone. Equals and
 * GetHashCode both read the same four members in the same order, so the settings that decide
 * equality are the ones that feed the hash.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors
{
    /// <summary>
    /// FindSuitableGearedMotors Input
    /// </summary>
    public class FindSuitableGearedMotorsInput : EqualityComparerBase<FindSuitableGearedMotorsInput>, ICloneable<FindSuitableGearedMotorsInput>
    {
        /// <summary>
        /// load related data
        /// </summary>
        public LoadRelatedData LoadRelatedData { get; }

        /// <summary>
        /// Portfolio and dim spec settings
        /// </summary>
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }

        /// <summary>
        /// Auxiliary Interfaces
        /// </summary>
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }

        /// <summary>
        /// filter and sorting settings
        /// </summary>
        public FilterAndSortingSettings FilterAndSortingSettings { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        public FindSuitableGearedMotorsInput(LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces,
            FilterAndSortingSettings filterAndSortingSettings)
        {
            // No argument is checked for null, so any of the four can be stored as null. Clone,
            // Equals and GetHashCode all accept null members.
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            FilterAndSortingSettings = filterAndSortingSettings;
        }

        /// <inheritdoc/>
        public FindSuitableGearedMotorsInput Clone()
        {
            // The null-conditional calls keep a null member null instead of throwing. The copy is
            // only as deep as each settings type's own Clone makes it.
            return new FindSuitableGearedMotorsInput(LoadRelatedData?.Clone(), PortfolioAndDimSpecSettings?.Clone(), AuxiliaryInterfaces?.Clone(), FilterAndSortingSettings?.Clone());
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // The same reference on both sides skips the member-by-member comparison.
            if ((object)this == obj)
            {
                return true;
            }

            // A null obj, or an object of an unrelated type, fails this pattern match and yields
            // false.
            if (obj is not FindSuitableGearedMotorsInput other)
            {
                return false;
            }

            // EqualityComparer<T>.Default counts two nulls as equal and null against non-null as
            // unequal. Otherwise it uses the settings type's own Equals.
            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, other.LoadRelatedData))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<FilterAndSortingSettings>.Default.Equals(FilterAndSortingSettings, other.FilterAndSortingSettings))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // HashCode.Combine accepts null members, so a partly empty input still hashes without
            // error.
            return HashCode.Combine(LoadRelatedData, PortfolioAndDimSpecSettings, AuxiliaryInterfaces, FilterAndSortingSettings);
        }
    }
}
