/*
 * Wraps the engine's load, starting-time and additional-function inputs for the model layer and
 * seeds them from saved load inputs. The constructor copies the adapter's elements.
 * InstantiateLoadElements then finds each input by a fixed Id and wraps it in the Cpd element type
 * that matches its engine type. When load inputs are given, it fills either the load-class fields
 * or the load-type fields, depending on IsSimulationBasedOnLoadClass, and announces that choice on
 * the shared EventAggregator. On the load-type path, the chosen moment-of-inertia estimation
 * method then decides whether the shaft value or the starting method and time are filled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using STS_3RW.Core;
using STS_3RW.Presenter.Events;
using Sts.Engine;
using Sts.Engine.VirtualUI;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration
{
    /// <summary>
    /// Connects the model layer with the Load Configuration
    /// </summary>
    public class LoadConfigurator:ILoadSimulation
    {
        /// <summary>
        /// List of Load elements
        /// </summary>
        private readonly List<InputElementBase> stsElements;
        /// <summary>
        /// The notification service
        /// </summary>
        private readonly INotificationService notificationService;

        /// <summary>
        /// Gets the is simulation based on load class.
        /// </summary>
        /// <value>
        /// The is simulation based on load class.
        /// </value>
        public CpdBooleanInputElement IsSimulationBasedOnLoadClass{ get; private set; }

        /// <summary>
        /// Gets the type of the load.
        /// </summary>
        /// <value>
        /// The type of the load.
        /// </value>
        public CpdListInputElement LoadType { get; private set; }

        /// <summary>
        /// Gets the type of the load class.
        /// </summary>
        /// <value>
        /// The type of the load class.
        /// </value>
        public CpdListInputElement LoadClassType { get; private set; }

        /// <summary>
        /// Gets the relative starting current limit.
        /// </summary>
        /// <value>
        /// The relative starting current limit.
        /// </value>
        public CpdListInputElement RelStartingCurrentLimit { get; private set; }

        /// <summary>
        /// Gets the load label.
        /// </summary>
        /// <value>
        /// The load label.
        /// </value>
        public CpdTextInputElement LoadLabel { get; private set; }

        /// <summary>
        /// Gets the moment of inertia.
        /// </summary>
        /// <value>
        /// The moment of inertia.
        /// </value>
        public CpdTextInputElement MomentOfInertia { get; private set; }

        /// <summary>
        /// Gets the load shaft.
        /// </summary>
        /// <value>
        /// The load shaft.
        /// </value>
        public CpdNumericInputElement LoadShaft { get; private set; }

        /// <summary>
        /// Gets the torque at rated speed.
        /// </summary>
        /// <value>
        /// The torque at rated speed.
        /// </value>
        public CpdNumericInputElement TorqueAtRatedSpeed { get; private set; }

        /// <summary>
        /// Gets the moment-of-inertia estimation method.
        /// </summary>
        /// <value>
        /// The moment-of-inertia estimation method.
        /// </value>
        public CpdListInputElement MomentOfInertiaEstimationMethod { get; private set; }

        /// <summary>
        /// Gets the selected load torque chart.
        /// </summary>
        /// <value>
        /// The selected load torque chart.
        /// </value>
        public CpdChartElement SelectedLoadTorqueChart { get; private set; }

        /// <summary>
        /// Gets the starting time.
        /// </summary>
        /// <value>
        /// The starting time.
        /// </value>
        public CpdNumericInputElement StartingTime { get; private set; }
        /// <summary>
        /// Gets the starting Time (for graph).
        /// </summary>
        /// <value>
        /// The  starting Time (for graph).
        /// </value>
        public CpdNumericInputElement RealStartingTime { get; private set; }

        /// <summary>
        /// Gets the starting method.
        /// </summary>
        /// <value>
        /// The starting method.
        /// </value>
        public CpdListInputElement StartingMethod { get; private set; }

        /// <summary>
        /// Gets the motor overload protection.
        /// </summary>
        /// <value>
        /// The motor overload protection.
        /// </value>
        public CpdBooleanInputElement MotorOverloadProtection { get; private set; }

        public CpdBooleanInputElement ThermistorMotorProtection { get; private set; }
        public CpdBooleanInputElement AtexCertification { get; private set; }
        /// <summary>
        /// These three ATEX combination flags are wrapped during initialization but are not
        /// assigned from the additional functions.
        /// </summary>
        public CpdBooleanInputElement AtexCertificationWithMotorOverloadProtection { get; private set; }
        public CpdBooleanInputElement AtexCertificationWithThermistorMotorProtection { get; private set; }
        public CpdBooleanInputElement AtexCertificationWithCompleteMotorProtection { get; private set; }

        /// <summary>
        /// A null engine adapter is accepted: stsElements stays null and every wrapped property
        /// stays null.
        /// </summary>
        public LoadConfigurator(IEngineAdapter engineAdapter, INotificationService notificationService, ILoadInputs loadState, IAdditionalFunctions additionalFunctions)
        {
            // Stored before the elements are built, because the text and numeric wrappers receive
            // it.
            this.notificationService = notificationService;
            if (engineAdapter != null)
            {
                stsElements = engineAdapter.Elements.ToList();
            }

            InstantiateLoadElements(loadState, additionalFunctions);
        }

        /// <summary>
        /// Instantiate Load elements
        /// </summary>
        private void InstantiateLoadElements(ILoadInputs loadState, IAdditionalFunctions additionalFunctions)
        {
            // Both a null adapter and an empty element list end here, before any property is
            // assigned.
            if (stsElements == null || !stsElements.Any())
            {
                return;
            }

            // Ids must match exactly; an element of another engine type makes the cast throw
            // InvalidCastException. Text and numeric wrappers get the notification service; list,
            // boolean and chart wrappers do not.
            IsSimulationBasedOnLoadClass = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "DataTab.Load.simulationBasedOnLoadClass"));
            LoadType = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Load.LoadTypeElement"));
            LoadClassType = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Load.LoadClassTypeElement"));
            RelStartingCurrentLimit = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Load.RelStartingCurrentElement"));
            LoadLabel = new CpdTextInputElement((TextInputElement)stsElements.Find(element => element.Id == "DataTab.Load.LoadLabelElement"), notificationService);
            MomentOfInertia = new CpdTextInputElement((TextInputElement)stsElements.Find(element => element.Id == "DataTab.Load.MomentOfInertiaElement"), notificationService);
            TorqueAtRatedSpeed = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "DataTab.Load.TorqueAtRatedSpeedElement"), notificationService);
            LoadShaft = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "DataTab.Load.LoadShaftElement"), notificationService);
            MomentOfInertiaEstimationMethod = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Load.EstimationMethodElement"));
            SelectedLoadTorqueChart = new CpdChartElement((ChartElement)stsElements.Find(element => element.Id == "DataTab.Load.LoadTorqueChartElement"));
            StartingTime = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "DataTab.Load.StartingTimeElement"), notificationService);
            StartingMethod = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "DataTab.Load.StartingMethodElement"));
            // Unlike the other load inputs, this one is taken from the graph tab, and it is the
            // field the load-class path fills with the estimated starting time.
            RealStartingTime = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "GraphTab.RealStartingTime"), notificationService);

            // Kept only as a local, not a property, and used once below to receive an empty value
            // after the load values are seeded.
            var openAdditionalFunctions = (TextInputElement)stsElements.Find(element => element.Id == "SelectionTab.OpenAdditionalFunctions");

            MotorOverloadProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.MotorOverloadProtection"));
            ThermistorMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.ThermistorMotorProtection"));
            AtexCertification = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificate"));
            AtexCertificationWithMotorOverloadProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithMotorOverloadProtection"));
            AtexCertificationWithThermistorMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithThermistorMotorProtection"));
            AtexCertificationWithCompleteMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithCompleteMotorProtection"));

            // Without saved load inputs, the wrappers exist but no values are seeded and the
            // additional functions are not applied.
            if (loadState == null)
            {
                return;
            }

            // The flag is set and published before the branch values, so SimulationTypeChanged
            // subscribers learn the mode before the branch-specific fields are filled.
            IsSimulationBasedOnLoadClass.Value = loadState.IsSimulationBasedOnLoadClass;
            EventAggregator.Instance.Publish(new SimulationTypeChanged(IsSimulationBasedOnLoadClass.Value));
            if (IsSimulationBasedOnLoadClass.Value)
            {
                // When GetValue gives null for the saved load class, the first list item is used,
                // or null if the list is empty.
                LoadClassType.Value = LoadClassType.GetValue(loadState.LoadClassInputs.LoadClass) ?? LoadClassType.Items.FirstOrDefault();
                // A NaN estimated starting time is replaced by 5.
                RealStartingTime.Value = double.IsNaN(loadState.LoadClassInputs.EstimatedStartingTime) ? 5 : loadState.LoadClassInputs.EstimatedStartingTime;
                // The enum is turned into the list's text form, with "4" as the default.
                RelStartingCurrentLimit.Value = GetRelativeStartingCurrentLimit(loadState.LoadClassInputs.RelativeStartingCurrentLimit) ?? "4";
            }
            else
            {
                // As on the load-class path, a curve type with no list entry falls back to the
                // first item.
                LoadType.Value = LoadType.GetValue(loadState.LoadTypeInputs.LoadCurveType) ?? LoadType.Items.FirstOrDefault();
                // A torque percentage of 0 counts as unset and becomes 100.
                TorqueAtRatedSpeed.Value = loadState.LoadTypeInputs.PercentageTorqueAtRatedSpeed == 0 ? 100 : loadState.LoadTypeInputs.PercentageTorqueAtRatedSpeed;
                // If the saved method has no entry, the second item is picked when the list has
                // more than one, otherwise the first. Three items give the second, one item gives
                // that item, and none gives null.
                MomentOfInertiaEstimationMethod.Value = MomentOfInertiaEstimationMethod.GetValue(loadState.LoadTypeInputs.MomentOfInertiaCalculationMethod) ?? (MomentOfInertiaEstimationMethod.Items.Count() > 1 ? MomentOfInertiaEstimationMethod.Items.ElementAt(1) : MomentOfInertiaEstimationMethod.Items.FirstOrDefault());
                // Runs after the method is set, because it branches on the key of the value just
                // chosen.
                InitializeMomentOfInertiaValues(MomentOfInertiaEstimationMethod.Value, loadState.LoadTypeInputs);
            }

            openAdditionalFunctions.UpdateValue(string.Empty);
            // Only motor overload, thermistor and ATEX certificate flags are passed in from
            // additionalFunctions.
            Helper.SetIfChanged(MotorOverloadProtection, additionalFunctions.MotorOverloadProtection);
            Helper.SetIfChanged(ThermistorMotorProtection, additionalFunctions.ThermistorMotorProtection);
            Helper.SetIfChanged(AtexCertification, additionalFunctions.AtexCertification);
        }

        /// <summary>
        /// Gets the relative starting current limit.
        /// </summary>
        /// <param name="relativeStartingCurrentLimit">The relative starting current limit.</param>
        private static string GetRelativeStartingCurrentLimit(RelativeStartingCurrentLimit relativeStartingCurrentLimit)
        {
            // Each member maps to its number divided by 100 as text, so
            // RelativeStartingCurrent_150 gives "1.5" and _800 gives "8"; any other value gives
            // "4".
            var relStartingCurrentLimit = relativeStartingCurrentLimit switch
            {
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_150 => "1.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_200 => "2",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_250 => "2.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_300 => "3",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_350 => "3.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_400 => "4",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_450 => "4.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_500 => "5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_550 => "5.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_600 => "6",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_650 => "6.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_700 => "7",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_750 => "7.5",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.RelativeStartingCurrentLimit.RelativeStartingCurrent_800 => "8",
                _ => "4"
            };
            return relStartingCurrentLimit;
        }

        /// <summary>
        /// Initializes the MomentOfInertia values.
        /// </summary>
        /// <param name="loadTypeInputs">The load type inputs.</param>
        private void InitializeMomentOfInertiaValues(string value,ILoadTypeInputs loadTypeInputs)
        {
            // The cases compare the key that GetKey returns for the chosen display value, not the
            // display text itself.
            switch (MomentOfInertiaEstimationMethod.GetKey(value))
            {
                // With no estimation, the model's moment of inertia goes straight into LoadShaft,
                // and the starting method is left as it is.
                case"None":
                    LoadShaft.Value = loadTypeInputs.MomentOfInertia;
                    break;
                case "MomentOfInertiaEstimatorWithKnownStartingTime":
                    // The nullable starting method is formatted with the invariant culture before
                    // lookup. When no entry is found, the first item is used.
                    StartingMethod.Value = StartingMethod.GetValue(loadTypeInputs.StartingMethod?.ToString(CultureInfo.InvariantCulture)) ?? StartingMethod.Items.FirstOrDefault();
                    StartingTime.Value =loadTypeInputs.StartingTimeForMoICalculation;
                    break;

                // Any other key only sets the starting method to the first item; LoadShaft and
                // StartingTime keep their current values.
                default:
                    StartingMethod.Value = StartingMethod.Items.FirstOrDefault();
                    break;
            }



        }
    }
}
