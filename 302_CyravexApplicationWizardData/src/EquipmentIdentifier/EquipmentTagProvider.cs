using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;

namespace Cyravex.ApplicationWizard.Data.EquipmentIdentifier;

/// <summary>
/// The unit and location tags of the project's equipment identifier, for the wizard's tag choices. The "none"
/// tags stand for "no tag"; their Identifier is a program text id the caller translates.
/// </summary>
public class EquipmentTagProvider
{
    public static readonly EquipmentTag NoneUnitTag = new() { Guid = string.Empty, Identifier = "EquipmentUnit.None" };
    public static readonly EquipmentTag NoneLocationTag = new() { Guid = string.Empty, Identifier = "EquipmentLocation.None" };

    private readonly IResolver _resolver;

    public EquipmentTagProvider(IResolver resolver)
    {
        _resolver = resolver;
    }

    /// <summary>Read anew on each call, so tags the user edited meanwhile show up.</summary>
    public IEnumerable<EquipmentTag> GetUnitTags() => Service?.UnitTags() ?? Enumerable.Empty<EquipmentTag>();

    public IEnumerable<EquipmentTag> GetLocationTags() => Service?.LocationTags() ?? Enumerable.Empty<EquipmentTag>();

    private IEquipmentIdentifierService Service => _resolver.TryResolve<IEquipmentIdentifierService>();
}
