/*
 * Carries the settings for a suitable-motor search as one immutable request made of four groups:
 * related-data loading, portfolio and dimension specification, auxiliary interfaces, and filter
 * and sorting. The constructor is the only place the groups are set. Clone builds a new request
 * from each group's own Clone. Equals and GetHashCode give the request value semantics over the
 * same four members, so two requests built from equal parts are treated as the same request.
 */
using Newtonsoft.Json;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableMotors
{
    /// <summary>
    /// This service retrieves the suitable motors from the database
    /// </summary>
    public sealed class FindSuitableMotorsInput : EqualityComparerBase<FindSuitableMotorsInput>, ICloneable<FindSuitableMotorsInput>
    {
        /// <summary>
        /// Json.NET deserializes through this constructor, matching its parameter names to the JSON
        /// properties, because the properties have no setters.
        /// </summary>
        [JsonConstructor]
        public FindSuitableMotorsInput(LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces,
            FilterAndSortingSettings filterAndSortingSettings)
        {
            LoadRelatedData = loadRelatedData; 
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            FilterAndSortingSettings = filterAndSortingSettings;
        }

        public LoadRelatedData LoadRelatedData { get;  }
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        public FilterAndSortingSettings FilterAndSortingSettings { get; }

        public FindSuitableMotorsInput Clone()
        {
            // The null-conditional calls keep a missing group missing in the copy instead of
            // throwing, so a partially filled request can still be cloned.
            return new FindSuitableMotorsInput(LoadRelatedData?.Clone(), PortfolioAndDimSpecSettings?.Clone(),
                AuxiliaryInterfaces?.Clone(), FilterAndSortingSettings?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not FindSuitableMotorsInput other)
            {
                return false;
            }

            // Each group is compared with its type's default comparer, which treats two nulls as
            // equal and a null against a non-null as unequal.
            if (!EqualityComparer<LoadRelatedData>.Default.Equals(this.LoadRelatedData, other.LoadRelatedData))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(this.PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(this.AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<FilterAndSortingSettings>.Default.Equals(this.FilterAndSortingSettings, other.FilterAndSortingSettings))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines exactly the members that Equals checks, so requests that compare equal also
            // produce equal hashes.
            return HashCode.Combine(this.LoadRelatedData, this.PortfolioAndDimSpecSettings, this.AuxiliaryInterfaces, this.FilterAndSortingSettings);
        }
    }
}
