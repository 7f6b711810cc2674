/*
 * Settable service references shared by the Iec and Ul feeder view models; each starts as null
 * until the caller assigns it.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.FeatureFlags;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.ViewModelArgs
{
    public class FeederCommonCpdViewModelArgs
    {
        public ICpdAssistant Assistant { get; set; }

        public ICpdStatistics Statistics { get; set; }

        public ICpdService Service { get; set; }

        public IPluginCommandFactory PluginCommandFactory { get; set; }

        public ICpdFeatureService FeatureService { get; set; }

        public ISinamicsLoadHelper SinamicsLoadHelper { get; set; }

        public IHybridStarterHelper HybridStarterHelper { get; set; }
    }
}
