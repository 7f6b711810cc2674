namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// A common class with a generic header text as base for all other container classes.
    /// </summary>
    public class GeneralData
    {
        /// <summary>
        /// Generic header text information.
        /// </summary>
        public string HeaderText { get; set; }
    }


    /// <summary>
    /// additional generic data type the handle the stategroup and 
    /// deviceName parts of the general information
    /// </summary>
    public class GeneralLabelsData
    {
        /// <summary>
        /// Stategroup part of the GeneralLabel, e.g.  Converter or Axis for multi axis mode
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// deviceName part of the GeneralLabel
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// DeviceNameText re InfoButton message
        /// </summary>
        public string DeviceNameText { get; set; }

        /// <summary>
        /// SpecialProductPropertiesText re InfoButton message
        /// </summary>
        public string SpecialProductPropertiesText { get; set; }

        /// <summary>
        /// DetailedInformationText re InfoButton message
        /// </summary>
        public string DetailedInformationText { get; set; }

        /// <summary>
        /// MessagesText re InfoButton message
        /// </summary>
        public string MessagesText { get; set; }

        /// <summary>
        /// MotorCharacteristicsText re InfoButton message
        /// </summary>
        public string? MotorCharacteristicsText { get; set; }

        /// <summary>
        /// MechanicalBrakeText re InfoButton message
        /// </summary>
        public string MechanicalBrakeText { get; set; }
    }
}
