using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Cyravex.Plugin;

namespace Desktop.Common.UI.Printing.DataCollectors.Interfaces
{
    /// <summary>
    /// Interface defining the basic collection methods of the device data collector
    /// </summary>
    public interface IBaseDataCollector
    {
        /// <summary>
        /// Retrieves collected general label data from <see cref="IReadOnlyAccessor">device's read only accessor</see> entity.
        /// </summary>
        /// <returns>General label data</returns>
        GeneralLabelsData GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Retrieves collected general state (validation result) data from <see cref="IReadOnlyAccessor" /> entity.
        /// </summary>
        /// <returns>Overall state data</returns>
        OverallState GetOverallState(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Retrieves collected general properties data from <see cref="IReadOnlyAccessor" /> entity.
        /// </summary>
        /// <returns>General properties data</returns>
        TableData GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Initializes the object, including all nested contextual sub data
        /// </summary>
        /// <param name="accessor">a read only accessor to the device object</param>
        /// <param name="culture">currently used culture for the UI</param>
        void Initialize(IReadOnlyAccessor accessor, CultureInfo culture);

        /// <summary>
        /// Deinitializes the main data structures (device object accessor)
        /// </summary>
        void Deinitialize();
    }
}
