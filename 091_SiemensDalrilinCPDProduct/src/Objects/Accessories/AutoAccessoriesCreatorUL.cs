/*
 * Specializes the automatic accessory creation for UL feeders. It reads feeders through the UL
 * main circuit environment. The support check is not overridden, so the base rule applies and
 * every UL feeder gets accessories: power sockets get a fuse holder, and all other feeders get the
 * full set.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class AutoAccessoriesCreatorUl : AutoAccessoriesCreatorBase<UL>
    {
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironment;

        public AutoAccessoriesCreatorUl(IGraphHelper graphHelper,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironment, IStatusCalculationService statusCalculationService,
            INameService nameService, ICpdStatistics statistics, IAccessoriesCreators accessoriesCreators) : base(
            graphHelper, statusCalculationService, nameService, statistics, accessoriesCreators)
        {
            ArgumentValidator.AssertNotNull(() => mainCircuitEnvironment);

            m_MainCircuitEnvironment = mainCircuitEnvironment;
        }

        protected override IFeederCommon GetFeederCommon(IReadOnlyGroup loadFeederGroup)
        {
            // Wraps the group's first UL feeder in the common feeder model.
            return new FeederCommonModel(m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault());
        }
    }
}
