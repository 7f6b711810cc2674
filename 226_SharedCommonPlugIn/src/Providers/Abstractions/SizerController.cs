using Microsoft.AspNetCore.Mvc;

namespace Shared.Common.PlugIn.Providers.Abstractions
{
    /// <summary>
    /// This is just a workaround for the SFG conversion, in TST there's many controllers with PluginController as
    /// base class. In SFG we have a different versioning API now,
    /// so we have to convert all base classes to the new SizerController.
    /// </summary>
    [ApiController]
    public abstract class SizerController : Cyravex.Plugin.Cloud.PluginController
    {
        /// <summary>
        /// Only derived controllers may be created; this class adds nothing beyond the base and the
        /// ApiController behaviour.
        /// </summary>
        protected SizerController()
        {
        }
    }
}
