/*
 * Holds the four settings objects that make up the input for finding suitable adapter geared
 * motors, and gives that input value semantics. Clone copies each part through that part's own
 * Clone method. Equals compares the four parts in a fixed order using their default comparers.
 * GetHashCode combines the same four parts, so inputs that are equal also hash alike.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;


public class FindSuitableAdapterGearedMotorsInput : EqualityComparerBase<FindSuitableAdapterGearedMotorsInput>,
    ICloneable<FindSuitableAdapterGearedMotorsInput>
{
    /// <summary>
    /// Arguments are stored exactly as given, and any of them may be null.
    /// </summary>
    public FindSuitableAdapterGearedMotorsInput(LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces, FilterAndSortingSettings filterAndSortingSettings)
    {
        LoadRelatedData = loadRelatedData;
        PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
        AuxiliaryInterfaces = auxiliaryInterfaces;
        FilterAndSortingSettings = filterAndSortingSettings;
    }

    /// <summary>
    /// These properties are get-only, so a different input needs a new instance or a Clone.
    /// </summary>
    public LoadRelatedData LoadRelatedData { get; }
    public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
    public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
    public FilterAndSortingSettings FilterAndSortingSettings { get; }

    public FindSuitableAdapterGearedMotorsInput Clone()
    {
        // The null-conditional calls keep a null part null in the copy instead of throwing.
        return new FindSuitableAdapterGearedMotorsInput(
            LoadRelatedData?.Clone(),
            PortfolioAndDimSpecSettings?.Clone(),
            AuxiliaryInterfaces?.Clone(),
            FilterAndSortingSettings?.Clone()
        );
    }
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Null, or an object of another type, gives false, while a derived instance passes this
        // check.
        if (obj is not FindSuitableAdapterGearedMotorsInput item)
        {
            return false;
        }

        // The default comparer treats two nulls as equal and a single null as unequal.
        if (EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, item.LoadRelatedData) == false) { return false; }
        if (EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, item.PortfolioAndDimSpecSettings) == false) { return false; }
        if (EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, item.AuxiliaryInterfaces) == false) { return false; }
        if (EqualityComparer<FilterAndSortingSettings>.Default.Equals(FilterAndSortingSettings, item.FilterAndSortingSettings) == false) { return false; }

        return true;
    }

    public override int GetHashCode()
    {
        // Any part added to Equals must also be added here, or equal inputs could hash
        // differently.
        return System.HashCode.Combine(LoadRelatedData, PortfolioAndDimSpecSettings, AuxiliaryInterfaces, FilterAndSortingSettings);
    }

}
