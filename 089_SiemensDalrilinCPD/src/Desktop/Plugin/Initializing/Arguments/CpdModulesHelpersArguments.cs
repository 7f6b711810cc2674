/*
 * Collects four helper references as settable properties that stay null until assigned: the IEC
 * and UL infeed helpers, a graph helper and a hybrid starter helper.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments
{
    public class CpdModulesHelpersArguments
    {
        #region Properties

        public IInfeedIecHelper InfeedIecHelper { get; set; }

        public IInfeedUlHelper InfeedUlHelper { get; set; }

        public IGraphHelper GraphHelper { get; set; }

        public IHybridStarterHelper HybridStarterHelper { get; set; }

        #endregion Properties
    }
}
