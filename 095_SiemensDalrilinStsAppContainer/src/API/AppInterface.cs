/*
 * Turns string-valued input objects into named engine commands and reads chart elements back from
 * the engine. Each Input method checks its argument for null, then calls IEngineAdapter.Invoke
 * with a dotted command name and one string value per field. Some fields are sent only when a
 * string flag, sent just before them, is or is not exactly "false". The chart getters search the
 * adapter's element list by id instead of issuing commands, so they return whatever state earlier
 * Invoke calls produced.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.InputObjects;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using System;
using System.Collections.Generic;

namespace Siemens.Dalrilin.Sts.AppContainer.API
{
    public class AppInterface
    {
        /// <summary>
        /// Every input goes out through this adapter's Invoke, and every chart is read from its
        /// Elements.
        /// </summary>
        private readonly IEngineAdapter engineAdapter;
        public AppInterface(IEngineAdapter adapter)
        {
            engineAdapter = adapter;
        }

        public void InputEnvironmentAndSupply(EnvironmentAndSupply environmentAndSupply)
        {

            // A null argument throws before any command is sent, so this call never leaves the
            // engine half updated.
            if (environmentAndSupply is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }

            engineAdapter.Invoke("Update.DataTab.Supply.FrequencyElement", environmentAndSupply.Frequency);
            engineAdapter.Invoke("Update.DataTab.Supply.VoltageElement", environmentAndSupply.Voltage);

            engineAdapter.Invoke("Update.DataTab.Environment.TemperatureElement", environmentAndSupply.MaximumAmbientTemperature);
            engineAdapter.Invoke("Update.DataTab.Environment.AltitudeElement", environmentAndSupply.SiteAltitude);
        }

        public void InputMotor(Motor motor)
        {
            if (motor is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }

            engineAdapter.Invoke("Update.DataTab.Motor.AutoSelectionViaRatedCurrent", motor.IsAutoSelectionWrtRatedCurrent);

            const string false_value = "false";
            // This is an exact, case-sensitive string match. "false" sends the value as rated
            // power, while "False", "true", an empty string or null all send it as rated current.
            // ConsoleInterface lower-cases the form value first, so "False" from a form lands on
            // the power branch.
            if (motor.IsAutoSelectionWrtRatedCurrent == false_value)
            {
                engineAdapter.Invoke("Update.DataTab.Motor.RatedPowerElement", motor.RatedPower);
            }
            else
            {
                engineAdapter.Invoke("Update.DataTab.Motor.RatedCurrentElement", motor.RatedCurrent);
            }
            engineAdapter.Invoke("Update.DataTab.Motor.NumberOfPolesElement", motor.NumberOfPoles);
            engineAdapter.Invoke("Update.DataTab.Motor.UsedServiceFactorElement", motor.UsedServiceFactor);
        }

        public void InputLoad(Load load)
        {
            if (load is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }
            engineAdapter.Invoke("Update.DataTab.Load.simulationBasedOnLoadClass", load.IsSimulationBasedOnLoadClass);


            // Only the exact string "false" selects the load-curve path. Any other value, null
            // included, sends the load class and starting time instead. LoadBuilder writes the
            // flag as "true" or "false" to fit this test.
            if (load.IsSimulationBasedOnLoadClass == "false")
            {
                engineAdapter.Invoke("Update.DataTab.Load.LoadTypeElement", load.LoadCurveType);
            }
            else
            {
                engineAdapter.Invoke("Update.DataTab.Load.LoadClassTypeElement", load.LoadClass);
                // The estimated starting time goes to a graph-tab element, not to a load element.
                engineAdapter.Invoke("Update.GraphTab.RealStartingTime", load.EstimatedStartingTime);

            }
      }

        public void InputApplicationParameters(ApplicationParameters applicationParameters)
        {
            if (applicationParameters is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }
            engineAdapter.Invoke("Update.GraphTab.IsCurrentLimiting", applicationParameters.StartWithCurrentLimiting);

            const string false_value = "false";
            // The test is reversed here: the limit is sent for every value except exactly "false",
            // so an empty or null flag still sends it.
            if (applicationParameters.StartWithCurrentLimiting!=false_value)
            {
                engineAdapter.Invoke("Update.GraphTab.RelStartingCurrent", applicationParameters.RelativeStartingCurrentLimit);

            }
        }

        public void InputAdditionalFunctions(AdditionalFunctions additionalFunctions)
        {
            if (additionalFunctions is null)
            {
                throw new System.ArgumentNullException(string.Empty);
            }

            // The dialog is opened before a value is set inside it, and then the cancel action is
            // sent with "true". Only OverloadProtection is read from the input object.
            engineAdapter.Invoke("Update.SelectionTab.OpenAdditionalFunctions", string.Empty);
            engineAdapter.Invoke("Update.AdditionalFunctions.MotorOverloadProtection", additionalFunctions.OverloadProtection);
            engineAdapter.Invoke("Update.AdditionalFunctions.CancelButton", "true");
        }

        public ChartElement GetTorqueOverSpeedChart()
        {
            // Returns null when no element has this id, and throws InvalidCastException if the
            // element found is not a ChartElement. Elements must be a List<InputElementBase> at
            // runtime for the outer cast to succeed.
            return (ChartElement)((List<InputElementBase>)engineAdapter.Elements).Find(el => el.Id == "GraphTab.TorqueChart");

        }

        public ChartElement GetCurrentOverSpeedChart()
        {
            return (ChartElement)((List<InputElementBase>)engineAdapter.Elements).Find(el => el.Id == "GraphTab.CurrentChart");
        }

        public ChartElement GetStarterCycleChart()
        {
            return (ChartElement)((List<InputElementBase>)engineAdapter.Elements).Find(el => el.Id == "SelectionTab.SoftStartCycleChart");
        }

        public void NewSimulation()
        {
            engineAdapter.Invoke("NewSimulation", string.Empty);
        }
    }
}
