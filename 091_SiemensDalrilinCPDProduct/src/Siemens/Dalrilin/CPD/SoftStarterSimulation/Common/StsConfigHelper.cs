using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Voltage = Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.Voltage;
using Cyravex.Base.Ui.Controls;
using DataPoint = Cyravex.Base.Ui.Controls.DataPoint;

namespace Siemens.Dalrilin.CPD.SoftStarterSimulation.Common
{
    /// <summary>
    /// This is a local helper class for Sts Configurator Helper class.
    /// </summary>
    public static class StsConfigHelper
    {
        #region Const_Values
        /// <summary>
        /// The minimum relative starting current limit id.
        /// </summary>
        private const string m_ExpectedMinimumRelStartingCurrentLimitId = "SelectionTab.ExpectedMinimumRelStartingCurrentLimit";

        /// <summary>
        /// The number of starts identifier
        /// </summary>
        public const string NumberOfStartsId = "SelectionTab.NumOfStarts";

        /// <summary>
        /// The on period identifier
        /// </summary>
        public const string OnPeriodId = "SelectionTab.OnPeriod";

        /// <summary>
        /// The no motor selected 
        /// </summary>
        public const string NoMotorSelected = "No motor selected!";

        /// <summary>
        /// The relative starting current limit
        /// </summary>
        public const string RelativeStartingCurrentLimitId = "GraphTab.RelStartingCurrent";
        #endregion

        #region Public_Methods

        /// <summary>
        /// Appends a display text with unit.
        /// </summary>
        /// <param name="displayText">The display text.</param>
        /// <param name="unit">The unit.</param>
        /// <returns>
        /// A string with the type {displayText}[{unit}].
        /// </returns>
        public static string DisplayTextWithUnit(string displayText, string unit)
        {
            return displayText + " [" + unit + "]";
        }

        /// <summary>
        /// Determines whether the voltage ramp is enabled or not.
        /// </summary>
        /// <param name="app">
        /// Object holding interfaces of the ApplicationParameters Simulation Configurator.
        /// </param>
        /// <returns>
        /// Returns true if the voltage ramp is enabled, false otherwise.
        /// </returns>
        public static bool IsVoltageRampEnabled(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            // The voltage ramp applies only when the simulation is not based on a load class.
            return !app.IsSimulationBasedOnLoadClass.Value;
        }

        /// <summary>
        /// Gets the display text for absolute starting torque.
        /// </summary>
        /// <param name="app">
        /// Object holding interfaces of the ApplicationParameters Simulation Configurator.
        /// </param>
        /// <returns>Returns a string with the display text and unit.</returns>
        public static string GetAbsoluteStartingTorqueDisplayText(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return DisplayTextWithUnit(app.AbsoluteStartingTorque.DisplayText, app.AbsoluteStartingTorque.Unit);
        }

        /// <summary>
        /// Gets the error text for rated Power.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="motor">Object holding interfaces of the Simulation Configurator.</param>
        /// <param name="load">An interface representing an electrical Load.</param>
        /// <returns>
        /// A string with the rated power error text.
        /// </returns>
        public static string GetRatedPowerErrorMessage(CultureInfo currentCulture, IMotorSimulation motor, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => motor);
            ArgumentValidator.AssertNotNull(() => load);
            var errMessage = GetValueOutOfRangeErrorMessage(currentCulture, load.StsAppContainer);
            // IEC loads use the IEC power limits; every other load type uses the UL limits.
            double minValue = load is ElectricalLoadIecModel ? Constants.RatedPowerMinIec : Constants.RatedPowerMinUl;
            double maxValue = load is ElectricalLoadIecModel ? Constants.RatedPowerMaxIec : Constants.RatedPowerMaxUl;
            // Arguments fill the localized format: name, then minimum with unit, then maximum with
            // unit.
            return string.Format(
                currentCulture,
                errMessage,
                motor.RatedPower.DisplayText,
                minValue,
                motor.RatedPower.Unit,
                maxValue,
                motor.RatedPower.Unit);
        }

        /// <summary>
        /// Gets the error text for rated Current.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="motor">Object holding interfaces of the Simulation Configurator.</param>
        /// <param name="load">An interface representing an electrical Load.</param>
        /// <returns>
        /// A string with the rated current error text.
        /// </returns>
        public static string GetRatedCurrentErrorMessage(CultureInfo currentCulture, IMotorSimulation motor, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => motor);
            ArgumentValidator.AssertNotNull(() => load);
            // Only the minimum depends on the load type; the maximum current is shared by both.
            double minValue = load is ElectricalLoadIecModel ? Constants.RatedCurrentMinIec : Constants.RatedCurrentMinUl;
            var errMessage = GetValueOutOfRangeErrorMessage(currentCulture, load.StsAppContainer);
            return string.Format(
                currentCulture,
                errMessage,
                motor.RatedCurrent.DisplayText,
                minValue,
                motor.RatedCurrent.Unit,
                Constants.RatedCurrentMax,
                motor.RatedCurrent.Unit);
        }

        /// <summary>
        /// Gets the error text for value out of range.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="app">The Sts app container.</param>
        /// <returns>
        /// A string with the value out of range error text.
        /// </returns>
        public static string GetValueOutOfRangeErrorMessage(CultureInfo currentCulture, StsAppContainer app)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => app);
            return app.GetText("Error_ValueOutOfRangeWithUnits", currentCulture);
        }

        /// <summary>
        /// Gets the error text for absolute starting current.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="applicationParameters">Object holding interfaces of the Application Parameters Simulation Configurator.</param>
        /// <param name="load">An interface representing an electrical Load.</param>
        /// <param name="minRange">The minimum range.</param>
        /// <param name="maxRange">The maximum range.</param>
        /// <returns>
        /// A string with the absolute starting current error text.
        /// </returns>
        public static string GetAbsoluteStartingCurrentErrorMessage(
            CultureInfo currentCulture,
            IApplicationParametersSimulation applicationParameters,
            ICpdElectricalLoad load,
            double minRange,
            double maxRange)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => applicationParameters);
            var format = GetValueOutOfRangeErrorMessage(currentCulture, load.StsAppContainer);
            return string.Format(
                currentCulture,
                format,
                applicationParameters.AbsoluteStartingCurrentLimit.DisplayText,
                minRange,
                "A",
                maxRange,
                "A");
        }

        /// <summary>
        /// Gets the error text for moment of inertia.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="stsAppContainer">The Sts app container.</param>
        /// <returns>
        /// A string with the moment of inertia error text.
        /// </returns>
        public static string GetMomentOfInertiaErrorMessage(CultureInfo currentCulture, StsAppContainer stsAppContainer)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => stsAppContainer);
            return string.Format(currentCulture, stsAppContainer.GetText("Error_ValueIsRequired", currentCulture), stsAppContainer.GetText("ModelPropertyDescription_MomentOfInertiaLoad", currentCulture));
        }

        /// <summary>
        /// Gets the error text for time.
        /// </summary>
        /// <param name="currentCulture">The current culture.</param>
        /// <param name="loadSimulation">Loads the simulation.</param>
        /// <param name="load">An interface representing an electrical Load.</param>
        /// <returns>A string with the time error text.</returns>
        public static string GetStartingTimeErrorMessage(CultureInfo currentCulture, ILoadSimulation loadSimulation, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => currentCulture);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => loadSimulation);
            var errMessage = GetValueOutOfRangeErrorMessage(currentCulture, load.StsAppContainer);
            // The 1 s to 360 s range shown here matches the range accepted by IsTimeValid.
            return string.Format(
                currentCulture,
                errMessage,
                loadSimulation.StartingTime.DisplayText,
                1,
                "s",
                360,
                "s");
        }

        /// <summary>
        /// Gets the voltage for Iec.
        /// </summary>
        /// <param name="electricalLoadIec">The electrical Load Iec.</param>
        /// <returns>
        /// A voltage as a Iec value.
        /// </returns>
        private static Voltage GetIecVoltage(IElectricalLoadIec electricalLoadIec)
        {
            // The minimum nominal voltage is matched against the integer values of the enum
            // members; a missing net or any other voltage falls back to 400 V.
            var minimumVoltage = electricalLoadIec.ElectricalNet?.NominalVoltage?.Minimum.AsInt();
            if (minimumVoltage != null)
            {
                switch (minimumVoltage)
                {
                    case (int)Voltage.Voltage_400:
                        return Voltage.Voltage_400;
                    case (int)Voltage.Voltage_500:
                        return Voltage.Voltage_500;
                    case (int)Voltage.Voltage_690:
                        return Voltage.Voltage_690;
                }
            }

            return Voltage.Voltage_400;
        }

        /// <summary>
        /// Gets the voltage for Ul.
        /// </summary>
        /// <param name="electricalLoad">The ElectricalLoad.</param>
        /// <returns>
        /// A voltage as a Iec value.
        /// </returns>
        private static Voltage GetUlVoltage(IElectricalLoadUl electricalLoad)
        {
            // Both wye variants map to their line voltage; a null net or any unlisted value falls
            // back to 480 V.
            var minimumVoltage = electricalLoad.ElectricalNet?.NominalVoltage;
            if (minimumVoltage != null)
            {
                switch (minimumVoltage)
                {
                    case UlMainCircuitVoltage.AC240:
                        return Voltage.Voltage_240;
                    case UlMainCircuitVoltage.AC480:
                    case UlMainCircuitVoltage.AC480Y_277:
                        return Voltage.Voltage_480;
                    case UlMainCircuitVoltage.AC600:
                    case UlMainCircuitVoltage.AC600Y_347:
                        return Voltage.Voltage_600;
                }
            }

            return Voltage.Voltage_480;
        }

        /// <summary>
        /// Sets the voltage.
        /// </summary>
        /// <param name="electricalLoad">The electrical Load.</param>
        /// <returns>
        /// A Voltage based on the inputs.
        /// </returns>
        public static Voltage SetVoltage(ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            // Anything that is not an IEC model goes down the UL path. A load that implements
            // neither interface reaches GetUlVoltage as null and fails when it is dereferenced.
            var voltage = electricalLoad is ElectricalLoadIecModel loadIec ? GetIecVoltage(loadIec) : GetUlVoltage(electricalLoad as IElectricalLoadUl);
            return voltage;
        }

        /// <summary>
        /// Sets the frequency.
        /// </summary>
        /// <param name="electricalLoad">The electrical Load.</param>
        /// <returns>
        /// A Frequency based on the inputs.
        /// </returns>
        public static Frequency SetFrequency(ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            // Only exactly 60 gives 60 Hz; a missing or any other frequency gives 50 Hz.
            return electricalLoad.ElectricalNet?.Frequency?.AsInt() == 60 ? Frequency.Frequency_60Hz : Frequency.Frequency_50Hz;
        }

        /// <summary>
        /// Determines whether sts app container is required
        /// </summary>
        /// <param name="electricalLoad">The electrical load.</param>
        /// <param name="currentCulture">The current culture.</param>
        /// <returns>
        /// True/False if the Sts App Container is required
        /// </returns>
        public static bool IsNewStsAppContainerRequired(ICpdElectricalLoad electricalLoad, CultureInfo currentCulture)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            ArgumentValidator.AssertNotNull(() => currentCulture);
            // A new container is needed when none exists or when its culture name differs from the
            // current culture's name, compared ordinally, so the texts are reloaded in the right
            // language.
            return electricalLoad.StsAppContainer == null
                   || electricalLoad.StsAppContainer.ContainerCultureName == null
                   || !electricalLoad.StsAppContainer.ContainerCultureName.Equals(currentCulture.Name, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Conversion factor.
        /// </summary>
        /// <param name="load">The electrical load.</param>
        /// <returns>
        /// Returns the conversion factor for lb-ft to N-m.
        /// </returns>
        public static double LbftToNmConversionFactor(ICpdElectricalLoad load)
        {
            // IEC torque is already in N·m, so the factor is 1; for other loads, 1 lb-ft equals
            // 1.3558 N·m.
            return load is ElectricalLoadIecModel ? 1.0 : 1.3558179483314003;
        }

        /// <summary>
        /// Determines whether [is time valid].
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns>
        ///   <c>true</c> if [is time valid] [the specified time]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTimeValid(double time)
        {
            // Accepts times strictly above 0 and below 361, so 360 s is the largest whole value
            // allowed. This matches the 1 to 360 s range shown by GetStartingTimeErrorMessage.
            return time > 0 && time < 361;
        }

        /// <summary>
        /// Gets the altitude value of an IEC load.
        /// </summary>
        /// <param name="loadDevice">The the load's device.</param>
        /// <param name="load">The electrical load.</param>
        /// <param name="infeedHelper">An helper to get the maximum installation attitude value.</param>
        /// <returns>
        /// An double value representing the Elevation, 3281 if the load is an UL load or the configured value in case of a IEC load (1000 if none is configured).
        /// </returns>
        public static double GetInstallationAltitude(IReadOnlyDevice loadDevice, ICpdElectricalLoad load, IInfeedIecHelper infeedHelper)
        {
            if (load is ElectricalLoadIecModel)
            {
                // A null helper, device, group or settings falls back to 1000. UL loads always
                // return 3281, which is about 1000 m expressed in feet.
                double? elevation = infeedHelper
                    ?.GetInfeedSettings(loadDevice?.GetGroup())
                    ?.MaximumInstallationAltitude
                    .AsDouble();

                return elevation ?? 1000.0;
            }

            return 3281.0;
        }

        /// <summary>
        /// Determines whether simulation is based on load class
        /// </summary>
        /// <param name="load">The simulation configuration load</param>
        /// <returns> returns True/False if simulation is based on load class</returns>
        public static bool IsSimulationBasedOnLoadClass(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return load.IsSimulationBasedOnLoadClass.Value;
        }

        /// <summary>
        /// Gets the load configurator header
        /// </summary>
        /// <param name="load">The simulation configuration load</param>
        /// <returns> returns the load configurator header</returns>
        public static string GetLoadConfiguratorHeader(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return IsSimulationBasedOnLoadClass(load) ?
                load.LoadClassType.DisplayText + " - " + load.LoadClassType.Value :
                load.LoadLabel.DisplayText + " - " + load.LoadType.Value;
        }

        /// <summary>
        /// Gets the on period display text.
        /// </summary>
        /// <param name="additionalFunctions">the simulation additional functions</param>
        /// <returns>the On Period text prefix in the selection tab</returns>
        public static string GetOnPeriodDisplayText(IAdditionalFunctionsSimulation additionalFunctions)
        {
            ArgumentValidator.AssertNotNull(() => additionalFunctions);
            return DisplayTextWithUnit(additionalFunctions.OnPeriod.DisplayText, additionalFunctions.OnPeriod.Unit);
        }

        /// <summary>
        /// Gets the torque at rated speed display text.
        /// </summary>
        /// <param name="load">the simulation load</param>
        /// <returns>the torque at rated speed text prefix in the selection tab</returns>
        public static string GetTorqueAtRatedSpeedDisplayText(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return DisplayTextWithUnit(load.TorqueAtRatedSpeed.DisplayText, load.TorqueAtRatedSpeed.Unit);
        }

        /// <summary>
        /// Gets the moment of inertia display text.
        /// </summary>
        /// <param name="load">the simulation load</param>
        /// <returns>the moment of inertia text prefix in the selection tab</returns>
        public static string GetMomentOfInertiaDisplayText(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            // Uses the unit of the load shaft next to the inertia label, not the unit of the
            // inertia value itself.
            return DisplayTextWithUnit(load.MomentOfInertia.DisplayText, load.LoadShaft.Unit);
        }

        /// <summary>
        /// Gets if the Load moment of inertia calculation method is 'MomentOfInertiaEstimatorWithKnownStartingTime'
        /// </summary>
        /// <param name="load">the simulation load</param>
        /// <returns>
        /// Returns true if the Load moment of inertia calculation method is 'MomentOfInertiaEstimatorWithKnownStartingTime' and false otherwise
        /// </returns>
        public static bool IsLoadMomentOfInertiaCalculationMethodStartingTime(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            // True only when the method list has exactly three items and the third one is
            // selected; any other list length gives false.
            return load.MomentOfInertiaEstimationMethod.Items.Count() == 3
                   && load.MomentOfInertiaEstimationMethod.Value == load.MomentOfInertiaEstimationMethod.Items.ElementAt(2);
        }

        /// <summary>
        /// Gets the starting time display text.
        /// </summary>
        /// <param name="load">the simulation load</param>
        /// <returns>the starting time text prefix in the selection tab</returns>
        public static string GetStartingTimeDisplayText(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return DisplayTextWithUnit(load.StartingTime.DisplayText, load.StartingTime.Unit);
        }

        /// <summary>
        /// Gets the estimated starting time display text.
        /// </summary>
        /// <param name="load">the simulation load</param>
        /// <returns>the starting time text prefix in the selection tab</returns>
        public static string GetEstimatedStartingTimeDisplayText(ILoadSimulation load)
        {
            ArgumentValidator.AssertNotNull(() => load);
            return DisplayTextWithUnit(load.RealStartingTime.DisplayText, load.RealStartingTime.Unit);
        }

        /// <summary>
        /// Determines whether parameters in soft starter load are valid
        /// </summary>
        /// <param name="simulationState">The simulation state</param>
        /// <returns> True/False if the soft starter load parameters are valid</returns>
        public static bool IsSoftStarterLoadParametersValid(this SimulationState simulationState)
        {
            if (simulationState == null)
            {
                return false;
            }

            // Load-class mode needs a class other than the not-applicable entry; a null class is
            // also invalid.
            if (simulationState.LoadState.IsSimulationBasedOnLoadClass)
            {
                return simulationState.LoadState.LoadClassInputs.LoadClass != null
                    && !simulationState.LoadState.LoadClassInputs.LoadClass.Equals(
                        "Class_NotApplicable",
                        StringComparison.OrdinalIgnoreCase);
            }

            // Load-type mode rejects a null curve type and one specific curve identifier, compared
            // case-insensitively.
            return simulationState.LoadState.LoadTypeInputs.LoadCurveType != null
                && !simulationState.LoadState.LoadTypeInputs.LoadCurveType.Equals(
                    "127b91da-42b3-4ea8-a588-94a0ca448b65",
                    StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Determines whether Ex Certifications in Sts Configurator are valid
        /// </summary>
        /// <param name="stsAppContainer">The Sts App container</param>
        /// <returns>
        /// True/False if Ex certifications are valid
        /// </returns>
        public static bool IsSoftStarterExCertificationValid(this StsAppContainer stsAppContainer)
        {
            var isMOW = GetBooleanElementValue(stsAppContainer, "AdditionalFunctions.MotorOverloadProtection");
            var isTMP = GetBooleanElementValue(stsAppContainer, "AdditionalFunctions.ThermistorMotorProtection");
            var isAtEx = GetBooleanElementValue(stsAppContainer, "AdditionalFunctions.AtexCertificate");
            // Only one combination is rejected: an ATEX certificate requested with neither motor
            // overload protection nor thermistor protection enabled. Missing elements count as
            // false, so an empty container passes.
            var isNotValid = (!isMOW && !isTMP) && isAtEx;
            return !isNotValid;
        }

        /// <summary>
        /// Determines whether moment of inertia is valid
        /// </summary>
        /// <param name="simulationState"> The simulation state </param>
        /// <returns> True/False if moment of inertia is valid </returns>
        public static bool IsMomentOfInertiaValid(this SimulationState simulationState)
        {
            ArgumentValidator.AssertNotNull(() => simulationState);
            // The moment of inertia must be entered by hand only in load-type mode when no
            // estimation method is chosen; then it has to be strictly positive. All other cases
            // pass.
            if (!simulationState.LoadState.IsSimulationBasedOnLoadClass
                && simulationState.LoadState.LoadTypeInputs?.MomentOfInertiaCalculationMethod?.Equals("None", StringComparison.OrdinalIgnoreCase)
                == true)
            {
                return simulationState.LoadState.LoadTypeInputs.MomentOfInertia > 0;
            }

            return true;
        }

        /// <summary>
        /// Determines whether starting time is valid
        /// </summary>
        /// <param name="loadTypeInputs"> The load type inputs </param>
        /// <returns> True/False if starting time is valid </returns>
        public static bool IsStartingTimeValid(this ILoadTypeInputs loadTypeInputs)
        {
            bool isCorrectMethod = loadTypeInputs?.MomentOfInertiaCalculationMethod?.Equals(
                "MomentOfInertiaEstimatorWithKnownStartingTime",
                StringComparison.OrdinalIgnoreCase) == true;
            // The starting time is validated only when the method uses a known starting time; with
            // any other method, or null inputs, the result is true.
            return !isCorrectMethod || IsTimeValid(loadTypeInputs.StartingTimeForMoICalculation);
        }

        /// <summary>
        /// Determines whether load is valid for soft starter simulation
        /// </summary>
        /// <param name="simulationState"> The simulation state </param>
        /// <param name="stsAppContainer">The sts app container</param>
        /// <returns> True/False if the load is valid </returns>
        public static bool IsSoftStarterLoadValid(SimulationState simulationState, StsAppContainer stsAppContainer)
        {
            ArgumentValidator.AssertNotNull(() => simulationState);
            // Short-circuits in order; the certification check reads the container directly, so
            // stsAppContainer must not be null.
            return IsSoftStarterLoadParametersValid(simulationState)
                   && IsSoftStarterExCertificationValid(stsAppContainer)
                   && IsMomentOfInertiaValid(simulationState)
                   && IsStartingTimeValid(simulationState.LoadState.LoadTypeInputs);
        }

        /// <summary>
        /// Gets the motor configurator header
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <param name="txtprovider">The text provider</param>
        /// <returns> A string of the motor configurator header </returns>
        public static string GetMotorConfiguratorHeader(IMotorSimulation motor, ITextProvider txtprovider)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return motor.MotorLabel.DisplayText + " " + txtprovider.GetCurrentCultureText("SimulationPurpose");
        }

        /// <summary>
        /// Gets the rated power display text
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the rated power display text </returns>
        public static string GetRatedPowerDisplayText(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return DisplayTextWithUnit(motor.RatedPower.DisplayText, motor.RatedPower.Unit);
        }

        /// <summary>
        /// Gets the rated current display text
        /// </summary>
        /// <param name="electricalLoad">The electrical load</param>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the rated current text </returns>
        public static string GetRatedCurrentDisplayText(ICpdElectricalLoad electricalLoad, IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // UL loads show the fixed FLA label instead of the localized name with its unit.
            return electricalLoad is ElectricalLoadUlModel ?
                Strings.CurrentFLA :
                DisplayTextWithUnit(motor.RatedCurrent.DisplayText, motor.RatedCurrent.Unit);
        }

        /// <summary>
        /// Gets the number of poles
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the number of poles </returns>
        public static string GetNumberOfPoles(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return motor.NumberOfPoles.Value;
        }

        /// <summary>
        /// Gets the service factor
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the service factor </returns>
        public static string GetServiceFactor(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return motor.ServiceFactor.Value;
        }

        /// <summary>
        /// Gets the Article number
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> A string of the article number </returns>
        public static string GetArticleNumber(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // When a motor is selected, the article number is the first space-separated token of
            // the motor's Mlfb value; otherwise the whole value is returned.
            return motor?.MotorMlfb != null && motor.ActualRatedPower.Value > 0
                ? motor.MotorMlfb.Value.Split(" ")[0]
                : motor?.MotorMlfb?.Value;
        }

        /// <summary>
        /// Gets the efficiency class
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the efficiency class or the given motor value if the article doesn't exist </returns>
        public static string GetEfficiencyClass(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // Token 2 of the space-separated Mlfb value is taken as the efficiency class. A value
            // with fewer than three tokens throws IndexOutOfRangeException.
            return motor?.MotorMlfb != null && IsMotorSelected(motor)
                ? motor.MotorMlfb.Value.Split(" ")[2]
                : motor.MotorMlfb.Value;
        }

        /// <summary>
        /// Gets the manufacturer
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns a string of the manufacturer or the given motor value if the article doesn't exist </returns>
        public static string GetManufacturer(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // Token 1 of the space-separated Mlfb value is taken as the manufacturer.
            return motor?.MotorMlfb != null && IsMotorSelected(motor)
                ? motor.MotorMlfb.Value.Split(" ")[1]
                : motor.MotorMlfb.Value;
        }

        /// <summary>
        /// Gets the motor rated power
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns the motor rated power or 0 if null </returns>
        public static double GetMotorRatedPower(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return IsMotorSelected(motor) ? motor.ActualRatedPower.Value : 0.0;
        }

        /// <summary>
        /// Gets the motor rated current
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns the motor rated current or 0 if null </returns>
        public static double GetMotorRatedCurrent(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return IsMotorSelected(motor) ? motor.ActualRatedCurrent.Value : 0.0;
        }

        /// <summary>
        /// Gets the motor rated torque
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns the motor rated torque or 0 if null </returns>
        public static double GetMotorRatedTorque(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return IsMotorSelected(motor) ? motor.ActualRatedTorque.Value : 0.0;
        }

        /// <summary>
        /// Determines whether is a motor selected
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns true if a motor is selected, false otherwise </returns>
        public static bool IsMotorSelected(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // A motor counts as selected when its actual rated power is neither NaN nor zero; the
            // rated value getters below return 0 otherwise.
            return !double.IsNaN(motor.ActualRatedPower.Value) && !motor.ActualRatedPower.Value.IsZero();
        }

        /// <summary>
        /// Gets the rated torque display text
        /// </summary>
        /// <param name="motor">The simulation configurator motor param</param>
        /// <returns> returns the rated torque display text with unit </returns>
        public static string GetRatedTorqueDisplayText(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return DisplayTextWithUnit(motor.RatedTorque.DisplayText, motor.RatedTorque.Unit);
        }

        /// <summary>
        /// Gets the description for the relative starting torque in the graph tab
        /// </summary>
        /// <param name="culture">the culture</param>
        /// <param name="load">the electrical load</param>
        /// <returns>the description of the relative starting torque</returns>
        public static string GetDescriptionRelativeStartingTorque(CultureInfo culture, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => culture);
            ArgumentValidator.AssertNotNull(() => load);
            return load.StsAppContainer.GetText("ApplicationParameters_RelativeStartingTorque_Description", culture);
        }

        /// <summary>
        /// Gets the torque points
        /// </summary>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns>the IEnumerable with the torque points chart or null if motor torque chart is null</returns>
        public static IEnumerable<DataPoint> GetTourquePoints(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // An empty chart gives an empty sequence, but a non-empty chart whose first entry is
            // null gives null, so callers must handle both.
            if (motor.SelectedMotorTorqueChart.Value.Count > 0)
            {
                var firstOrDefault = motor.SelectedMotorTorqueChart.Value.FirstOrDefault();
                if (firstOrDefault == null)
                {
                    return null;
                }

                // The projection is deferred, so the points are read when the result is
                // enumerated, not when this method returns.
                return firstOrDefault.Points.Select(p => new DataPoint(p.XValue, p.YValue));
            }

            return Enumerable.Empty<DataPoint>();
        }

        /// <summary>
        /// Finds the relative starting torque
        /// </summary>
        /// <param name="formatProvider">The format provider object.</param>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <param name="torquePoints">the list with the motor torque's points</param>
        /// <returns>relative breakdown torque</returns>
        public static double FindRelativeStartingTorque(IFormatProvider formatProvider, IMotorSimulation motor, IEnumerable<DataPoint> torquePoints)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            if (torquePoints == null || !torquePoints.Any())
            {
                return 0.0;
            }

            // Ratio of the first curve point's torque to the rated torque, rounded to two
            // decimals. Example: 52 over 20 gives 2.6; a NaN or zero rated torque gives 0.
            return Math.Round(
                double.IsNaN(motor.ActualRatedTorque.Value) || motor.ActualRatedTorque.Value.IsZero()
                    ? 0.0
                    : torquePoints.First().Y / motor.ActualRatedTorque.Value,
                2,
                MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Determines whether the motor relative breakdown torque is visible or not.
        /// </summary>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns>returns true if the motor relative breakdown torque is visible, false otherwise</returns>
        public static bool IsRelativeBreakdownTorqueVisible(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            var value = GetRelativeBreakdownTorqueValue(motor);
            return !double.IsNaN(value);
        }

        /// <summary>
        /// Gets the relative breakdown torque value
        /// </summary>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns>the relative breakdown torque value </returns>
        public static double GetRelativeBreakdownTorqueValue(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return motor.ActualRelBreakDownTorque.Value;
        }

        /// <summary>
        /// Gets the description of relative breakdown torque
        /// </summary>
        /// <param name="culture">the culture</param>
        /// <param name="load">the electrical load</param>
        /// <returns>the description of the relative breakdown torque</returns>
        public static string GetDescriptionRelativeBreakdownTorque(CultureInfo culture, ICpdElectricalLoad load)
        {
            ArgumentValidator.AssertNotNull(() => culture);
            ArgumentValidator.AssertNotNull(() => load);
            return load.StsAppContainer.GetText("RelativeBreakdownTorque_Description", culture);
        }

        /// <summary>
        /// Gets the relative pull up torque value
        /// </summary>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns> the relative pull up torque value </returns>
        public static double GetRelativePullupTorqueValue(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return motor.ActualRelPullupTorque.Value;
        }

        /// <summary>
        /// Determines whether the motor relative pull up torque is visible or not.
        /// </summary>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns> returns true if the motor relative pull up torque is visible, false otherwise </returns>
        public static bool IsRelativePullupTorqueVisible(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return !double.IsNaN(GetRelativePullupTorqueValue(motor));
        }

        /// <summary>
        /// Gets the description of relative pull up torque
        /// </summary>
        /// <param name="culture">The culture info</param>
        /// <param name="loadModel">The electrical load</param>
        /// <returns> the description of relative pull up torque </returns>
        public static string GetDescriptionRelativePullUpTorque(CultureInfo culture, ICpdElectricalLoad loadModel)
        {
            ArgumentValidator.AssertNotNull(() => culture);
            ArgumentValidator.AssertNotNull(() => loadModel);
            return loadModel.StsAppContainer.GetText("ModelPropertyDescription_RelativePullUpTorque", culture);
        }

        /// <summary>
        /// Determines if there is a rated power error
        /// </summary>
        /// <param name="culture">the culture</param>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns> a boolean if there is a rated power error </returns>
        public static bool RatedPowerError(CultureInfo culture, IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // Only relevant when selection is driven by power rather than current; a zero power
            // counts as not entered and raises no error.
            return !motor.IsAutoSelectionWrtRatedCurrent.Value &&
                   ((!motor.RatedPower.Value.IsZero() && !IsSoftStarterPowerValid(motor.RatedPower.Value)) ||
                   (!motor.RatedPower.Value.IsZero() && !IsSoftStarterPowerValid(motor.RatedPower.Value)));
        }

        /// <summary>
        /// Determines if there is a rated current error
        /// </summary>
        /// <param name="culture">the culture</param>
        /// <param name="motor">the simulation configurator motor params</param>
        /// <returns>a boolean if there is a rated current error</returns>
        public static bool RatedCurrentError(CultureInfo culture, IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            // The mirror check for current-driven selection; a zero current raises no error.
            return motor.IsAutoSelectionWrtRatedCurrent.Value && ((!motor.RatedCurrent.Value.IsZero() && !IsSoftStarterCurrentValid(motor.RatedCurrent.Value)) ||
                   (!motor.RatedCurrent.Value.IsZero() && !IsSoftStarterCurrentValid(motor.RatedCurrent.Value)));
        }

        /// <summary>
        /// Gets the torque display text for graph
        /// </summary>
        /// <param name="motor">he simulation configurator motor params</param>
        /// <returns>returns the torque display text with unit</returns>
        public static string GetTorqueDisplayTextForGraph(IMotorSimulation motor)
        {
            ArgumentValidator.AssertNotNull(() => motor);
            return DisplayTextWithUnit("Torque", motor.RatedTorque.Unit);
        }

        /// <summary>
        /// Soft starter power check to determine if this client-side value is valid for DALRILIN soft starters.
        /// </summary>
        /// <param name="ratedPower">The rated power</param>
        /// <returns>True if the rated power value lies within the IEC rated power minimum and maximum</returns>
        public static bool IsSoftStarterPowerValid(this double ratedPower)
        {
            // Always checks against the IEC power limits, whatever the load type; the UL limits
            // are used only in the error text.
            return ratedPower >= Constants.RatedPowerMinIec && ratedPower <= Constants.RatedPowerMaxIec;
        }

        /// <summary>
        /// Soft starter current check to determine if this client-side value is valid for DALRILIN soft starters.
        /// </summary>
        /// <param name="ratedCurrent">The rated current</param>
        /// <returns>True if the rated current value lies within the IEC rated current minimum and the rated current maximum</returns>
        public static bool IsSoftStarterCurrentValid(this double ratedCurrent)
        {
            // Uses the IEC minimum together with the shared current maximum.
            return ratedCurrent >= Constants.RatedCurrentMinIec && ratedCurrent <= Constants.RatedCurrentMax;
        }

        /// <summary>
        /// Soft starter motor validation check.
        /// </summary>
        /// <param name="motorState">The Configurator motor data.</param>
        /// <returns>
        /// True if motor is valid
        /// </returns>
        public static bool IsSoftStarterMotorValid(IMotorInputs motorState)
        {
            ArgumentValidator.AssertNotNull(() => motorState);
            return IsSoftStarterPowerValid(motorState.RatedPower) && IsSoftStarterCurrentValid(motorState.RatedCurrent);
        }

        /// <summary>
        /// Gets the application parameter's header text
        /// </summary>
        /// <param name="textProvider">The text provider.</param>
        /// <returns> the application parameter's header text </returns>
        public static string GetApplicationParameterHeader(ITextProvider textProvider)
        {
            if (textProvider == null)
            {
                return null;
            }

            return textProvider.GetCurrentCultureText("ApplicationParameters");
        }

        /// <summary>
        /// Determines if the relative current limit is visible or not.
        /// </summary>
        /// <param name="app">the simulation configurator application parameters params</param>
        /// <returns> returns true if the relative current limit is visible, false otherwise </returns>
        public static bool IsRelativeCurrentLimitVisible(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);

            return app.IsCurrentLimiting.Value && !app.IsSimulationBasedOnLoadClass.Value;
        }

        /// <summary>
        /// Determines if the current limit is checked
        /// </summary>
        /// <param name="app">the simulation configurator application parameters</param>
        /// <returns> returns true if the current limit is checked </returns>
        public static bool IsCurrentLimiting(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return app.IsCurrentLimiting.Value;
        }

        /// <summary>
        /// Gets the starting voltage display text
        /// </summary>
        /// <param name="app">the simulation configurator application parameters</param>
        /// <returns>a string with the starting voltage with unit</returns>
        public static string GetStartingVoltageDisplayText(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return DisplayTextWithUnit(app.StartingVoltage.DisplayText, app.StartingVoltage.Unit);
        }

        /// <summary>
        /// Gets the absolute starting current limit display text
        /// </summary>
        /// <param name="app">the simulation configurator application parameters</param>
        /// <returns> a string with the absolute starting current limit with unit </returns>
        public static string GetAbsoluteStartingCurrentLimitDisplayText(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return DisplayTextWithUnit(app.AbsoluteStartingCurrentLimit.DisplayText, app.AbsoluteStartingCurrentLimit.Unit);
        }

        /// <summary>
        /// Gets the voltage ramp starting time display text
        /// </summary>
        /// <param name="app">the simulation configurator application parameters</param>
        /// <returns> a string with the voltage ramp starting time with unit </returns>
        public static string GetVoltageRampStartingTimeDisplayText(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return DisplayTextWithUnit(app.StartingTime.DisplayText, app.StartingTime.Unit);
        }

        /// <summary>
        /// Gets the real starting time display text
        /// </summary>
        /// <param name="app">the simulation configurator application parameters</param>
        /// <returns> a string with the real starting time with unit </returns>
        public static string GetRealStartingTimeDisplayText(IApplicationParametersSimulation app)
        {
            ArgumentValidator.AssertNotNull(() => app);
            return DisplayTextWithUnit(app.RealStartingTime.DisplayText, app.RealStartingTime.Unit);
        }

        /// <summary>
        /// Determines if the absolute starting current limit is valid
        /// </summary>
        /// <param name="electricalLoad">the simulation configurator application parameters </param>
        /// <returns>returns true if the absolute starting current limit is valid, false otherwise </returns>
        public static bool IsAbsoluteStartingCurrentLimitValid(this ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            // The raw field value is first clamped into the allowed band, so a finite entry always
            // lands between the minimum and maximum; only NaN becomes 0 here and then falls back
            // to the relative limit.
            var value = GetAbsoluteStartingCurrentLimit(electricalLoad.StsAppContainer.GetNumericElementValue("GraphTab.AbsStartingCurrent"), electricalLoad);
            var absoluteStartingCurrent = double.IsNaN(value) ? 0.0 : value;
            var relativeStartingCurrentLimit = electricalLoad.StsSimulationState.ApplicationParameters.CurrentLimiting.RelativeStartingCurrentLimit;
            // A positive absolute starting current wins; otherwise the limit is derived from the
            // relative limit times the load current in amperes, rounded to two decimals away from
            // zero. Example: a relative limit of 3.5 and a load current of 12.4 A give 43.4 A.
            var currentLimit = !double.IsNaN(absoluteStartingCurrent) && absoluteStartingCurrent > 0 ? absoluteStartingCurrent : Math.Round(relativeStartingCurrentLimit * electricalLoad.Current.GetDouble(Unit.Ampere), 2, MidpointRounding.AwayFromZero);
            var minimumAbsoluteStartingCurrentLimit = AbsoluteStartingCurrentLimitMinimum(electricalLoad);
            var maximumAbsoluteStartingCurrentLimit = AbsoluteStartingCurrentLimitMaximum(electricalLoad);
            return currentLimit >= minimumAbsoluteStartingCurrentLimit && currentLimit <= maximumAbsoluteStartingCurrentLimit;
        }

        /// <summary>
        /// Absolute starting current limit Minimum Value
        /// </summary>
        /// <param name="electricalLoad">The electricalLoad</param>
        /// <returns>The double.</returns>
        private static double AbsoluteStartingCurrentLimitMinimum(ICpdElectricalLoad electricalLoad)
        {
            // Lower bound in amperes: the minimum of the relative starting current element times
            // the load current, rounded to two decimals. Example: a minimum of 1.3 and 20 A give
            // 26 A.
            return Math.Round(electricalLoad.StsAppContainer.GetMinimumValue(RelativeStartingCurrentLimitId) * Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase.LoadUlHelpers.GetElectricalLoadCurrent(electricalLoad), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Absolute starting current limit Maximum Value
        /// </summary>
        /// <param name="electricalLoad">The electricalLoad</param>
        /// <returns>The double</returns>
        private static double AbsoluteStartingCurrentLimitMaximum(ICpdElectricalLoad electricalLoad)
        {
            // Upper bound in amperes, built the same way from the maximum of the relative starting
            // current element. Example: a maximum of 5 and 20 A give 100 A.
            return Math.Round(electricalLoad.StsAppContainer.GetMaximumValue(RelativeStartingCurrentLimitId) * Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadBase.LoadUlHelpers.GetElectricalLoadCurrent(electricalLoad), 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Determines if the relative starting current limit is valid
        /// </summary>
        /// <param name="electricalLoad">the simulation configurator application parameters </param>
        /// <returns>returns true if the relative starting current limit is valid, false otherwise</returns>
        public static bool IsRelativeStartingCurrentLimitValid(ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(electricalLoad, nameof(electricalLoad));
            var relativeStartingCurrentLimit = electricalLoad.StsSimulationState.ApplicationParameters.CurrentLimiting.RelativeStartingCurrentLimit;
            // The lower bound comes from the numeric value of an element in the container, not
            // from its range, so it follows what the configurator currently computes.
            var minimumRelativeStartingCurrentLimit = electricalLoad.StsAppContainer.GetNumericElementValue(m_ExpectedMinimumRelStartingCurrentLimitId);
            return relativeStartingCurrentLimit >= minimumRelativeStartingCurrentLimit;
        }

        /// <summary>
        /// Soft starter voltage ramp starting time validation check.
        /// </summary>
        /// <param name="startingTime">The voltage ramp's starting time</param>
        /// <returns>
        /// True if startingTime is valid
        /// </returns>
        public static bool IsSoftStarterVoltageRampValid(this double startingTime)
        {
            return StsConfigHelper.IsTimeValid(startingTime);
        }

        /// <summary>
        /// Soft starter dialog application parameters validation check.
        /// </summary>
        /// <param name="electricalLoad">The electrical load</param>
        /// <returns>
        /// True if the app parameters are valid
        /// </returns>
        public static bool IsSoftStarterApplicationParametersValid(ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);

            // With current limiting on, both the absolute and the relative limits must pass;
            // otherwise only the voltage ramp time is checked.
            if (electricalLoad.StsSimulationState.ApplicationParameters.IsCurrentLimiting)
            {
                return IsAbsoluteStartingCurrentLimitValid(electricalLoad)
                    && IsRelativeStartingCurrentLimitValid(electricalLoad);
            }

            return StsConfigHelper.IsSoftStarterVoltageRampValid(electricalLoad.StsSimulationState.ApplicationParameters.VoltageRamp.RampUpTime);
        }

        /// <summary>
        /// Soft starter validation check for the number of starts.
        /// </summary>
        /// <param name="electricalLoad">The electrical load</param>
        /// <returns>
        /// True if number of starts per hour is valid
        /// </returns>
        public static bool IsNumberOfStartsValid(this ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            // Without a container there are no range limits, so the value is treated as invalid.
            if (electricalLoad.StsAppContainer == null)
            {
                return false;
            }

            var minNumberOfStarts = electricalLoad.StsAppContainer.GetMinimumValue(StsConfigHelper.NumberOfStartsId);
            var maxNumberOfStarts = electricalLoad.StsAppContainer.GetMaximumValue(StsConfigHelper.NumberOfStartsId);
            // The bounds are inclusive and are read from the container's range for the
            // number-of-starts element.
            return electricalLoad.StsSimulationState.AdditionalFunctions.NumberOfStartsPerHour >= minNumberOfStarts
                && electricalLoad.StsSimulationState.AdditionalFunctions.NumberOfStartsPerHour <= maxNumberOfStarts;
        }

        /// <summary>
        /// Soft starter validation check for the on period.
        /// </summary>
        /// <param name="electricalLoad">The electrical load</param>
        /// <returns>
        /// True if on period is valid
        /// </returns>
        public static bool IsOnPeriodValid(this ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);

            if (electricalLoad.StsAppContainer == null)
            {
                return false;
            }

            var minvalue = electricalLoad.StsAppContainer.GetMinimumValue(OnPeriodId);
            var maxValue = electricalLoad.StsAppContainer.GetMaximumValue(OnPeriodId);
            var onPeriod = electricalLoad.StsSimulationState.AdditionalFunctions.OnPeriod;
            // Inclusive bounds taken from the container's range for the on-period element.
            return onPeriod >= minvalue && onPeriod <= maxValue;
        }

        /// <summary>
        /// Soft starter dialog additional functions validation check.
        /// </summary>
        /// <param name="electricalLoad">The electrical load</param>
        /// <returns> True if the additional functions are valid </returns>
        public static bool IsSoftStarterAdditionalFunctionsValid(ICpdElectricalLoad electricalLoad)
        {
            ArgumentValidator.AssertNotNull(() => electricalLoad);
            return StsConfigHelper.IsNumberOfStartsValid(electricalLoad)
                   && StsConfigHelper.IsOnPeriodValid(electricalLoad);
        }

        /// <summary>
        /// Gets the absolute starting current limit.
        /// </summary>
        /// <param name="value">a double from the absolute starting current textbox</param>
        /// <param name="electricalLoadModel">the electrical load</param>
        /// <returns>a number between (motor rated current * minimum current limit) and (motor rated current * maximum current limit) </returns>
        public static double GetAbsoluteStartingCurrentLimit(double value, ICpdElectricalLoad electricalLoadModel)
        {
            var minimum = AbsoluteStartingCurrentLimitMinimum(electricalLoadModel);
            var maximum = AbsoluteStartingCurrentLimitMaximum(electricalLoadModel);

            // NaN means the field holds no number; 0 is returned instead of a clamped value so
            // callers can tell an empty entry from a real one.
            if (double.IsNaN(value))
            {
                return 0;
            }

            double result;

            // Clamps the value into [minimum, maximum]. Example: with a band of 26 to 100 A, an
            // entry of 120 becomes 100 and an entry of 10 becomes 26.
            if (value > maximum)
            {
                result = maximum;
            }
            else if (value < minimum)
            {
                result = minimum;
            }
            else
            {
                result = value;
            }

            return result;
        }

        /// <summary>
        /// Gets a boolean command from the element with the given Id.
        /// </summary>
        /// <param name="stsAppContainer">The Sts app container.</param>
        /// <param name="elementId">the element ID</param>
        /// <returns>a boolean </returns>
        private static bool GetBooleanElementValue(this StsAppContainer stsAppContainer, string elementId)
        {
            // Looks up the element by id; an id that is absent, or an element that is not a
            // BooleanInputElement, yields null and so reads as false rather than throwing.
            var booleanInputElement = stsAppContainer.EngineAdapter.Elements.All(e => e.Id != elementId)
                ? null
                : stsAppContainer.EngineAdapter.Elements.First(e => e.Id == elementId) as BooleanInputElement;

            if (booleanInputElement == null)
            {
                return false;
            }

            return booleanInputElement.Value;
        }
        #endregion Public_Methods
    }
}
