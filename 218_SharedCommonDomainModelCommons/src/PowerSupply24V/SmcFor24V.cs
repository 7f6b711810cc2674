/*
 * Name-and-graph-id records; the input variant adds an order number and can copy itself.
 */
namespace Shared.Common.DomainModel.Commons.PowerSupply24V;

public record SmcFor24V
{
    public SmcFor24V()
    {
        Id = new GraphId();
        Name = string.Empty;
    }

    public GraphId Id { get; init; }
    public string Name { get; init; }
}

public record SmcFor24VInput : SmcFor24V, ICloneable<SmcFor24VInput>
{
    public SmcFor24VInput() : base() { }
    
    public string OrderNumber { get; init; }
    
    /// <summary>
    /// This explicit implementation is reachable only through the interface; `with { }` makes a
    /// shallow member-wise copy.
    /// </summary>
    SmcFor24VInput ICloneable<SmcFor24VInput>.Clone() => this with { };
}
