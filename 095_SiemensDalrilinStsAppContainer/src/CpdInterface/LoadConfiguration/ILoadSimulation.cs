/*
 * Presents the load section as bindable UI elements for both modes. It has a load-class toggle,
 * load-type and load-class lists, and a relative starting-current list. It also has inertia,
 * shaft, torque and starting-time inputs, estimation and starting-method lists, and a torque
 * chart. Its motor protection and ATEX toggles share names with elements on
 * IAdditionalFunctionsSimulation.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.LoadConfiguration
{
    public interface ILoadSimulation
    {
        CpdBooleanInputElement IsSimulationBasedOnLoadClass { get; }

        CpdListInputElement LoadType { get; }

        CpdListInputElement LoadClassType { get; }

        /// <summary>
        /// Chosen from a list here, but shown as a numeric element on
        /// IApplicationParametersSimulation.
        /// </summary>
        CpdListInputElement RelStartingCurrentLimit { get; }

        CpdTextInputElement LoadLabel { get; }

        /// <summary>
        /// A text element here, though ILoadTypeInputs holds moment of inertia as a double.
        /// </summary>
        CpdTextInputElement MomentOfInertia { get; }

        CpdNumericInputElement LoadShaft { get; }

        /// <summary>
        /// Numeric, matching the int PercentageTorqueAtRatedSpeed on ILoadTypeInputs.
        /// </summary>
        CpdNumericInputElement TorqueAtRatedSpeed { get; }

        CpdListInputElement MomentOfInertiaEstimationMethod { get; }

        CpdChartElement SelectedLoadTorqueChart { get; }

        CpdNumericInputElement StartingTime { get; }

        CpdNumericInputElement RealStartingTime { get; }

        CpdListInputElement StartingMethod { get; }

        CpdBooleanInputElement MotorOverloadProtection { get; }

        CpdBooleanInputElement ThermistorMotorProtection { get; }

        CpdBooleanInputElement AtexCertification { get; }

        CpdBooleanInputElement AtexCertificationWithMotorOverloadProtection { get; }

        CpdBooleanInputElement AtexCertificationWithThermistorMotorProtection { get; }

        CpdBooleanInputElement AtexCertificationWithCompleteMotorProtection { get; }
    }
}
