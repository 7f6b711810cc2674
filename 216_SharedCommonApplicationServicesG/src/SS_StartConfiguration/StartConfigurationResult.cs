/*
 * Extends the get-configuration result so that Clone returns a StartConfigurationResult, reusing
 * the base clone for the configuration copy.
 */
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainModel;

namespace Shared.Common.ApplicationServices.General.SS_StartConfiguration
{
    public class StartConfigurationResult : GetConfigurationResult, ICloneable<StartConfigurationResult>
    {
        public StartConfigurationResult Clone()
        {
            GetConfigurationResult getConfigurationResult = base.Clone();

            // The base Clone returns the base type, so its copied configuration is moved into a
            // new instance of this type.
            return new StartConfigurationResult
                   {
                       Configuration = getConfigurationResult.Configuration
                   };
        }
    }
}
