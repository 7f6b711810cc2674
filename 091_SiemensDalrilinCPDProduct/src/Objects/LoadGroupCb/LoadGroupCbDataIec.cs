/*
 * Plain settable container for an IEC load group's repository, environment, infeed helper, infeed
 * and load-group model; NetProperties is read through the infeed settings.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb
{
    public class LoadGroupCbDataIec
    {
        public ILoadGroupCbIecRepository LoadGroupCbRepository { get; set; }

        public ICpdMainCircuitEnvironmentIec MainCircuitEnvironment { get; set; }

        public IInfeedIecHelper InfeedHelper { get; set; }

        public InfeedIecModel Infeed { get; set; }

        public LoadGroupIecModel LoadGroup { get; set; }

        /// <summary>
        /// Yields null when Infeed is unset.
        /// </summary>
        public IIecElectricalNetProperties NetProperties => Infeed?.InfeedSettings.ElectricalNet;
    }
}
