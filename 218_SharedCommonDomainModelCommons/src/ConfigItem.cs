using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.DomainModel.Commons;

/// <summary>
/// A configuration item of a device (e.g. an Active Interface Module, a VSM10 or a Basic Line Filter of a
/// line module): its id, order number, name and kind. Value-equal; immutable apart from with-copies.
/// </summary>
public sealed record ConfigItem : ICloneable<ConfigItem>
{
    public string Id { get; init; }
    public string OrderNumber { get; init; }
    public string Name { get; init; }
    public ConfigItemType ConfigItemType { get; init; }

    ConfigItem ICloneable<ConfigItem>.Clone() => this with { };
}
