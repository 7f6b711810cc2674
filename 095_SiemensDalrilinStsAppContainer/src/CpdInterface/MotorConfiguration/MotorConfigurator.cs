/*
 * Wraps the engine's motor-section input elements in Cpd wrapper objects and can seed them from a
 * saved motor state. The constructor copies the adapter's element list. InstantiateMotorElements
 * then finds each element by a fixed Id string, casts it to the expected engine element type and
 * wraps it; numeric and text wrappers also receive the notification service. Once every wrapper
 * exists, values from the motor state are written into them: the auto-selection flag, then either
 * rated power or rated current, then the pole count and the service factor. If the adapter is null
 * or has no elements, every property stays null.
 */
using Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Siemens.Dalrilin.Sts.AppContainer.Middleware;
using Sts.Engine;
using Sts.Engine.VirtualUI;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration
{
    /// <summary>
    /// Configurator to simulate a motor
    /// </summary>
    /// <seealso cref="Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration.IMotorSimulation" />
    public class MotorConfigurator : IMotorSimulation
    {
        /// <summary>
        /// Snapshot of the engine adapter's elements, taken once in the constructor; it stays null
        /// when the adapter is null, which makes InstantiateMotorElements return before creating
        /// any wrapper.
        /// </summary>
        private readonly List<InputElementBase> stsElements;

        private readonly INotificationService notificationService;

        /// <inheritdoc />
        public CpdBooleanInputElement IsAutoSelectionWrtRatedCurrent { get; private set; }

        /// <inheritdoc />
        public CpdListInputElement NumberOfPoles { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement RatedPower { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement RatedCurrent { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement RatedTorque { get; private set; }

        /// <inheritdoc />
        public CpdListInputElement ServiceFactor { get; set; }

        /// <inheritdoc />
        public CpdTextInputElement MotorMlfb { get; private set; }

        /// <inheritdoc />
        public CpdChartElement SelectedMotorTorqueChart { get; private set; }

        /// <inheritdoc />
        public CpdTextInputElement MotorLabel { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement ActualRatedPower { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement ActualRatedCurrent { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement ActualRatedTorque { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement ActualRelBreakDownTorque { get; private set; }

        /// <inheritdoc />
        public CpdNumericInputElement ActualRelPullupTorque { get; private set; }

        /// <summary>
        /// Both engineAdapter and motorState may be null; in either case the object is still built,
        /// with fewer values filled in.
        /// </summary>
        public MotorConfigurator(IEngineAdapter engineAdapter, INotificationService notificationService,
            IMotorInputs motorState)
        {
            // Must be assigned before InstantiateMotorElements runs, because the numeric and text
            // wrappers created there are given this field.
            this.notificationService = notificationService;
            if (engineAdapter != null) stsElements = engineAdapter.Elements.ToList();
            InstantiateMotorElements(motorState);
        }

        /// <summary>
        /// Each lookup uses List.Find, which yields null for an Id that is not present; casting
        /// null succeeds, so the wrapper receives null, while an element of another type makes the
        /// cast throw InvalidCastException.
        /// </summary>
        private void InstantiateMotorElements(IMotorInputs? motorState)
        {
            // An absent or empty element list leaves every wrapper property null, so callers have
            // to allow for that.
            if (stsElements == null || !stsElements.Any())
                return;
            IsAutoSelectionWrtRatedCurrent = new CpdBooleanInputElement(
                (BooleanInputElement)stsElements.Find(element =>
                    element.Id == "DataTab.Motor.AutoSelectionViaRatedCurrent"));
            NumberOfPoles =
                new CpdListInputElement((ListInputElement)stsElements.Find(element =>
                    element.Id == "DataTab.Motor.NumberOfPolesElement"));
            ServiceFactor =
                new CpdListInputElement((ListInputElement)stsElements.Find(element =>
                    element.Id == "DataTab.Motor.UsedServiceFactorElement"));
            RatedPower =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(element =>
                    element.Id == "DataTab.Motor.RatedPowerElement"), notificationService);
            RatedCurrent =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(element =>
                    element.Id == "DataTab.Motor.RatedCurrentElement"), notificationService);
            // This looks up "SelectedMotor.RatedTorqueElement", the same Id that ActualRatedTorque
            // uses below, so both properties wrap the same engine element.
            RatedTorque = new CpdNumericInputElement((NumericInputElement)stsElements.Find(element =>
                element.Id == "SelectedMotor.RatedTorqueElement"), notificationService);
            // MotorMlfb is bound to the element with Id "DataTab.Motor.MotorLabelElement", while
            // MotorLabel below is bound to "DataTab.Motor.SectionHeader".
            MotorMlfb = new CpdTextInputElement(
                (TextInputElement)stsElements.Find(el => el.Id == "DataTab.Motor.MotorLabelElement"), notificationService);
            SelectedMotorTorqueChart =
                new CpdChartElement((ChartElement)stsElements.Find(element =>
                    element.Id == "DataTab.SelectedMotorTorqueChart"));
            MotorLabel = new CpdTextInputElement((TextInputElement)stsElements.Find(element =>
                element.Id == "DataTab.Motor.SectionHeader"), notificationService);
            ActualRatedPower =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(el =>
                    el.Id == "SelectedMotor.RatedPowerElement"), notificationService);
            ActualRatedCurrent =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(el =>
                    el.Id == "SelectedMotor.RatedCurrentElement"), notificationService);
            ActualRatedTorque =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(el =>
                    el.Id == "SelectedMotor.RatedTorqueElement"), notificationService);
            ActualRelPullupTorque =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(el =>
                    el.Id == "SelectedMotor.RelPullupTorqueElement"), notificationService);
            ActualRelBreakDownTorque =
                new CpdNumericInputElement((NumericInputElement)stsElements.Find(el =>
                    el.Id == "SelectedMotor.RelBreakDownTorqueElement"), notificationService);
            // Without a saved state, the wrappers keep whatever values the engine elements already
            // hold.
            if (motorState == null) return;
            // The flag is written first and decides which one of the two rated values is seeded.
            // For example, true writes only RatedCurrent and leaves RatedPower untouched; false
            // writes only RatedPower.
            IsAutoSelectionWrtRatedCurrent.Value = motorState.IsAutoSelectionWrtRatedCurrent;
            if (!motorState.IsAutoSelectionWrtRatedCurrent)
                RatedPower.Value = motorState.RatedPower;
            else
                RatedCurrent.Value = motorState.RatedCurrent;
            // The list element takes text, so the enum's underlying integer is formatted with the
            // invariant culture; an underlying value of 4 becomes "4".
            NumberOfPoles.Value = ((int)motorState.NumberOfPoles).ToString(CultureInfo.InvariantCulture);
            ServiceFactor.Value = GetServiceFactor(motorState.UsedServiceFactor) ?? "1";
        }

        /// <summary>
        /// Maps each listed service factor enum member to the decimal text the list element
        /// expects, always with a dot separator. For example, SERVICEFACTOR_1125 gives "1.125" and
        /// SERVICEFACTOR_1050 gives "1.05". Any member not listed falls back to "1".
        /// </summary>
        private static string? GetServiceFactor(Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor usedServiceFactor)
        {
            return usedServiceFactor switch
            {
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1000 => "1",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1050 => "1.05",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1100 => "1.1",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1125 => "1.125",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1150 => "1.15",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1200 => "1.2",
                Siemens.Dalrilin.Sts.AppContainer.API.Model.Enums.ServiceFactor.SERVICEFACTOR_1250 => "1.25",
                _ => "1"
            };
        }
    }
}
