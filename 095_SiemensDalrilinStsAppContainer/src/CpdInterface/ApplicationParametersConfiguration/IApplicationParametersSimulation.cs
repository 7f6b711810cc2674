/*
 * Presents the application-parameters section as bindable UI elements. These are a header and
 * yes/no descriptions, a current-limiting toggle with explanatory texts, a starting voltage, and
 * torque- and current-over-speed charts. It also has load-class outputs such as relative and
 * absolute starting current and torque, starting times and rated current.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ApplicationParametersConfiguration
{
    public interface IApplicationParametersSimulation
    {
        CpdTextInputElement SectionHeader { get; }

        /// <summary>
        /// YesDescription and NoDescription use the base CpdInputElement type rather than a text,
        /// boolean or numeric subtype.
        /// </summary>
        CpdInputElement YesDescription { get; }

        CpdInputElement NoDescription { get; }

        CpdBooleanInputElement IsCurrentLimiting { get; }

        CpdTextInputElement CurrentLimitingText { get; }

        CpdTextInputElement VoltageRampText { get; }

        /// <summary>
        /// Numeric element, matching the int StartingVoltage on IVoltageRamp.
        /// </summary>
        CpdNumericInputElement StartingVoltage { get; }


        CpdChartElement TorqueOverSpeedChart { get; }

        CpdChartElement CurrentOverSpeedChart { get; }


        //Load class
        CpdBooleanInputElement IsSimulationBasedOnLoadClass { get; }

        /// <summary>
        /// The relative and absolute limits are separate elements, as on ICurrentLimiting.
        /// </summary>
        CpdNumericInputElement RelativeStartingCurrentLimit { get; }

        CpdNumericInputElement AbsoluteStartingCurrentLimit { get; }

        CpdNumericInputElement RelativeStartingTorque { get; }

        CpdNumericInputElement AbsoluteStartingTorque { get; }

        /// <summary>
        /// RealStartingTime and StartingTime are distinct elements; the same pair appears on
        /// ILoadSimulation.
        /// </summary>
        CpdNumericInputElement RealStartingTime { get; }

        CpdNumericInputElement StartingTime { get; }

        CpdNumericInputElement ActualRatedCurrent { get; }

        CpdNumericInputElement ExpectedMinimumRelStartingCurrentLimit { get; }
    }
}
