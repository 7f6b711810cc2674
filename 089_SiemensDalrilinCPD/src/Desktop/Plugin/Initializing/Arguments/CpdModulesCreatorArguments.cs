/*
 * Holds the UL and IEC feeder device creators and the accessories creators as settable properties.
 * Nothing is validated, so callers must assign each property they later read.
 */
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments
{
    public class CpdModulesCreatorArguments
    {
        #region Properties

        public IFeederDevicesCreatorUl FeederDevicesCreatorUl { get; set; }
        public IFeederDevicesCreatorIec FeederDevicesCreatorIec { get; set; }
        public IAccessoriesCreators AccessoriesCreators { get; set; }

        #endregion Properties
    }
}
