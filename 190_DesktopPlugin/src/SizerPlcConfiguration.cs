/*
 * Forwards typed consequence lookups for a device and key to the assignable PlcConfiguration,
 * which must be set before GetConsequence is called.
 */
using Desktop.Common.Infrastructure.Commons;
using Cyravex.Plugin;
using Cyravex.Plugin.MotionControl;

namespace Desktop.Plugin
{
    public class SizerPlcConfiguration : IPlcConfiguration, ISizerPlcConfiguration
    {
        public Cyravex.Plugin.MotionControl.IPlcConfiguration PlcConfiguration { get; set; }

        public T GetConsequence<T>(IReadOnlyDevice device, string key)
        {
            return PlcConfiguration.GetConsequence<T>(device, key);
        }
    }
}
