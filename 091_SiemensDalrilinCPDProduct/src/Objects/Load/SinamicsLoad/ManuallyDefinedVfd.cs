/*
 * A drive built from a load entered by hand. It takes its power, phase count and Mlfb from the
 * electrical load, and the net data through the base class. ConnectToLoad is public, so the same
 * object can be filled again from changed inputs.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad
{
    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Helpers;

    using Cyravex.Plugin;
    using Cyravex.Shared.Units;

    public class ManuallyDefinedVfd : LoadDefinedDriveBase
    {
        private string m_Mlfb;

        /// <summary>
        /// The base constructor runs first and asserts the load's device, so a null load is caught
        /// there before the checks below.
        /// </summary>
        public ManuallyDefinedVfd(ICpdElectricalLoad electricalLoad, ICpdInfeed infeed, ICpdFeeder feeder)
            : base(electricalLoad?.Device)
        {
            electricalLoad.AssertNotNull();
            infeed.AssertNotNull();
            feeder.AssertNotNull();
            ConnectToLoad(electricalLoad, infeed, feeder);
        }

        public override string Mlfb => m_Mlfb;

        public override string Source { get; } = "Manual";

        public void ConnectToLoad(ICpdElectricalLoad electricalLoad, ICpdInfeed infeed, ICpdFeeder feeder)
        {
            electricalLoad.AssertNotNull();
            ConnectToLoadBase(electricalLoad, infeed, feeder);
            RatedPower = electricalLoad.Power.GetDouble(Unit.Watt);
            Phases = LoadHelpers.IsSinglePhaseLoad(electricalLoad) ? 1 : 3;
            m_Mlfb = electricalLoad.OrderNumber;
        }
    }
}
