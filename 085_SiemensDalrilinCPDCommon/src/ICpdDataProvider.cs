namespace Siemens.Dalrilin.CPD.Common;

using System;


using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;

using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// Inteface for a provider of CP data.
/// </summary>
public interface ICpdDataProvider
{
    /// <summary>
    /// Gets the main circuit environment containing all defaults / properties for Iec.
    /// </summary>
    ICpdMainCircuitEnvironmentIec MainCircuitEnvironmentIec { get; }

    /// <summary>
    /// Gets the main circuit environment containing all defaults / properties for Ul.
    /// </summary>
    ICpdMainCircuitEnvironmentUl MainCircuitEnvironmentUl { get; }

    /// <summary>
    /// Gets the infeed helper for Ul.
    /// </summary>
    IInfeedUlHelper InfeedHelperUl { get; }

    /// <summary>
    /// Gets the infeed helper for Iec.
    /// </summary>
    IInfeedIecHelper InfeedHelperIec { get; }

    /// <summary>
    /// Provides the overall feeder status.
    /// </summary>
    /// <param name="feeder">The feeder to be checked</param>
    /// <returns>The feeder status</returns>
    FeederStatus GetStatusForFeeder(ICpdFeeder feeder);

    /// <summary>
    /// Provide the overall status for a load.
    /// </summary>
    /// <param name="cpdElectricalLoad">The load to be checked.</param>
    /// <returns>The load status.</returns>
    LoadStatus GetStatusForLoad(ICpdElectricalLoad cpdElectricalLoad);

    /// <summary>
    /// Gets the nominal current of a Circuit breaker.
    /// </summary>
    /// <param name="mlfb">The circuit breakers MLFB.</param>
    /// <returns>The nominal current Iq.</returns>
    ValueWithUnit GetNominalCurrentInOfCircuitBreaker(string mlfb);

    /// <summary>
    /// Gets the short circuit current Iq of a Circuit breaker.
    /// </summary>
    /// <param name="mlfb">The circuit breakers MLFB.</param>
    /// <param name="nominalVoltage">The voltage value with unit</param>
    /// <returns>The short circuit current Iq.</returns>
    ValueWithUnit GetShortCircuitBreakingCapacityIqOfCircuitBreaker(string mlfb, ValueWithUnit nominalVoltage);

    /// <summary>
    /// Gets the short circuit tripping threshold of a Circuit breaker. If not present, null is returned.
    /// </summary>
    /// <param name="mlfb">The circuit breakers MLFB.</param>
    /// <param name="tolerance">The tolerance in percent</param>
    /// <returns>The tripping treshold current. If not present in the circuit breaker, returns null.</returns>
    ValueWithUnit GetShortCircuitTrippingCurrentOfCircuitBreaker(string mlfb, int tolerance);

    /// <summary>
    /// Checks if feeder has missing devices.
    /// </summary>
    /// <param name="feeder">The feeder to be checked.</param>
    /// <returns>True if missing devices are present, false otherwise.</returns>
    bool HasFeederMissingDevices(ICpdFeeder feeder);

    /// <summary>
    /// Sets the calculation results of csv calculation for Iec.
    /// </summary>
    /// <param name="feeder">The feeder that was calculated.</param>
    /// <param name="result">The calculation results.</param>
    void SetCalculationResults(IFeederIec feeder, CableDimensioningSavingResult result);

    /// <summary>
    /// Sets the calculation results of csv calculation for Ul.
    /// </summary>
    /// <param name="feeder">The feeder that was calculated.</param>
    /// <param name="result">The calculation results.</param>
    void SetCalculationResults(IFeederUl feeder, CableDimensioningSavingResultUl result);

    /// <summary>
    /// Sets the calculation results of csv calculation for Iec or Ul of a loadgroup device.
    /// </summary>
    /// <param name="loadgroupProtector">The feeder that was calculated.</param>
    /// <param name="result">The calculation results.</param>
    /// <param name="graph">Graph of the project.</param>
    void SetCalculationResults(ILoadGroupCb loadgroupProtector, CableDimensioningSavingResult result, IGraph graph);

    /// <summary>
    /// Gets the calculation results of csv calculation for Iec.
    /// </summary>
    /// <param name="feeder">The feeder from which the calculation results are requested.</param>
    /// <returns>The feeder calculation results.</returns>
    CableDimensioningSavingResult GetCalculationResult(IFeederIec feeder);

    /// <summary>
    /// Gets the calculation results of csv calculation for Ul.
    /// </summary>
    /// <param name="feeder">The feeder from which the calculation results are requested.</param>
    /// <returns>The feeder calculation results.</returns>
    CableDimensioningSavingResultUl GetCalculationResult(IFeederUl feeder);

    /// <summary>
    /// Gets the calculation results of csv calculation for Iec or ul.
    /// </summary>
    /// <param name="loadgroupProtector">The loadgroup device from which the calculation results are requested.</param>
    /// <returns>The feeder calculation results.</returns>
    CableDimensioningSavingResult GetCalculationResult(ILoadGroupCb loadgroupProtector);

    /// <summary>
    /// Adds or removes an exclamation mark icon to the overview device which are invalidated.
    /// </summary>
    /// <param name="controlsGroup">Instance of IReadOnlyGroup with FeederRole = ControlDevice.</param>
    /// <param name="caption">The caption shown in the popup window.</param>
    /// <param name="message">The message shown in the popup window.</param>
    void InvalidateFeederDevices(IReadOnlyGroup controlsGroup, string caption, string message);

    /// <summary>
    /// Returns resulting current of the infeed, predecessor and successor infeeds.
    /// </summary>
    /// <param name="infeed">Instance of a infeed.</param>
    /// <returns>Resulting current.</returns>
    ValueWithUnit GetInfeedResultingCurrent(InfeedIecModel infeed);

    /// <summary>
    /// Returns resulting current of the infeed, predecessor and successor infeeds.
    /// </summary>
    /// <param name="infeed">Instance of a infeed.</param>
    /// <param name="mainSwitchType">Type of the main switch.</param>
    /// <returns>Resulting current.</returns>
    ValueWithUnit GetInfeedResultingCurrent(InfeedUlModel infeed, MainSwitchType mainSwitchType);

    /// <summary>
    /// Stores the position of the infeed group in the main circuit view in the persistent storage.
    /// </summary>
    /// <param name="infeedGroup">An infeed group.</param>
    /// <param name="position">The position of the infeed group as a comma separated x,y string.</param>
    void SetInfeedGroupPositionInMainCircuitView(IReadOnlyGroup infeedGroup, string position);

    /// <summary>
    /// Gets the stored infeed position in main circuit view.
    /// </summary>
    /// <param name="infeedGroup">An infeed group.</param>
    /// <returns>The stored position of the infeed group as a comma separated x,y string.</returns>
    string GetInfeedGroupPositionInMainCircuitView(IReadOnlyGroup infeedGroup);

    /// <summary>
    /// Removes an infeed position from the persistent storage. Thus, the position is updated the next time the project in the cpd graph is opened.
    /// </summary>
    /// <param name="infeedGroup">An infeed group.</param>
    void RemoveInfeedGroupPositionFromPersistentStorage(IReadOnlyGroup infeedGroup);

    /// <summary>
    /// Sets the status of the StsSimulation:
    /// false - The StsSimulation was valid at the last calculation of the feeder.
    /// true - The StsSimulation was invalid at the last calculation of the feeder.
    /// </summary>
    /// <param name="loadFeederGroup">A loadFeeder Group</param>
    /// <param name="isInvalid">A boolean value resaembling if the StsSimulation is valid (false) or invalid (true).</param>
    /// <param name="graph">Current Graph Instance.</param>
    void SetStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup, bool isInvalid, IGraph graph);

    /// <summary>
    /// Removes the StsSimulation validity status from a feeder.
    /// </summary>
    /// <param name="loadFeederGroup">The loadFeeder Group for which the validity status should be removed.</param>
    /// <param name="graph">The current grapn instance.</param>
    void RemoveStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup, IGraph graph);

    /// <summary>
    /// Returns the validity status of a StsSimulation.
    /// </summary>
    /// <param name="loadFeederGroup">A loadFeeder Group.</param>
    /// <returns>True if the StsSimulation is invalid and false if the simulation is valid.</returns>
    bool GetStsSimulationInvalidStatus(IReadOnlyGroup loadFeederGroup);

    /// <summary>
    /// Provide Trip current for 3VA fuse.
    /// </summary>
    /// <param name="mlfb">Mlfb of feeder fuse.</param>
    /// <param name="ratedCurrentOfFeeder">Ampacity.</param>
    /// <param name="pickupValue">Setpoint for the overload protection rating.</param>
    /// <param name="motorPower">Motor Power.</param>
    /// <param name="motorEfficiency">Efficiency class.</param>
    /// <param name="temperature">Max ambient temperature.</param>
    /// <returns>Current.</returns>
    double GetTripCurrentFor3VA(string mlfb, double ratedCurrentOfFeeder, double pickupValue, int motorPower, MotorEfficiencyClass motorEfficiency, int temperature);

    /// <summary>
    /// Provide Rated current for 3VA fuse.
    /// </summary>
    /// <param name="mlfb">Mlfb of feeder fuse.</param>
    /// <param name="temperature">Max ambient temperature.</param>
    /// <param name="useTemperatureDependendCurrent">If TripCurrentFor3VA should be used.</param>
    /// <returns>Current.</returns>
    double GetRatedCurrent3VA(string mlfb, int temperature, bool useTemperatureDependendCurrent);

    /// <summary>
    /// Provides the Conductor minimum Ampacity according to UL508.
    /// </summary>
    /// <param name="infeed">Infeed.</param>
    /// <returns>Conductor current.</returns>
    double GetConductorMinimumAmpacityUl(InfeedUlModel infeed);

    /// <summary>
    /// Gets the UL overload protection current.
    /// </summary>
    /// <param name="feeder">The feeder the current should be calculated for.</param>
    /// <returns>The overload protection current.</returns>
    double GetUlOverloadProtectionCurrent(IFeederUl feeder);

    /// <summary>
    /// Get the infeed settings.
    /// </summary>
    /// <param name="cpdFeeder">The feeder.</param>
    /// <returns>The infeed settings.</returns>
    ICpdInfeed GetInfeedSettings(ICpdFeeder cpdFeeder);
}
