using System;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainModel.LineModule;

/// <summary>
/// Data Record to hold Line filter DB data.
/// I has it's own record becuase it does not work well with indepenet LineModuleData.
/// </summary>
public record BasicLineFilterData
{
    /// <summary>
    /// Quantity is the only mutable member: it has a setter instead of init so it can be calculated
    /// or overwritten after the record is built. Record equality and hashing include this field, so
    /// changing it changes whether two filters compare equal.
    /// </summary>
    private int quantity;
    /// <summary>
    /// These readonly fields are set only through the init accessors, so they stay fixed after
    /// object initialization or a with-copy.
    /// </summary>
    private readonly string orderNumber;
    private readonly string shortOptions;
    private readonly string seriesName;
    private readonly SZDouble? width;
    private readonly SZDouble? height;
    private readonly SZDouble? depth;
    private readonly SZDouble? pRated;

    /// <summary>
    /// Gets quantitiy of filter.
    /// The quantitiy is independent from the DB and will be calculated or overwritten.
    /// DB qunatity is not taken into account.
    /// </summary>
    public int Quantity
    {
        get => this.quantity;
        set => this.quantity = value;
    }

    /// <summary>
    /// Gets order number of filter.
    /// </summary>
    public string OrderNumber { get => this.orderNumber; init => this.orderNumber = value; }

    /// <summary>
    /// Gets shortOptions like (L1) or (L2).
    /// </summary>
    public string ShortOptions { get => this.shortOptions; init => this.shortOptions = value; }

    /// <summary>
    /// Gets SeriesName of filter.
    /// </summary>
    public string SeriesName { get => this.seriesName; init => this.seriesName = value; }

    /// <summary>
    /// Gets Width of filter as SZDouble.
    /// </summary>
    public SZDouble? Width { get => this.width; init => this.width = value; }

    /// <summary>
    /// Gets Height of filter as SZDouble.
    /// </summary>
    public SZDouble? Height { get => this.height; init => this.height = value; }

    /// <summary>
    /// Gets Depth of filter as SZDouble.
    /// </summary>
    public SZDouble? Depth { get => this.depth; init => this.depth = value; }

    /// <summary>
    /// Gets PRated of filter.
    /// </summary>
    public SZDouble? PRated { get => this.pRated; init => this.pRated = value; }
}
