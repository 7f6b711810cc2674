/*
 * Holds the configuration returned by the configurator as a settable result. Clone copies the
 * configuration through its own Clone, and equality depends only on that configuration.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.ApplicationServices.General.SS_GetConfiguration
{
    public  class GetConfigurationResult : EqualityComparerBase<GetConfigurationResult>, ICloneable<GetConfigurationResult>
    {
        public IConfiguration Configuration { get; set; }
        
        public GetConfigurationResult Clone()
        {
            var resultObject = new GetConfigurationResult();

            // A result with no configuration clones to another empty result instead of failing.
            if (Configuration != null)
            {
                resultObject.Configuration = Configuration.Clone();
            }

            return resultObject;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is GetConfigurationResult compareAsGetConfigurationResult)) return false;

            // object.Equals treats two null configurations as equal and otherwise defers to the
            // configuration's own Equals.
            return object.Equals(Configuration, compareAsGetConfigurationResult.Configuration);
        }

        public override int GetHashCode()
        {
            int result = 0;

            // A null configuration contributes 0 to the hash.
            if (Configuration != null)
            {
                result += Configuration.GetHashCode();
            }

            return result;
        }
        
        
    }
}
