/*
 * Bundles the four settings objects that describe a drive-system search into one immutable value.
 * Clone copies each part through its own Clone, and a null part stays null. Equals and GetHashCode
 * use the same four members, so equal inputs also hash equally and can serve as dictionary or
 * cache keys.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;


namespace Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems
{
    public class FindSuitableDriveSystemsInput : EqualityComparerBase<FindSuitableDriveSystemsInput>, ICloneable<FindSuitableDriveSystemsInput>
    {
        /// <summary>
        /// Stores the four arguments as given, without null checks, so any part may be null; Clone,
        /// Equals and GetHashCode all accept null parts.
        /// </summary>
        public FindSuitableDriveSystemsInput(LoadRelatedData loadRelatedData,
                                             PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
                                             AuxiliaryInterfaces auxiliaryInterfaces,
                                             FilterAndSortingSettings filterAndSortingSettings)
        {
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            FilterAndSortingSettings = filterAndSortingSettings;
        }


        public LoadRelatedData LoadRelatedData { get; }
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        public FilterAndSortingSettings FilterAndSortingSettings { get; }
        /// <summary>
        /// Each part is cloned with a null-conditional call, so a null part gives null in the copy
        /// instead of throwing.
        /// </summary>
        public FindSuitableDriveSystemsInput Clone()
        {
            return new FindSuitableDriveSystemsInput(LoadRelatedData?.Clone(),
                                                     PortfolioAndDimSpecSettings?.Clone(),
                                                     AuxiliaryInterfaces?.Clone(),
                                                     FilterAndSortingSettings?.Clone());
        }

        /// <summary>
        /// Compares the four parts in order and returns false at the first difference.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Vergleich auf Instanz-Gleichheit abkürzen
            if (ReferenceEquals(this, obj)) { return true; }

            if (obj is not FindSuitableDriveSystemsInput other) { return false; }

            // EqualityComparer.Default treats two nulls as equal and null against non-null as
            // unequal, so parts that were never set cannot throw here.
            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, other.LoadRelatedData)) { return false; }
            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings)) { return false; }
            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces)) { return false; }
            if (!EqualityComparer<FilterAndSortingSettings>.Default.Equals(FilterAndSortingSettings, other.FilterAndSortingSettings)) { return false; }

            return true;
        }

        // Der HashCode muss dem Equals entsprechen, also man MUSS beides überschreiben
        public override int GetHashCode()
        {
            // Combines exactly the members that Equals compares, so two inputs that are equal
            // always get the same hash.
            return System.HashCode.Combine(LoadRelatedData,
                                           PortfolioAndDimSpecSettings,
                                           AuxiliaryInterfaces,
                                           FilterAndSortingSettings);
        }
    }
}
