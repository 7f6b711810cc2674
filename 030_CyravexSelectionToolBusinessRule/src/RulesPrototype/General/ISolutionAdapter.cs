/*
 * Translates between solution-model objects and the wrappers that rules use. Create methods wrap
 * modules, racks, accessories, slots and 24 V DC interfaces, and ResolveModule goes back from an
 * IModule to its model Module. The CreateNull variants supply placeholders where no model object
 * exists. The Model alias and the plain using name the same namespace, so Model.Module picks the
 * model type explicitly.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

public interface ISolutionAdapter
{
    IModule CreateModule(Model.Module module);
    /// <summary>
    /// Unlike CreateModule, this returns the plugged view, which adds the slot position and slot
    /// name.
    /// </summary>
    IPluggedModule CreatePluggedModule(Model.Module module);
    /// <summary>
    /// A model rack can also be wrapped as an IModule, apart from CreateRack, which yields an
    /// IRack.
    /// </summary>
    IModule CreateModule(Model.Rack rack);
    IModule CreateNullModule();
    Model.Module ResolveModule(IModule module);
    IRack CreateRack(Model.Rack rack);
    IRack CreateNullRack();
    IAccessory CreateAccessory(Model.Accessory accessory);
    IAccessory CreateNullAccessory();
    /// <summary>
    /// The modules plugged into the slot are passed in separately from the model slot.
    /// </summary>
    ISlot CreateSlot(Model.Slot slot, IEnumerable<IModule> pluggedModules);
    IDc24VoltInterfaceSet CreateDc24VoltInterfaceSet(Article forArticle);
    IDc24VoltInterfaceSet CreateNullDc24VoltInterfaceSet();
    IDc24VoltInterface CreateDc24VoltInterface(NetworkInterface networkInterface);
}
