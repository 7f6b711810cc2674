namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Common overview table as part of dossier
    /// </summary>
    public class CommonOverviewRow
    {
        /// <summary>
        /// Dossier context data 
        /// </summary>
        public string MainGroupHeaderText { get; init; }

        /// <summary>
        /// Dossier column data
        /// </summary>
        public string ConverterHeaderText { get; init; }

        /// <summary>
        /// if a converter is sleep, a flag is shown
        /// </summary>
        public string ConverterHeaderFlag { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string AxisName { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string DimensioningMethod { get; init; }

        /// <summary>
        /// Dossier conditional column data
        /// </summary>
        public string PowerUnitType { get; init; }

        /// <summary>
        /// Dossier conditional column data
        /// </summary>
        public string RatedCurrent { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string MotorSeries { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string MotorStaticTorque { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string MotorRatedTorque { get; init; }

        /// <summary>
        /// Table column data
        /// </summary>
        public string MotorRatedSpeed { get; init; }

        /// <summary>
        /// Table column data.
        /// </summary>
        public string MotorRatedPower { get; init; }

        /// <summary>
        /// Dossier column data
        /// </summary>
        public string ControlUnitNameAndType { get; init; }

        /// <summary>
        /// Dossier conditional column data
        /// </summary>
        public string ControllerName { get; init; }

        /// <summary>
        /// Dossier conditional column data
        /// </summary>
        public string ControlType { get; init; }

        /// <summary>
        /// Dossier conditional column data
        /// </summary>
        public string CycleClock { get; init; }

        /// <summary>
        /// Table column data.
        /// </summary>
        public string Safety { get; init; }
    }
}
