/*
 * Combines the two public main-circuit environment interfaces and adds the property names of the
 * IEC and UL defaults for feeders, infeeds and loads, a solution graph and enumeration of IEC
 * feeders. BackendServiceContainer returns one resolved instance as both interfaces.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Product.LoadFeeder
{
    using System.Collections.Generic;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Plugin.Product.ElectricalSettings;
    using Cyravex.Plugin.Product.LoadFeeder2;

    public interface IInternalMainCircuitEnvironment : IMainCircuitEnvironment2, IMainCircuitEnvironment3
    {
        string FeederDefaultsIecPropertyName { get; }

        string FeederDefaultsUlPropertyName { get; }

        ISolutionGraph Graph { get; }

        string InfeedDefaultsIecPropertyName { get; }

        string InfeedDefaultsUlPropertyName { get; }

        string LoadDefaultsIecPropertyName { get; }

        string LoadDefaultsUlPropertyName { get; }

        IEnumerable<ExtensibleGroup> GetAllIecFeeders();
    }
}
