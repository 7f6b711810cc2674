using Siemens.Dalrilin.CableDimensioning.Common.Ul;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// Validation of UL loads, which checks against the UL master table.
    /// </summary>
    public interface ILoadUlValidator
    {
        /// <summary>
        /// A load is considered complete when it meets the requirements
        /// of the minimal mandatory values needed to create an E-Circuit.
        /// Returns true if Type, Power, Voltage are set
        /// </summary>
        bool AreMandatoryPropertiesSet(IElectricalLoadUl load);

        /// <summary>
        /// <para>Checks if the Voltage, Power and the Current-flags are matching.</para>
        /// <para>Checks are being executed using the UL Master Table.</para>
        /// </summary>
        /// <param name="flaCurrent">The current, flag indicates to be the "Current on the Nameplate". Or the real current.</param>
        /// <param name="power">The power, load values in [kW] or [horsepower].</param>
        /// <param name="voltage">Voltage of the load. This is the main circuit voltage.</param>
        /// <returns>True, if the values can refer to a given value in the UL Master Table. False, otherwise.</returns>
        bool DoesCurrentFitPower(double flaCurrent, double power, UlMainCircuitVoltage voltage);

        /// <summary>
        /// Gives the overall status of the UL load.
        /// </summary>
        LoadStatus Validate(IElectricalLoadUl load);
    }
}
