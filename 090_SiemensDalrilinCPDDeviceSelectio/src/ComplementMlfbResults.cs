using System;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Represents the results of complemeting single device article mlfb
    /// </summary>
    [Flags]
    public enum ComplementMlfbResults : int
    {
        /// <summary>
        /// No results have been received yet
        /// </summary>
        None = 0,

        /// <summary>
        /// Mlfb complete or alternative has been successfuly provided
        /// </summary>
        Ok = 1 << 0,

        /// <summary>
        /// An alternative connection type on main side has been provided
        /// </summary>
        AlternativeConnectionTypeMain = 1 << 4,

        /// <summary>
        /// An alternative connection type on control side has been provided
        /// </summary>
        AlternativeConnectionTypeControl = 1 << 5,

        /// <summary>
        /// An alternative control voltage has been provided
        /// </summary>
        AlternativeControlVoltage = 1 << 8,

        /// <summary>
        /// An error occurred
        /// </summary>
        Error = 1 << 30,
    }
}
