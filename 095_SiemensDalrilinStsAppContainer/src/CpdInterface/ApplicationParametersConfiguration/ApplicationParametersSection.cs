using System.Collections.Generic;
using System.Linq;
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using Sts.Engine.VirtualUI;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration
{
    /// <summary>
    /// Represents the manager managing the simulation section.
    /// </summary>
    internal class ApplicationParametersSection : IApplicationParametersSimulation
    {
        #region Private Members

        // List of STS elements obtained from the engine adapter.
        private readonly List<InputElementBase> stsElements;

        private readonly INotificationService notificationService;
        #endregion

        /// <summary>
        /// Gets the section's header.
        /// </summary>
        public CpdTextInputElement SectionHeader { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the current limiting is on.
        /// </summary>
        public CpdBooleanInputElement IsCurrentLimiting { get; private set; }

        /// <summary>
        /// Gets the current limiting text.
        /// </summary>
        public CpdTextInputElement CurrentLimitingText { get; private set; }

        /// <summary>
        /// Gets the voltage ramp text.
        /// </summary>
        public CpdTextInputElement VoltageRampText { get; private set; }

        /// <summary>
        /// Gets the torque over speed chart element.
        /// </summary>
        public CpdChartElement TorqueOverSpeedChart { get; private set; }

        /// <summary>
        /// Gets the current over speed chart element.
        /// </summary>
        public CpdChartElement CurrentOverSpeedChart { get; private set; }

        /// <summary>
        /// Gets the yes description.
        /// </summary>
        public CpdInputElement YesDescription { get; private set; }

        /// <summary>
        /// Gets the no description.
        /// </summary>
        public CpdInputElement NoDescription { get; private set; }

        /// <summary>
        /// Gets the is simulation based on load class.
        /// </summary>
        public CpdBooleanInputElement IsSimulationBasedOnLoadClass { get; private set; }

        /// <summary>
        /// Gets the relative starting current limit.
        /// </summary>
        public CpdNumericInputElement RelativeStartingCurrentLimit { get; private set; }

        /// <summary>
        /// Gets the absolute starting current limit.
        /// </summary>
        public CpdNumericInputElement AbsoluteStartingCurrentLimit { get; private set; }

        /// <summary>
        /// Gets the relative starting torque.
        /// </summary>
        public CpdNumericInputElement RelativeStartingTorque { get; private set; }

        /// <summary>
        /// Gets the absolute starting torque.
        /// </summary>
        public CpdNumericInputElement AbsoluteStartingTorque { get; private set; }

        /// <summary>
        /// Gets the real starting time.
        /// </summary>
        public CpdNumericInputElement RealStartingTime { get; private set; }

        /// <summary>
        /// Gets the starting time.
        /// </summary>
        public CpdNumericInputElement StartingTime { get; private set; }

        /// <summary>
        /// Gets the starting voltage.
        /// </summary>
        public CpdNumericInputElement StartingVoltage { get; private set; }

        /// <summary>
        /// Gets the current rated current.
        /// </summary>
        public CpdNumericInputElement ActualRatedCurrent { get; private set; }

        /// <summary>
        /// Gets the expected minimum relative starting current limit.
        /// </summary>
        public CpdNumericInputElement ExpectedMinimumRelStartingCurrentLimit { get; private set; }

        /// <summary>
        /// All the input/output elements are instantiated and adapted in this method.
        /// </summary>
        public ApplicationParametersSection(IEngineAdapter engineAdapter, INotificationService notificationService, IApplicationParameters applicationParameters)
        {
            this.notificationService = notificationService;
            // The engine's elements are copied once into a list, so elements added to the adapter
            // later are not seen by this section.
            this.stsElements = engineAdapter.Elements.ToList();
            InstantiateElements(applicationParameters);
        }

        /// <summary>
        /// Wraps the engine elements for this section and then presets either the current limit or
        /// the voltage ramp from the saved parameters. Lookups must run before the presets, because
        /// the presets write through the wrapped elements.
        /// </summary>
        private void InstantiateElements(IApplicationParameters applicationParameters)
        {
            // With an empty element list every property stays null and no saved parameters are
            // applied, so callers must tolerate null elements.
            if (!stsElements.Any())
            {
                return;
            }

            // Each element is looked up by its engine id with List.Find, which yields the first
            // match or null when the id is absent; the cast then passes null through, so a missing
            // id reaches the wrapper constructor as null. A match whose runtime type differs from
            // the cast target throws InvalidCastException here.
            this.SectionHeader = new CpdTextInputElement((TextInputElement)this.stsElements.Find(element => element.Id == "GraphTab.SectionHeader"), notificationService);
            this.CurrentLimitingText = new CpdTextInputElement((TextInputElement)this.stsElements.Find(element => element.Id == "GraphTab.CurrentLimitingText"), notificationService);
            this.VoltageRampText = new CpdTextInputElement((TextInputElement)this.stsElements.Find(element => element.Id == "GraphTab.VoltageRampText"), notificationService);
            // The yes and no descriptions are wrapped without the notification service, unlike the
            // text and numeric elements.
            this.YesDescription = new CpdInputElement((InputElement<string>)this.stsElements.Find(element => element.Id == "Main.Yes"));
            this.NoDescription = new CpdInputElement((InputElement<string>)this.stsElements.Find(element => element.Id == "Main.No"));
            this.IsSimulationBasedOnLoadClass = new CpdBooleanInputElement((BooleanInputElement)this.stsElements.Find(element => element.Id == "DataTab.Load.simulationBasedOnLoadClass"));
            this.IsCurrentLimiting = new CpdBooleanInputElement((BooleanInputElement)this.stsElements.Find(element => element.Id == "GraphTab.IsCurrentLimiting"));
            this.TorqueOverSpeedChart = new CpdChartElement((ChartElement)this.stsElements.Find(element => element.Id == "GraphTab.TorqueChart"));
            this.CurrentOverSpeedChart = new CpdChartElement((ChartElement)this.stsElements.Find(element => element.Id == "GraphTab.CurrentChart"));
            this.RelativeStartingCurrentLimit = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.RelStartingCurrent"), notificationService);
            this.AbsoluteStartingCurrentLimit = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.AbsStartingCurrent"), notificationService);
            this.RelativeStartingTorque = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.RelStartingTorque"), notificationService);
            this.AbsoluteStartingTorque = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.AbsStartingTorque"), notificationService);
            this.RealStartingTime = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.RealStartingTime"), notificationService);
            this.StartingTime = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.StartingTime"), notificationService);
            this.StartingVoltage = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(element => element.Id == "GraphTab.StartingVoltage"), notificationService);
            this.ActualRatedCurrent = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(el => el.Id == "SelectedMotor.RatedCurrentElement"), notificationService);
            this.ExpectedMinimumRelStartingCurrentLimit = new CpdNumericInputElement((NumericInputElement)this.stsElements.Find(el => el.Id == "SelectionTab.ExpectedMinimumRelStartingCurrentLimit"), notificationService);
            
            // Without saved parameters the elements keep the values the engine gave them and no
            // defaults are applied.
            if (applicationParameters == null)
            {
                return;
            }

            // The saved flag is copied into the element before branching, so the branch below
            // reads the element's value rather than the parameter; only one of the two modes is
            // preset from saved data.
            this.IsCurrentLimiting.Value = applicationParameters.IsCurrentLimiting;

            if (this.IsCurrentLimiting.Value)
            {
                // A saved relative limit of zero is treated as unset and replaced by 4; any
                // non-zero value, including a negative one, is kept as saved. Only the relative
                // limit is preset here, and the absolute limit is left as the engine has it.
                this.RelativeStartingCurrentLimit.Value = applicationParameters.CurrentLimiting.RelativeStartingCurrentLimit != 0 ? applicationParameters.CurrentLimiting.RelativeStartingCurrentLimit : 4;
            }
            else
            {
                // A saved starting voltage of zero is treated as unset and replaced by 50, while
                // the ramp-up time below is copied as saved, so a zero time stays zero.
                this.StartingVoltage.Value = applicationParameters.VoltageRamp.StartingVoltage != 0 ? applicationParameters.VoltageRamp.StartingVoltage : 50;
                this.StartingTime.Value = applicationParameters.VoltageRamp.RampUpTime;
            }
        }
    }
}
