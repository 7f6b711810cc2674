/*
 * Carries product filter settings, a sorting criterion and a flag that limits results to the
 * optimal ratio, as one immutable input. Clone copies the filter settings through their own Clone
 * and copies the criterion and flag by value. Equals and GetHashCode both use all three members,
 * so two inputs match only when the filter settings, the sorting criterion and the flag all agree.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

public class FilterAndSortingSettings : EqualityComparerBase<FilterAndSortingSettings>, ICloneable<FilterAndSortingSettings>
{
    public ProductFilterSettings ProductFilterSettings { get; }
    public SortingCriteria SortingCriteria { get; }
    public bool OptimalRatioOnly { get; }
    public FilterAndSortingSettings(ProductFilterSettings productFilterSettings, SortingCriteria sortingCriteria, bool optimalRatioOnly)
    {
        this.ProductFilterSettings = productFilterSettings;
        this.SortingCriteria = sortingCriteria;
        this.OptimalRatioOnly = optimalRatioOnly;
    }

    public FilterAndSortingSettings Clone()
    {
        // The null-conditional call lets a null ProductFilterSettings clone to null instead of
        // throwing.
        return new FilterAndSortingSettings(ProductFilterSettings?.Clone(), this.SortingCriteria, this.OptimalRatioOnly);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not FilterAndSortingSettings other) return false;

        // The default comparer treats two null filter settings as equal; otherwise it calls
        // ProductFilterSettings.Equals.
        if (!EqualityComparer<ProductFilterSettings>.Default.Equals(
                ProductFilterSettings, other.ProductFilterSettings)) return false;

        // The criterion and the flag are compared by value with !=.
        if (this.SortingCriteria != other.SortingCriteria) return false;
        if (this.OptimalRatioOnly != other.OptimalRatioOnly) return false;

        return true;
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            ProductFilterSettings,
            this.SortingCriteria,
            this.OptimalRatioOnly);
    }
}
