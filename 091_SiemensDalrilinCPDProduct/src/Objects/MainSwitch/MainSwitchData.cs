/*
 * Bundles the repository, main circuit environment, infeed helper and infeed model a main switch
 * needs, in an IEC and a UL variant under a common empty base type.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchData
    {
    }

    public class MainSwitchDataIec : MainSwitchData
    {
        public IMainSwitchIecRepository MainSwitchRepository { get; set; }

        public ICpdMainCircuitEnvironmentIec MainCircuitEnvironment { get; set; }

        public IInfeedIecHelper InfeedHelper { get; set; }

        public InfeedIecModel Infeed { get; set; }
        /// <summary>
        /// Read from the infeed settings on each access; null while no infeed is set.
        /// </summary>
        public IIecElectricalNetProperties NetProperties => Infeed?.InfeedSettings.ElectricalNet;
    }

    public class MainSwitchDataUl : MainSwitchData
    {
        public IMainSwitchUlRepository MainSwitchRepository { get; set; }

        public ICpdMainCircuitEnvironmentUl MainCircuitEnvironment { get; set; }

        public IInfeedUlHelper InfeedHelper { get; set; }

        public InfeedUlModel Infeed { get; set; }
        public IUlElectricalNetProperties NetProperties => Infeed?.InfeedSettings.ElectricalNet;
    }
}
