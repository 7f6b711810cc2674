/*
 * Describes one kind of extensible group, fixed by a Guid, and what the host needs for it. It
 * lists the modules shown for the group in order: properties, settings, then circuit. It also
 * builds new execute handlers for the group and for its tree children, each with a fresh UL
 * instance. IsInfeedGroup tests whether a read-only group has this type.
 */
using System;
using System.Collections.Generic;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;


namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed
{
    public class InfeedUlExtensibleGroupType : InfeedExtensibleGroupTypeBase
    {
        /// <summary>
        /// Id returns this value, so every instance of this group type reports the same identifier.
        /// </summary>
        public static Guid GroupTypeId { get; } = new Guid("1DF2CA99-D168-4811-A2A4-5BFD3FA74E06");


        private readonly InfeedCircuitModuleBase m_CircuitModule;

        public InfeedUlExtensibleGroupType(InfeedUlSettingsModuleBase configureModule, InfeedCircuitModuleBase circuitModule)
        {
            ConfigureModule = configureModule;
            m_CircuitModule = circuitModule;
        }

        protected override Guid Id => GroupTypeId;

        public override ProgramModule ConfigureModule { get; }

        /// <summary>
        /// A new properties module is created on each enumeration, while the two injected modules
        /// are the same instances every time.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return new InfeedGroupPropertiesModuleBase();
                yield return ConfigureModule;
                yield return m_CircuitModule;
            }
        }

        public override IProjectTreeExecuteHandler GetTreeExecuteHandler(IReadOnlyExtensibleGroup group)
        {
            return new InfeedGroupExecuteHandler(new UL());
        }

        public override IProjectTreeExecuteHandler GetChildTreeExecuteHandler(IReadOnlyExtensibleGroup group, IProjectTreeItem child)
        {
            return new InfeedGroupChildTreeExecuteHandler(new UL(), child);
        }

        /// <summary>
        /// A null or non-extensible group fails the pattern match and gives false.
        /// </summary>
        public static bool IsInfeedGroup(IReadOnlyGroup group)
        {
            if (group is IReadOnlyExtensibleGroup extensibleGroup)
            {
                return extensibleGroup.Type is InfeedUlExtensibleGroupType;
            }

            return false;
        }
    }
}
