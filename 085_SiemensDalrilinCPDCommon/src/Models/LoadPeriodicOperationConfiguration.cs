namespace Siemens.Dalrilin.CPD.Common.Models
{
    using Siemens.Dalrilin.CPD.Common.Attributes;

    /// <summary>
    /// Periodic-duty values for a load. All members are marked as relevant to device selection.
    /// </summary>
    public class LoadPeriodicOperationConfiguration
    {
        /// <summary>
        /// Gets or sets the application motor current (in ampere)
        /// </summary>
        /// <value>
        /// The application motor current (in ampere).
        /// </value>
        [DeviceSelectionRelevant]
        public double ApplicationMotorCurrent { get; set; }
        /// <summary>
        /// Gets or sets the starting Current Factor (in ampere)
        /// </summary>
        /// <value>
        /// The starting Current factor(in ampere).
        /// </value>
        [DeviceSelectionRelevant]
        public double StartingCurrentFactor { get; set; } = 9;

        /// <summary>
        /// Gets or sets the switching cycles per Hour(s1)
        /// </summary>
        /// <value>
        /// The switching cycles per hour(s1).
        /// </value>
        [DeviceSelectionRelevant]
        public int SwitchingCyclesPerHour { get; set; } = 20;

        /// <summary>
        /// Gets or sets the start up time(s2)
        /// </summary>
        /// <value>
        /// The start up time(s2).
        /// </value>
        [DeviceSelectionRelevant]
        public double StartupTime { get; set; } = 1;

        /// <summary>
        /// Gets or sets the on time percentage(s2)
        /// </summary>
        /// <value>
        /// The on time percentage(s2).
        /// </value>
        [DeviceSelectionRelevant]
        public double OnTimePercentage { get; set; } = 20;
    }
}
