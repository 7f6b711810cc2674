/*
 * Specializes the automatic accessory creation for IEC feeders. It reads feeders and loads through
 * the IEC main circuit environment. Only some load types qualify for accessories: directly
 * switched motors and power sockets that are not hybrid-switched, or any feeder with a fuse device
 * order number. Every other IEC feeder loses its accessories device on creation.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    public class AutoAccessoriesCreatorIec : AutoAccessoriesCreatorBase<IEC>
    {
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;

        public AutoAccessoriesCreatorIec(IGraphHelper graphHelper,
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironment, IStatusCalculationService statusCalculationService,
            INameService nameService, ICpdStatistics statistics, IAccessoriesCreators accessoriesCreators) : base(
            graphHelper, statusCalculationService, nameService, statistics, accessoriesCreators)
        {
            ArgumentValidator.AssertNotNull(() => mainCircuitEnvironment);

            m_MainCircuitEnvironment = mainCircuitEnvironment;
        }

        /// <summary>
        /// Wraps the group's first IEC feeder in the common feeder model used by the base class.
        /// </summary>
        protected override IFeederCommon GetFeederCommon(IReadOnlyGroup loadFeederGroup)
        {
            return new FeederCommonModel(m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault());
        }

        /// <summary>
        /// Direct-online or fuse-only loads qualify unless switched with Dalrilin technology; a fuse
        /// device with an order number qualifies in any case, since the &amp;&amp; binds before ||.
        /// </summary>
        protected override bool DoesFeederSupportAccessories(IReadOnlyGroup loadFeederGroup)
        {
            var loadIec = m_MainCircuitEnvironment.GetElectricalLoads(loadFeederGroup).FirstOrDefault();
            
            var feeder = m_MainCircuitEnvironment.GetFeeders(loadFeederGroup).FirstOrDefault();
            
            // Example: a hybrid-switched direct motor with a fuse order number returns true
            // through the right-hand operand; the same feeder with an empty order number returns
            // false.
            if (loadIec.LoadType.IsOneOf(CpdElectricalLoadType.MotorDirectlySwitched, CpdElectricalLoadType.PowerSocket)
                && feeder.SwitchingTechnology != FeederSwitchingTechnology.Hybrid
                || !string.IsNullOrEmpty(feeder.FuseDevice?.OrderNumber))
            {
                return true;
            }

            return false;
        }
    }
}
