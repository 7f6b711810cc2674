/*
 * Presents the additional-functions section as bindable UI elements. Numeric elements cover
 * starts, on period and stopping time. Boolean toggles cover the feature switches, list elements
 * cover choices such as safety level, stopping mode, communication module, HMI type and display
 * cable, and a chart shows the soft-start cycle. Members are grouped by the section comments from
 * installation through product options. It also carries a click-marker string, a reset operation
 * and two load-class elements.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.AdditionalFunctionsConfiguration
{
    public interface IAdditionalFunctionsSimulation
    {
        /// <summary>
        /// Named NumberOfStarts here but NumberOfStartsPerHour on IAdditionalFunctions.
        /// </summary>
        CpdNumericInputElement NumberOfStarts { get; }

        CpdNumericInputElement OnPeriod { get; }

        /// <summary>
        /// Chart output only, with no matching value on IAdditionalFunctions.
        /// </summary>
        CpdChartElement SoftStartCycleChart { get; }


        // Installation
        CpdBooleanInputElement SideBySideMounting { get; }

        CpdBooleanInputElement HorizontalMounting { get; }


        // Motor control
        CpdBooleanInputElement TorqueControl { get; }

        CpdBooleanInputElement BreakawayTorque { get; }

        CpdBooleanInputElement SoftTorque { get; }


        // Motor protection
        CpdBooleanInputElement MotorOverloadProtection { get; }

        CpdBooleanInputElement ThermistorMotorProtection { get; }

        CpdBooleanInputElement DeviceOverloadProtection { get; }


        // Monitoring and diagnostics
        CpdBooleanInputElement MotorHeating { get; }

        CpdBooleanInputElement SlowSpeedMode { get; }

        CpdBooleanInputElement Autoparameterization { get; }

        CpdBooleanInputElement PumpCleaning { get; }

        CpdBooleanInputElement AnalogOutput { get; }

        CpdBooleanInputElement ConditionMonitoring { get; }

        CpdBooleanInputElement FullSpeedReverseMode { get; }

        CpdBooleanInputElement ExternalBypassOperation { get; }


        // Safety
        CpdBooleanInputElement SafetyFunctionality { get; }

        /// <summary>
        /// A list element, although SafetyFunctionality beside it is a toggle.
        /// </summary>
        CpdListInputElement SafetyLevel { get; }

        CpdBooleanInputElement AlternativeStoppingFunction { get; }


        // Stop modes
        CpdListInputElement StoppingMode { get; }

        /// <summary>
        /// Numeric, unlike the list-based StoppingMode it belongs with.
        /// </summary>
        CpdNumericInputElement StoppingTime { get; }



        // Communication
        CpdListInputElement CommunicationModule { get; }

        CpdBooleanInputElement WebServer { get; }

        CpdBooleanInputElement OpcUaServer { get; }



        // Display
        CpdBooleanInputElement ExternalDisplay { get; }

        CpdBooleanInputElement IntegratedDisplay { get; }

        /// <summary>
        /// HmiType and DisplayConnectionCable are lists, while the display switches above are
        /// toggles.
        /// </summary>
        CpdListInputElement HmiType { get; }

        CpdListInputElement DisplayConnectionCable { get; }



        // Product options
        CpdBooleanInputElement Ip65DoorMountingKit { get; }

        CpdBooleanInputElement AtexCertification { get; }

        CpdBooleanInputElement AtexCertificationWithMotorOverloadProtection { get; }

        CpdBooleanInputElement AtexCertificationWithThermistorMotorProtection { get; }

        CpdBooleanInputElement AtexCertificationWithCompleteMotorProtection { get; }



        /// <summary>
        /// The only member with a setter. It is a string rather than a bool, so its meaning rests
        /// on the text callers store.
        /// </summary>
        public string OpenAdditionalFunctionsClicked { get; set; }

        /// <summary>
        /// Resets the section as a whole; which values are restored depends on the implementation.
        /// </summary>
        void ResetAdditionalFunctions();


        //Load class
        CpdBooleanInputElement IsSimulationBasedOnLoadClass { get; }

        /// <summary>
        /// Also declared on IApplicationParametersSimulation. The load-class flag declared just
        /// above appears there too, and on ILoadSimulation.
        /// </summary>
        CpdNumericInputElement ExpectedMinimumRelStartingCurrentLimit { get; }
    }
}
