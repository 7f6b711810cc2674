/*
 * Wraps the engine's virtual-UI input elements for a motor's additional functions in typed Cpd
 * adapter objects and fills them from a saved state. The constructor copies the engine's element
 * list, then InstantiateMotorElements looks up each element by its string id, wraps it, and
 * applies the given state if there is one. ResetAdditionalFunctions runs the same update with a
 * new AdditionalFunctionsState in reset mode, which leaves five fields untouched. All the wrapper
 * properties depend on the copied element list: when it is null or empty, none of them are created
 * and they stay null.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using Sts.Engine.VirtualUI;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using Siemens.Dalrilin.Sts.AppContainer.API.Model;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration
{
    /// <summary>
    /// Public face of the additional-functions inputs: each property is an adapter around one
    /// engine element, found once by id and kept for the object's lifetime.
    /// </summary>
    public class AdditionalFunctionsConfigurator : IAdditionalFunctionsSimulation, INotifyPropertyChanged
    {
        /// <summary>
        /// Copy of the engine's elements taken in the constructor. It is the lookup source for
        /// every wrapper, and it is null when no engine adapter was given.
        /// </summary>
        private readonly List<InputElementBase> stsElements;

        /// <summary>
        /// Numeric wrappers, unlike boolean, list and chart wrappers, are built with the
        /// notification service.
        /// </summary>
        public CpdNumericInputElement NumberOfStarts { get; private set; }
        public CpdNumericInputElement OnPeriod { get; private set; }
        public CpdChartElement SoftStartCycleChart { get; private set; }
        public CpdBooleanInputElement SideBySideMounting { get; private set; }
        public CpdBooleanInputElement HorizontalMounting { get; private set; }
        public CpdBooleanInputElement TorqueControl { get; private set; }
        public CpdBooleanInputElement BreakawayTorque { get; private set; }
        public CpdBooleanInputElement SoftTorque { get; private set; }
        public CpdBooleanInputElement MotorOverloadProtection { get; private set; }
        public CpdBooleanInputElement ThermistorMotorProtection { get; private set; }
        public CpdBooleanInputElement DeviceOverloadProtection { get; private set; }
        public CpdBooleanInputElement MotorHeating { get; private set; }
        public CpdBooleanInputElement SlowSpeedMode { get; private set; }
        public CpdBooleanInputElement Autoparameterization { get; private set; }
        public CpdBooleanInputElement PumpCleaning { get; private set; }
        public CpdBooleanInputElement AnalogOutput { get; private set; }
        public CpdBooleanInputElement ConditionMonitoring { get; private set; }
        public CpdBooleanInputElement FullSpeedReverseMode { get; private set; }
        public CpdBooleanInputElement ExternalBypassOperation { get; private set; }
        public CpdBooleanInputElement SafetyFunctionality { get; private set; }
        /// <summary>
        /// List-input wrappers are set from state through GetValue and fall back to the first item,
        /// not through Helper.SetIfChanged.
        /// </summary>
        public CpdListInputElement SafetyLevel { get; private set; }
        public CpdBooleanInputElement AlternativeStoppingFunction { get; private set; }
        public CpdListInputElement StoppingMode { get; private set; }
        public CpdNumericInputElement StoppingTime { get; private set; }
        public CpdListInputElement CommunicationModule { get; private set; }
        public CpdBooleanInputElement WebServer { get; private set; }
        public CpdBooleanInputElement OpcUaServer { get; private set; }
        public CpdBooleanInputElement ExternalDisplay { get; private set; }
        public CpdBooleanInputElement IntegratedDisplay { get; private set; }
        public CpdListInputElement HmiType { get; private set; }
        public CpdListInputElement DisplayConnectionCable { get; private set; }
        public CpdBooleanInputElement Ip65DoorMountingKit { get; private set; }
        public CpdBooleanInputElement AtexCertification { get; private set; }
        public CpdBooleanInputElement AtexCertificationWithMotorOverloadProtection { get; private set; }
        public CpdBooleanInputElement AtexCertificationWithThermistorMotorProtection { get; private set; }
        public CpdBooleanInputElement AtexCertificationWithCompleteMotorProtection { get; private set; }
        public CpdNumericInputElement ExpectedMinimumRelStartingCurrentLimit { get; private set; }
        /// <summary>
        /// Wraps an element from the DataTab.Load group, not the AdditionalFunctions group like
        /// most of the others.
        /// </summary>
        public CpdBooleanInputElement IsSimulationBasedOnLoadClass { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Kept as the raw engine TextInputElement instead of a Cpd wrapper, and used only as the
        /// storage behind OpenAdditionalFunctionsClicked.
        /// </summary>
        private TextInputElement openAdditionalFunctionsElement;
        /// <summary>
        /// Stored before InstantiateMotorElements runs, because that method passes it to the
        /// numeric wrappers.
        /// </summary>
        private readonly INotificationService notificationService;
        /// <summary>
        /// A null engineAdapter is accepted: the element list stays null and every wrapper property
        /// stays unset. A null additionalFunctions creates the wrappers but applies no state.
        /// </summary>
        public AdditionalFunctionsConfigurator(IEngineAdapter engineAdapter, INotificationService notificationService, IAdditionalFunctions additionalFunctions)
        {
            this.notificationService = notificationService;

            // ToList takes a snapshot, so elements added to engineAdapter.Elements later are never
            // looked up.
            if (engineAdapter != null)
                stsElements = engineAdapter.Elements.ToList();

            InstantiateMotorElements(additionalFunctions);
        }

        private void InstantiateMotorElements(IAdditionalFunctions additionalFunctions)
        {
            // Leaves every property null when the engine supplied no elements, and
            // ResetAdditionalFunctions uses the same guard.
            if (stsElements == null || !stsElements.Any()) return;

            // List.Find returns the first element with a matching id, or null if none matches.
            // Casting null gives null, while an element of a different type makes the explicit
            // cast throw InvalidCastException.
            IsSimulationBasedOnLoadClass = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "DataTab.Load.simulationBasedOnLoadClass"));
            // The NumberOfStarts, OnPeriod and SoftStartCycleChart elements live under the
            // SelectionTab id prefix, not under AdditionalFunctions.
            NumberOfStarts = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "SelectionTab.NumOfStarts"), notificationService);
            OnPeriod = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "SelectionTab.OnPeriod"), notificationService);
            SoftStartCycleChart = new CpdChartElement((ChartElement)stsElements.Find(element => element.Id == "SelectionTab.SoftStartCycleChart"));
            SideBySideMounting = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.SideBySideMounting"));
            HorizontalMounting = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.HorizontalMounting"));
            TorqueControl = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.TorqueControl"));
            BreakawayTorque = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.BreakawayTorque"));
            SoftTorque = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.SoftTorque"));
            MotorOverloadProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.MotorOverloadProtection"));
            ThermistorMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.ThermistorMotorProtection"));
            DeviceOverloadProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.DeviceOverloadProtection"));
            MotorHeating = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.MotorHeating"));
            // The property name and the element id differ here: SlowSpeedMode is bound to the id
            // AdditionalFunctions.CreepSpeedMode.
            SlowSpeedMode = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.CreepSpeedMode"));
            Autoparameterization = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.Autoparameterization"));
            PumpCleaning = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.PumpCleaning"));
            AnalogOutput = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AnalogOutput"));
            ConditionMonitoring = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.ConditionMonitoring"));
            // FullSpeedReverseMode is bound to the id AdditionalFunctions.FullSpeedReverse,
            // without the Mode suffix.
            FullSpeedReverseMode = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.FullSpeedReverse"));
            ExternalBypassOperation = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.ExternalBypassOperation"));
            SafetyFunctionality = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.SafetyFunctionality"));
            SafetyLevel = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.SafetyLevel"));
            AlternativeStoppingFunction = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AlternativeStoppingFunction"));
            StoppingMode = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.StoppingMode"));
            StoppingTime = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.StoppingTime"), notificationService);
            // The ids differ in plural and spelling from the property names on these lines:
            // CommunicationModules, HMIType, DisplayConnection, IP65DoorMountingKit and
            // AtexCertificate.
            CommunicationModule = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.CommunicationModules"));
            WebServer = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.WebServer"));
            OpcUaServer = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.OpcUaServer"));
            ExternalDisplay = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.ExternalDisplay"));
            IntegratedDisplay = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.IntegratedDisplay"));
            HmiType = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.HMIType"));
            DisplayConnectionCable = new CpdListInputElement((ListInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.DisplayConnection"));
            Ip65DoorMountingKit = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.IP65DoorMountingKit"));
            AtexCertification = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificate"));
            AtexCertificationWithMotorOverloadProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithMotorOverloadProtection"));
            AtexCertificationWithThermistorMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithThermistorMotorProtection"));
            AtexCertificationWithCompleteMotorProtection = new CpdBooleanInputElement((BooleanInputElement)stsElements.Find(element => element.Id == "AdditionalFunctions.AtexCertificationWithCompleteMotorProtection"));
            // Created here but never written by UpdateAdditionalFunctionsFromState, so its value
            // comes only from the engine element.
            ExpectedMinimumRelStartingCurrentLimit = new CpdNumericInputElement((NumericInputElement)stsElements.Find(el => el.Id == "SelectionTab.ExpectedMinimumRelStartingCurrentLimit"), notificationService);
            // Must be assigned before UpdateAdditionalFunctionsFromState, whose first step writes
            // through OpenAdditionalFunctionsClicked to this element.
            openAdditionalFunctionsElement = (TextInputElement)stsElements.Find(element => element.Id == "SelectionTab.OpenAdditionalFunctions");

            // With no saved state, the wrappers keep whatever values the engine elements already
            // hold.
            if (additionalFunctions == null) return;
            UpdateAdditionalFunctionsFromState(additionalFunctions);
        }

        /// <summary>
        /// Copies values from an IAdditionalFunctions onto the wrappers. In reset mode the caller
        /// passes a new default state, so most fields return to their defaults while the guarded
        /// block keeps its current values.
        /// </summary>
        private void UpdateAdditionalFunctionsFromState(IAdditionalFunctions additionalFunctions, bool resetAdditionalFunctions = false)
        {
            // Clears the open-additional-functions marker on every update, in both normal and
            // reset mode.
            OpenAdditionalFunctionsClicked = string.Empty;

            // Skipped on reset, so on-period, starts per hour, motor overload protection,
            // thermistor protection and ATEX certification keep their current values. For example,
            // a checked MotorOverloadProtection stays checked after ResetAdditionalFunctions.
            if (!resetAdditionalFunctions)
            {
                // The two numeric values are assigned directly, while the boolean values below go
                // through Helper.SetIfChanged.
                OnPeriod.Value = additionalFunctions.OnPeriod;
                NumberOfStarts.Value = additionalFunctions.NumberOfStartsPerHour;

                // Boolean flags are passed to Helper.SetIfChanged with the wrapper and the state
                // value, not assigned through Value.
                Helper.SetIfChanged(MotorOverloadProtection, additionalFunctions.MotorOverloadProtection);
                Helper.SetIfChanged(ThermistorMotorProtection, additionalFunctions.ThermistorMotorProtection);
                Helper.SetIfChanged(AtexCertification, additionalFunctions.AtexCertification);
            }

            Helper.SetIfChanged(SideBySideMounting, additionalFunctions.SideBySideMounting);
            Helper.SetIfChanged(HorizontalMounting, additionalFunctions.HorizontalMounting);
            Helper.SetIfChanged(TorqueControl, additionalFunctions.TorqueControl);
            Helper.SetIfChanged(BreakawayTorque, additionalFunctions.BreakawayTorque);
            Helper.SetIfChanged(SoftTorque, additionalFunctions.SoftTorque);
            Helper.SetIfChanged(DeviceOverloadProtection, additionalFunctions.DeviceOverloadProtection);
            Helper.SetIfChanged(MotorHeating, additionalFunctions.MotorHeating);
            Helper.SetIfChanged(SlowSpeedMode, additionalFunctions.SlowSpeedMode);
            Helper.SetIfChanged(Autoparameterization, additionalFunctions.Autoparameterization);
            Helper.SetIfChanged(PumpCleaning, additionalFunctions.PumpCleaning);
            Helper.SetIfChanged(AnalogOutput, additionalFunctions.AnalogOutput);
            Helper.SetIfChanged(ConditionMonitoring, additionalFunctions.ConditionMonitoring);
            Helper.SetIfChanged(FullSpeedReverseMode, additionalFunctions.FullSpeedReverseMode);
            Helper.SetIfChanged(ExternalBypassOperation, additionalFunctions.ExternalBypassOperation);
            Helper.SetIfChanged(SafetyFunctionality, additionalFunctions.SafetyFunctionality);
            // GetValue maps the stored state value to a list item. If that gives null, the first
            // item is used instead, and FirstOrDefault gives the default value when Items is
            // empty.
            SafetyLevel.Value = SafetyLevel.GetValue(additionalFunctions.SafetyLevel) ?? SafetyLevel.Items.FirstOrDefault();
            Helper.SetIfChanged(AlternativeStoppingFunction, additionalFunctions.AlternativeStoppingFunction);
            StoppingMode.Value = StoppingMode.GetValue(additionalFunctions.StoppingMode) ?? StoppingMode.Items.FirstOrDefault();
            // StoppingTime is written only while its element is visible, so a hidden field keeps
            // its old value. A stored time of 0 or less becomes NaN: 0 gives NaN, 2.5 stays 2.5.
            if (StoppingTime.IsVisible)
                StoppingTime.Value = (additionalFunctions.StoppingTime > 0) ? additionalFunctions.StoppingTime : double.NaN;
            // The next three list inputs follow the same pattern as SafetyLevel: the mapped value,
            // or the first item as a fallback.
            CommunicationModule.Value = CommunicationModule.GetValue(additionalFunctions.CommunicationModule) ?? CommunicationModule.Items.FirstOrDefault();
            Helper.SetIfChanged(WebServer, additionalFunctions.WebServer);
            Helper.SetIfChanged(OpcUaServer, additionalFunctions.OpcUaServer);
            Helper.SetIfChanged(ExternalDisplay, additionalFunctions.ExternalDisplay);
            Helper.SetIfChanged(IntegratedDisplay, additionalFunctions.IntegratedDisplay);
            HmiType.Value = HmiType.GetValue(additionalFunctions.HmiType) ?? HmiType.Items.FirstOrDefault();
            DisplayConnectionCable.Value = DisplayConnectionCable.GetValue(additionalFunctions.DisplayConnectionCable) ?? DisplayConnectionCable.Items.FirstOrDefault();
            Helper.SetIfChanged(Ip65DoorMountingKit, additionalFunctions.Ip65DoorMountingKit);
        }

        /// <summary>
        /// Returns most additional functions to the defaults of a new AdditionalFunctionsState. It
        /// does nothing when no engine elements were loaded.
        /// </summary>
        public void ResetAdditionalFunctions()
        {
            // Needed because without elements the wrapper properties were never created, and the
            // update would reach null properties.
            if (stsElements == null || !stsElements.Any()) return;
            // The true flag makes the update skip the block that holds on-period, starts and the
            // protection and ATEX flags.
            UpdateAdditionalFunctionsFromState(new AdditionalFunctionsState(), true);
        }

        /// <summary>
        /// Passes straight through to the SelectionTab.OpenAdditionalFunctions text element and
        /// keeps no value of its own. UpdateAdditionalFunctionsFromState clears it to an empty
        /// string.
        /// </summary>
        public string OpenAdditionalFunctionsClicked
        {
            get => openAdditionalFunctionsElement.Value;
            // Writes through the element's UpdateValue method, not by assigning Value.
            set => openAdditionalFunctionsElement.UpdateValue(value);
        }
    }
}
