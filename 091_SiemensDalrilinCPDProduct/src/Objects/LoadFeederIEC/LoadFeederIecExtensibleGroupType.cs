/*
 * Defines the IEC load feeder group type: a fixed Guid identity, one properties module as its only
 * program module, project-tree permissions built for the IEC standard, and a static test for
 * membership in this type.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC
{
    public class LoadFeederIecExtensibleGroupType : LoadFeeder.LoadFeederExtensibleGroupTypeBase
    {
        public static Guid GroupTypeId { get; } = new("D60B25B7-4A6B-4850-B3AB-8DA073C24567");

        private readonly LoadFeederIecGroupPropertiesModuleBase m_PropertiesModule;

        protected override Guid Id => GroupTypeId;

        public override IEnumerable<ProgramModule> ProgramModules
        {
            get
            {
                yield return m_PropertiesModule;
            }
        }

		public LoadFeederIecExtensibleGroupType(LoadFeederIecGroupPropertiesModuleBase propertiesModule)
        {
            m_PropertiesModule = propertiesModule;
        }

        public override IExtensibleGroupPermission ProjectTreePermissions(IReadOnlyExtensibleGroup group) => new LoadFeeder.LoadFeederGroupPermission(new IEC(), group);


		/// <summary>
		/// A null or non-extensible group makes the ?. yield null, so the test returns false.
		/// </summary>
		public static bool IsLoadFeederGroup(IReadOnlyGroup group)
		=> (group as IReadOnlyExtensibleGroup)?.Type is LoadFeederIecExtensibleGroupType;
    }
}
