namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// This class holds the fuse data required for the device selection
    /// </summary>
    public class FuseData
    {
        /// <summary>
        /// Gets or sets the MLFB number or Id of the fuse
        /// </summary>
        public string Mlfb
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ampere value
        /// </summary>
        public double Ampere
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the I2t value
        /// </summary>
        public double I2t
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ShortCircuitTripCurrent value
        /// </summary>
        public double ShortCircuitTripCurrent
        {
            get;
            set;
        }
    }
}
