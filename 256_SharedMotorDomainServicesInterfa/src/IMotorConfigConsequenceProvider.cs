using Shared.Common.DomainModel;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.DomainServices.Interfaces
{
    /// <summary>
    /// implements the provider of the consequences of the motor system configuration
    /// </summary>
    /// <remarks>(Common across applications OPD, G150, G130, and PDS)</remarks>
    public interface IMotorConfigConsequenceProvider : ICloneable<IMotorConfigConsequenceProvider>
    {
        /// <summary>
        /// returns the configuration consequences of all descendant objects and itself
        /// </summary>
        /// <param name="cancelToken">cancellation token for calculation</param>
        /// <returns></returns>
        IDictionary<string, object> GetConfigurationConsequences(CancellationToken cancelToken);
    }
}
