using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Provides object for accessing electrical product data.
    /// </summary>
    [PublicAPIAttribute]
    public interface IElectricalDataProvider
    {
        /// <summary>
        /// Members without a body must be implemented; members with a default-interface body can be
        /// left out.
        /// </summary>
        ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface);
        ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface);
        /// <summary>
        /// If not overridden, returns a null value with the unit Ampere, not 0 A.
        /// </summary>
        public ValueWithUnit GetSuppliedCurrent(IReadOnlyNetworkInterface networkInterface) => ValueWithUnit.CreateNull(Unit.Ampere);

        /// <summary>
        /// Check if this ElectricalDataProvider is for the provided DeviceType
        /// </summary>
        /// <param name="deviceType">device type to check</param>
        /// <returns>True if ElectricalDataProvider can be used for this DeviceType</returns>
        public bool IsForDeviceType(string deviceType) => false;
    }

    public interface IPluginProgramModulesProvider
    {
        /// <summary>
        /// Every overload defaults to an empty sequence, so a provider overrides only the lookups
        /// it supports. A default interface body is only reachable through the interface type.
        /// </summary>
        public IEnumerable<ProgramModule> ProgramModules(IReadOnlyDevice device) => Enumerable.Empty<ProgramModule>();

        /// <summary>
        ///   Find the modules, which can be added to another module.
        /// </summary>
        /// <param name="programModule">Module to check availabilty for.</param>
        /// <returns>Collection of modules, which could be added.</returns>
        public IEnumerable<ProgramModule> ProgramModules(ProgramModule programModule) => Enumerable.Empty<ProgramModule>();

        /// <summary>
        /// Find the modules, which can be added to another module.
        /// </summary>
        /// <param name="programModule">Module to check availabilty for.</param>
        /// <param name="device">The device the module to add will be on.</param>
        /// <returns>Collection of modules, which could be added.</returns>
        public IEnumerable<ProgramModule> ProgramModules(ProgramModule programModule, IReadOnlyDevice device) => Enumerable.Empty<ProgramModule>();

        /// <summary>
        /// Find the modules, which can be added to the catalog entry.
        /// </summary>
        /// <param name="catalogEntryId">The catalog entry id.</param>
        /// <returns>Collection of modules, which could be added.</returns>
        public IEnumerable<ProgramModule> ProgramModulesForCatalogEntry(string catalogEntryId) => Enumerable.Empty<ProgramModule>();

        /// <summary>
        ///   Find the modules, which can be added to another module.
        /// </summary>
        /// <param name="extensibleGroup">Module group to check availablilty for.</param>
        /// <returns>Collection of modules, which could be added.</returns>
        public IEnumerable<ProgramModule> ProgramModules(IReadOnlyExtensibleGroup extensibleGroup) => Enumerable.Empty<ProgramModule>();

        /// <summary>
        /// Find the modules, which can be added to another module.
        /// </summary>
        /// <param name="programModule">Module to check availabilty for.</param>
        /// <param name="extensibleGroup">The <see cref="IReadOnlyExtensibleGroup"/> the module to add will be in.</param>
        /// <returns>Collection of modules, which could be added.</returns>
        public IEnumerable<ProgramModule> ProgramModules(ProgramModule programModule, IReadOnlyExtensibleGroup extensibleGroup) => Array.Empty<ProgramModule>();
    }
}
