using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
/// Equality comes through IEquatable&lt;IModule&gt;, so keep GetHashCode consistent with it when
/// implementing.
/// </summary>
public interface IModule : IEquatable<IModule>, IEquipmentIdentifierItem, IIdentifiable
{
    /// <summary>
    ///     The accessories (excluding accessories of plugged modules) associated with this module.
    /// </summary>
    IEnumerable<IAccessory> Accessories();

    IEnumerable<Port> Ports();

    /// <summary>
    /// ISolutionAdapter offers a null interface set, so this can be a null object instead of null.
    /// </summary>
    IDc24VoltInterfaceSet Dc24VoltInterfaces { get; }

    /// <summary>
    ///     Adds an accessory to the underlying module.
    /// </summary>
    /// <param name="mlfb">The MLFB to add as accessory.</param>
    IAccessory AddAccessory(string mlfb);

    /// <summary>
    ///     Removes the accessory from the underlying module.
    /// </summary>
    /// <param name="mlfb">The mlfb to remove.</param>
    void RemoveAccessory(string mlfb);

    /// <summary>
    ///     Returns whether the module or one of its accessories have the MLFB <paramref name="mlfb" />.
    /// </summary>
    /// <param name="mlfb">The mlfb to check for.</param>
    bool Contains(string mlfb);

    /// <summary>
    ///     Removes the underlying module from the solution graph.
    /// </summary>
    void Remove();

    Article ForInvolvedObjects();
}
