/*
 * Describes one infeed system: its main module, extension modules, slot counts, broad extension
 * connectors, cable connectors, terminal blocks and contactor bases. Set methods take inputs such
 * as the infeed side, a slot count, a connector count or a list of load feeders.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
internal interface IInfeedSystem
{
    string Id { get; }

    int ExtensionConnectorBroadCount { get; }

    /// <summary>
    /// Nullable, so callers must handle a system that has no main module.
    /// </summary>
    Article? MainModule { get; }

    int MainModuleSlotCount { get; }

    IEnumerable<Article> ExtensionModules { get; }

    int PreferredExtensionModuleSlotCount { get; }

    int SlotCount { get; }

    /// <summary>
    /// Extraneous slots are slots that were added manually by the end
    /// user. These are necessary to handle unspecified extension
    /// modules.
    /// </summary>
    int ExtraneousSlots { get; }

    ValueWithUnit InfeedSide { get; }

    /// <summary>
    /// The only settable property on this interface; every other change goes through the Set
    /// methods.
    /// </summary>
    bool HasSeparateConsumerTerminalBlock { get; set; }

    IEnumerable<Article> ContactorBases { get; }

    void SetExtensionConnectorsBroad(int count);

    IProductService ProductService { get; }

    bool HasSinglePoleTerminalBlock(ILoadFeeder forLoadFeeder);

    void SetSinglePoleTerminalBlocks(IEnumerable<ILoadFeeder> forLoadFeeders);

    void SetCableConnectors(string withConnectionType, string withSize, int count);

    void SetMainModule(string forInfeedSide);

    void SetExtensionModules(int forSlotCount);

    void SetContactorBases(IEnumerable<ILoadFeeder> forLoadFeeders);
}
