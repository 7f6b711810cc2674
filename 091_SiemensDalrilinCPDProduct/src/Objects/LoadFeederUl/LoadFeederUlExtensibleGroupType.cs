/*
 * Defines the UL load feeder group type, the counterpart of the IEC type: a fixed Guid identity,
 * one UL properties module, project-tree permissions built for the UL standard, and a static
 * membership test.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl
{
    public class LoadFeederUlExtensibleGroupType : LoadFeeder.LoadFeederExtensibleGroupTypeBase
    {
        public static Guid GroupTypeId { get; } = new("25E7EC40-F346-40B6-8B7B-4CDB9C781EBC");

        private readonly LoadFeederUlGroupPropertiesModuleBase m_PropertiesModule;

        protected override Guid Id => GroupTypeId;

        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_PropertiesModule;
            }
        }

        public LoadFeederUlExtensibleGroupType(LoadFeederUlGroupPropertiesModuleBase propertiesModule)
        {
            m_PropertiesModule = propertiesModule;
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group) => new LoadFeeder.LoadFeederGroupPermission(new UL(), group);

		/// <summary>
		/// The UL group creator uses this to count load feeder groups under an infeed; a null or
		/// non-extensible group returns false.
		/// </summary>
		public static bool IsLoadFeederGroup(IReadOnlyGroup group)
		=> (group as IReadOnlyExtensibleGroup)?.Type is LoadFeederUlExtensibleGroupType;
    }
}
