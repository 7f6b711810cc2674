/*
 * Wraps a model article (a module, a rack or a plain article) as a rule-facing module. Queries and
 * edits go to the solution graph, product service, solution adapter and device modifier given at
 * construction. Catalogue data is looked up through the product service by the article's Mlfb,
 * while accessories and ports are read from or written to the solution graph. The adapter turns
 * model accessories into rule-facing accessory objects and builds the 24 V interface set once,
 * when the wrapper is created. Equality and hashing rest on the wrapped article, so two wrappers
 * of the same runtime type over the same article compare equal.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Dc24Volt;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

public class Module : IModule
{
    protected readonly Model.Article WrappedModule;
    protected readonly IProductService ProductService;
    protected readonly ISolutionGraph SolutionGraph;
    protected readonly ISolutionAdapter SolutionAdapter;
    protected readonly IDeviceModifier DeviceModifier;

    /// <summary>
    /// The Module and Rack constructors cast to Article and chain to the Article constructor, so
    /// all three share one setup path.
    /// </summary>
    public Module(Model.Module module, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier) : this((Model.Article) module, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
    }
    
    public Module(Model.Article article, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier)
    {
        DeviceModifier = deviceModifier;
        WrappedModule = article;
        ProductService = productService;
        SolutionGraph = solutionGraph;
        SolutionAdapter = solutionAdapter;
        Id = article.Id;
        // This needs SolutionAdapter and WrappedModule assigned first, since it reads both fields;
        // the set is created once and kept for the wrapper's lifetime.
        Dc24VoltInterfaces = SolutionAdapter.CreateDc24VoltInterfaceSet(WrappedModule);
    }
    
    public Module(Rack switchModule, IProductService productService, ISolutionGraph solutionGraph, ISolutionAdapter solutionAdapter, IDeviceModifier deviceModifier) : this((Model.Article) switchModule, productService, solutionGraph, solutionAdapter, deviceModifier)
    {
    }

    public string Id { get; }
    public string Mlfb => WrappedModule.Mlfb;

    public EquipmentIdentifier EquipmentIdentifier => EquipmentIdentifierHelper.EquipmentIdentifierFor(WrappedModule, SolutionGraph);

    public bool HasAutoCorrectedEquipmentIdentifier
    {
        get
        {
            // The flag may be stored as a string or as a boolean. A string goes through
            // bool.Parse, which throws on text other than true or false. Any other value counts
            // only if it is boxed true, so a missing or null flag gives false.
            var hasAutoCorrectedEquipmentIdentifier = WrappedModule["HasAutoCorrectedEquipmentIdentifier"];
            if (hasAutoCorrectedEquipmentIdentifier is string value)
                return bool.Parse(value);

            return hasAutoCorrectedEquipmentIdentifier is true;
        }
    }

    public bool SetEquipmentIdentifierLabel(EquipmentIdentifier equipmentIdentifier)
    {
        return WrappedModule.SetProperty("EquipmentLabel", equipmentIdentifier.Label);
    }

    public bool IsMemberOfArticleGroup(string articleGroup) => ProductService.IsMemberOfArticleGroup(Mlfb, articleGroup);

    /// <summary>
    /// Reads the value with its unit, then drops the unit through AsString.
    /// </summary>
    public string GetArticlePropertyValue(string id) => GetArticlePropertyValueWithUnit(id).AsString();

    public ValueWithUnit GetArticlePropertyValueWithUnit(string id) => ProductService.GetArticlePropertyValue(Mlfb, id);

    public IEnumerable<IAccessory> Accessories()
    {
        // Only articles that are Model.Module have accessories looked up here; any other article
        // type yields an empty sequence.
        if (WrappedModule is Model.Module)
        {
            // Select is deferred, so each enumeration of the result calls CreateAccessory again
            // and yields new adapter objects.
            return SolutionGraph.GetAccessories((Model.Module) WrappedModule)
                .Select(a => SolutionAdapter.CreateAccessory(a));
        }

        return [];
    }

    public IEnumerable<Model.Network.Port> Ports()
    {
        return WrappedModule.GetPorts(SolutionGraph);
    }

    public IDc24VoltInterfaceSet Dc24VoltInterfaces { get; }
    public IAccessory AddAccessory(string mlfb)
    {
        // A new accessory is attached on every call with no check for an existing one of the same
        // Mlfb, so calling twice adds two.
        var accessory = new Model.Accessory(mlfb);
        
        WrappedModule.Add(accessory, SolutionGraph);
        
        return SolutionAdapter.CreateAccessory(accessory);
    }

    public void RemoveAccessory(string mlfb)
    {
        // Only the first accessory with a matching Mlfb is removed; an Mlfb that is not found is
        // ignored.
        var accessory = GetAccessory(mlfb);

        if (accessory != null)
        {
            SolutionGraph.Remove(accessory);
        }
    }

    public bool Contains(string mlfb) => GetAccessory(mlfb) != null;

    private Model.Accessory? GetAccessory(string mlfb)
    {
        // Searches the article's sub-articles of type Accessory; both Contains and RemoveAccessory
        // depend on this lookup.
        var accessories = WrappedModule.GetSubArticles<Model.Accessory>(SolutionGraph);

        return accessories.FirstOrDefault(a => a.Mlfb == mlfb);
    }

    public override bool Equals(object? obj)
    {
        return obj is IModule module && Equals(module);
    }

    public bool Equals(IModule? other)
    {
        if (other == null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // The runtime types must match, so a Module and a PluggedModule over the same article are
        // unequal even though their hash codes are the same.
        return other is Module module && GetType() == other.GetType() && WrappedModule.Equals(module.WrappedModule);
    }

    public override int GetHashCode()
    {
        return WrappedModule.GetHashCode();
    }

    public void Remove()
    {
        // Removal of the module itself goes through the device modifier, unlike RemoveAccessory,
        // which removes from the graph directly.
        DeviceModifier.Remove(WrappedModule);
    }

    public object? GetProperty(string id)
    {
        return WrappedModule.GetProperty(id);
    }

    public void SetProperty(string id, object? value)
    {
        WrappedModule.SetProperty(id, value);
    }

    public bool IsPropertyTrue(string propertyKey)
    {
        return WrappedModule.GetProperty(propertyKey).IsTruthy();
    }

    /// <summary>
    /// Returns the wrapped article reference itself.
    /// </summary>
    public Model.Article ForInvolvedObjects() => WrappedModule;
}
