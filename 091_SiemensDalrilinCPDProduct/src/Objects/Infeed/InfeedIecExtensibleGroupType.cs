/*
 * A concrete infeed group type identified by a fixed Guid. It wires the injected settings and
 * circuit modules into its module list and hands out tree handlers bound to a new IEC standard on
 * each call.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    public class InfeedIecExtensibleGroupType : InfeedExtensibleGroupTypeBase
    {
        private readonly InfeedCircuitModuleBase m_CircuitModule;

        protected override Guid Id => GroupTypeId;

        public override ProgramModule ConfigureModule { get; }

        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                // A fresh properties module is created on every enumeration, ahead of the settings
                // and circuit modules.
                yield return new InfeedGroupPropertiesModuleBase();
                yield return this.ConfigureModule;
                yield return this.m_CircuitModule;
            }
        }

        public static Guid GroupTypeId { get; } = new Guid("4C622AE1-52C8-452C-BE6B-B1F6939121E4");

        public InfeedIecExtensibleGroupType(InfeedIecSettingsModuleBase configureModule, InfeedCircuitModuleBase circuitModule)
        {
            this.ConfigureModule = configureModule;
            this.m_CircuitModule = circuitModule;
        }

        /// <summary>
        /// Handlers are created per request, so no state is shared between tree operations.
        /// </summary>
        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new InfeedGroupExecuteHandler(new IEC());
        }

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
            return new InfeedGroupChildTreeExecuteHandler(new IEC(), child);
        }

        /// <summary>
        /// Hides the base check: here only this type and its subclasses count, while the base
        /// version accepts every infeed type.
        /// </summary>
        public static bool IsInfeedGroup(IReadOnlyGroup group)
        {
            if (group is not IReadOnlyExtensibleGroup extensibleGroup)
            {
                return false;
            }

            return extensibleGroup.Type is InfeedIecExtensibleGroupType;
        }
    }
}
