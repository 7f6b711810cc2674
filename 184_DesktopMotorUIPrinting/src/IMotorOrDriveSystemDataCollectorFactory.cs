using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Motor.UI.Printing
{
    /// <summary>
    /// Callers must read both tuple parts, because the flag decides which template the returned
    /// collector is printed with.
    /// </summary>
    public interface IMotorOrDriveSystemDataCollectorFactory
    {
        /// <summary>
        /// Creates the data collector.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>Data Collector and if a differnt template is needed</returns>
        (IBaseDataCollector dataCollector, bool loggingEnabled) CreateDataCollector(IReadOnlyDevice device);
    }
}
