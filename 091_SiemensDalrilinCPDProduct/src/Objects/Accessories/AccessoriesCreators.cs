/*
 * Builds one creator per accessory kind and exposes each through its own property, plus all of
 * them together through All. The first constructor wires up the concrete creators from the IEC and
 * UL main circuit environments, the IEC fuse selector and the fuse holder provider. The second
 * constructor takes ready-made creators from the caller. Every property is get-only, so the set of
 * creators is fixed once construction finishes.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Creators;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class AccessoriesCreators : IAccessoriesCreators
    {
        public IAccessoryCreator LinkModuleCreator { get; }

        public IAccessoryCreator WiringKitCreator { get; }

        public IAccessoryCreator StandaloneSupportCreator { get; }

        public IAccessoryCreator MountingKitCreator { get; }

        public IAccessoryCreator TerminalBlockCreator { get; }

        public IAccessoryCreator BusBarAdapterCreator { get; }

        public IFuseHolderCreator FuseHolderCreator { get; }

        /// <summary>
        /// Builds a new seven-element array on each read, in the same order as the properties.
        /// FuseHolderCreator is part of it, so IFuseHolderCreator must be convertible to
        /// IAccessoryCreator.
        /// </summary>
        public IEnumerable<IAccessoryCreator> All
        {
            get
            {
                return new IAccessoryCreator[]
                {
                    LinkModuleCreator, WiringKitCreator, StandaloneSupportCreator, MountingKitCreator, TerminalBlockCreator, BusBarAdapterCreator, FuseHolderCreator
                };
            }
        }

        public AccessoriesCreators(
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl,
            IIecFuseSelector iecFuseSelector,
            FuseHolderProvider fuseHolderProvider)
        {
            // Five creators receive both environments. The bus bar adapter creator gets only the
            // IEC environment. The fuse holder creator gets the fuse selector, the provider and
            // the IEC environment, but not the UL one.
            LinkModuleCreator = new LinkModuleCreator(mainCircuitEnvironment, mainCircuitEnvironmentUl);
            WiringKitCreator = new WiringKitCreator(mainCircuitEnvironment, mainCircuitEnvironmentUl);
            StandaloneSupportCreator = new StandaloneAssemblySupportCreator(mainCircuitEnvironment, mainCircuitEnvironmentUl);
            MountingKitCreator = new MountingKitCreator(mainCircuitEnvironment, mainCircuitEnvironmentUl);
            TerminalBlockCreator = new TerminalBlockCreator(mainCircuitEnvironment, mainCircuitEnvironmentUl);
            BusBarAdapterCreator = new BusBarAdapterCreator(mainCircuitEnvironment);
            FuseHolderCreator = new FuseHolderCreator(iecFuseSelector, fuseHolderProvider, mainCircuitEnvironment);
        }

        public AccessoriesCreators(
            IAccessoryCreator linkModuleCreator,
            IAccessoryCreator wiringKitCreator,
            IAccessoryCreator standaloneSupportCreator,
            IAccessoryCreator mountingKitCreator,
            IAccessoryCreator terminalBlockCreator,
            IAccessoryCreator busBarAdapterCreator,
            IFuseHolderCreator fuseHolderCreator)
        {
            // Stores the given instances unchanged, so All returns exactly these creators.
            LinkModuleCreator = linkModuleCreator;
            WiringKitCreator = wiringKitCreator;
            StandaloneSupportCreator = standaloneSupportCreator;
            MountingKitCreator = mountingKitCreator;
            TerminalBlockCreator = terminalBlockCreator;
            BusBarAdapterCreator = busBarAdapterCreator;
            FuseHolderCreator = fuseHolderCreator;
        }
    }
}
