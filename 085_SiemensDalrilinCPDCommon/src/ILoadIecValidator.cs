namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Validation of IEC loads.
    /// </summary>
    public interface ILoadIecValidator
    {
        /// <summary>
        /// A load is considered complete when it meets the requirements
        /// of the minimal mandatory values needed to create an E-Circuit.
        /// Returns true if Type, Power and Voltage are set
        /// </summary>
        bool AreMandatoryPropertiesSet(IElectricalLoadIec load);

        /// <summary>
        /// Check if the power, voltage, and the given current match for an IEC load combination.
        /// WARNING: This considers only value ranges, which are defined for each voltage value.
        /// Additional combination limitations (e.g. for DC motors, by type of field supply)
        /// are not checked!!!!
        /// </summary>
        bool DoesCurrentFitPower(double current, int power, int voltage);

        /// <summary>
        /// Checks if the efficiency for the given load is valid.
        /// </summary>
        /// <returns>True if the combination is valid, false otherwise.</returns>
        bool IsEfficiencyValid(int powerW, double currentA, int voltageV);

        /// <summary>
        /// Gives the overall status of the load.
        /// </summary>
        LoadStatus Validate(IElectricalLoadIec load);
    }
}
