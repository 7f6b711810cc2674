using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;

/// <summary>
/// Also an ISiplusExtremeDevice, which declares IsPropertyTrue itself. A single public method with
/// that signature satisfies it.
/// </summary>
internal interface IEt200SpDevice : IDeviceWithInterfaceModule, IBusinessObject, IEt200SpBaseDevice, ISiplusExtremeDevice, IDeviceWithProperties
{

    string DeviceId { get; }
    /// <summary>
    ///     The energy counter bytes needed by this device. Zero if no energy meter is present.
    /// </summary>
    ValueWithUnit EnergyMeterBytes { get; }

    /// <summary>
    ///     The ET200SP address space needed by this device.
    /// </summary>
    ValueWithUnit AddressSpace { get; }

    /// <summary>
    ///     Identifier redundant to AddressSpace
    /// </summary>
    ValueWithUnit MaxAddressSpace { get; }

    /// <summary>
    ///     Returns whether support for engineering system integration is possible for the given module.
    /// </summary>
    /// <param name="module">The module to check.</param>
    /// <returns>
    ///     True if the module is plugged into an ET200SP-BU (without CU support), or if it is plugged into
    ///     an ET200SP-BA (with CU support).
    /// </returns>
    bool IsEngineeringSystemIntegrationPossible(IModule module);

    /// <summary>
    /// Takes no graph, unlike IOrderListAccessoriesUpdater.AdjustAccessoryCount, which receives a
    /// total count together with the solution graph.
    /// </summary>
    void AdjustGeneratedAccessoryCount(string mlfb, int count);
}
