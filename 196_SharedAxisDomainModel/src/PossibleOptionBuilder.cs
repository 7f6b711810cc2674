/*
 * Fluent builder for PossibleOption: each With method stores its values on the builder and returns
 * the same instance so calls chain, and Build hands the collected values to the PossibleOption
 * constructor. Values never set keep their defaults: null strings, false flags, zero order and
 * null range bounds.
 */
namespace Shared.Axis.DomainModel;

public class PossibleOptionBuilder
{
    private bool isChecked;
    private IReadOnlyList<int> seriesIds;
    private string name;
    private double? minRange;
    private double? maxRange;
    private string certificates;
    private string standardSupplySystem;
    private int productOrder;
    private bool isSiemens;
    private string manufacturerName;

    public PossibleOptionBuilder()
    {
        // Gives Build an empty series list and empty certificate string when the caller never sets
        // them.
        this.seriesIds = new List<int>();
        this.certificates = string.Empty;
    }

    public PossibleOption Build()
    {
        // Each call creates a new PossibleOption from the current fields, so the builder can be
        // adjusted and built again.
        return new PossibleOption(this.name, this.seriesIds, this.minRange, this.maxRange, this.certificates,
            this.standardSupplySystem, this.isChecked, this.productOrder, this.isSiemens, this.manufacturerName);
    }

    public PossibleOptionBuilder WithName(string name)
    {
        this.name = name;
        return this;
    }

    public PossibleOptionBuilder WithProductOrder(int order)
    {
        this.productOrder = order;
        return this;
    }

    public PossibleOptionBuilder WithCheck(bool isChecked)
    {
        this.isChecked = isChecked;
        return this;
    }

    public PossibleOptionBuilder WithSeriesIds(IReadOnlyList<int> seriesIds)
    {
        this.seriesIds = seriesIds;
        return this;
    }

    public PossibleOptionBuilder WithRange(double? min, double? max)
    {
        // Rejects only when both bounds are set and min exceeds max: (5, 3) throws, while (5,
        // null) and (3, 3) pass; on a throw the stored range is left unchanged.
        if (min > max && min != null && max != null)
        {
            throw new ArgumentException("min can not be greater than max.");
        }

        this.minRange = min;
        this.maxRange = max;

        return this;
    }

    public PossibleOptionBuilder WithCertificates(string certificates)
    {
        this.certificates = certificates;
        return this;
    }

    public PossibleOptionBuilder WithStandardSupplySystem(string standardSupplySystem)
    {
        this.standardSupplySystem = standardSupplySystem;
        return this;
    }

    /// <summary>
    /// Both manufacturer values are set together in one call.
    /// </summary>
    public PossibleOptionBuilder WithManufacturer(bool isSiemens, string manufacturerName)
    {
        this.isSiemens = isSiemens;
        this.manufacturerName = manufacturerName;
        return this;
    }
}
