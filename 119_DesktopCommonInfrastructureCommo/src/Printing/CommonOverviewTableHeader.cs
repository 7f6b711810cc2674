namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Common overview table header as part of dossier
    /// </summary>
    public sealed class CommonOverviewTableHeader : ITableHeader
    {
        /// <summary>
        /// Table header column name
        /// </summary>
        public string AxisName { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string DimensioningMethod { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string MotorType { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string StaticTorque { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string RatedTorque { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string RatedSpeed { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string RatedPower { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string PowerUnit { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string Current { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string ControlUnit { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string ControllerName { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string ControlType { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string CycleClock { get; init; }

        /// <summary>
        /// Table header column name.
        /// </summary>
        public string Safety { get; init; }
    }
}
