/*
 * Builds the editing form model for an Alien motor's data, with one input item for each field
 * whose value object comes from an IMotorDataProvider. The constructor creates every item once and
 * stores it in two places: a named property that the view binds to, and a private list kept in
 * creation order. Most numeric fields look up an attribute definition to get their unit text, unit
 * group and unit. Update and Initialize pass the call on to every item in that list and then reset
 * the tooltip texts. Some tooltip texts depend on the motor technology that the provider reports
 * when they are reset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Globalization.EnumTexts;
using Desktop.Common.UI.Controls.SizerTable;
using Desktop.Common.UI.Frontend.ViewModels.InputItems;
using Desktop.Motor.PlugIn.Types.Alien;
using Desktop.Motor.UI.Backend.Interfaces.Alien;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.UI.Frontend.Alien.ViewModels
{
    /// <summary>
    /// BindableBase supplies Prism's property-change notification. ISizerIndexableComposition is
    /// met here by the settable Index property and by InputColumns, which holds only this instance.
    /// </summary>
    public class MotorDataViewModel : BindableBase, ISizerIndexableComposition
    {
        /// <summary>
        /// Supplies the value object behind every input item and the motor technology that
        /// UpdateTooltipIds reads to pick tooltip texts.
        /// </summary>
        public IMotorDataProvider DataProvider { get; }
        /// <summary>
        /// Used only in UpdateTooltipIds, to turn tooltip text ids into translated text.
        /// </summary>
        public ISizerGlobalization Globalization { get; }

        /// <summary>
        /// Holds every item in the order the constructor adds it, and Update, Initialize and
        /// IsMotorDataIncomplete loop over it in that order. An item exposed as a property but
        /// never added here would miss Update, Initialize and the completeness check.
        /// </summary>
        private List<IInputItemViewModel> InputItems { get; } = new List<IInputItemViewModel>();

        /// <summary>
        /// Each item is assigned to its get-only property and added to InputItems in a single
        /// expression, so the property and the list always hold the same instance. The first
        /// argument is a text id for the label, and an empty second argument means the item shows
        /// no unit.
        /// </summary>
        public MotorDataViewModel(IMotorDataProvider dataProvider, ISizerGlobalization globalization)
        {
            DataProvider = dataProvider;
            Globalization = globalization;

            // Created once and shared by every numeric attribute below, which only use it to turn
            // a definition's UnitId into display text.
            var unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

            InputItems.Add(OrderNumber = new StringInputItemViewModel("Sizer_ID_ArticleNumber", string.Empty, dataProvider.OrderNumber));
            InputItems.Add(ShortName = new StringInputItemViewModel("Sizer_ID_ShortName", string.Empty, dataProvider.ShortName));
            InputItems.Add(IsSiemens = new BoolInputItemViewModel("Sizer_ID_IsSiemens", string.Empty, dataProvider.IsSiemens));
            InputItems.Add(Manufacturer = new StringInputItemViewModel("Sizer_ID_Manufacturer", string.Empty, dataProvider.Manufacturer));

            {
                // Each braced block gives attributeDefinition its own scope so the same name can
                // be reused. The block fetches the definition for one AlienMotorAttributeId and
                // passes its UnitId both as unit text and as the unit, together with its
                // UnitGroupId.
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedPower);
                InputItems.Add(RatedPower = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_RatedPower", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedPower, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedTorque);
                InputItems.Add(RatedTorque = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_RatedTorque", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedTorque, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedForce);
                InputItems.Add(RatedForce = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_RatedForce", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedForce, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MaxTorque);
                // The label id follows a different naming pattern from RatedTorque's, but the item
                // is built the same way.
                InputItems.Add(MaxTorque = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_MaximumTorque", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MaxTorque, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MaxForce);
                InputItems.Add(MaxForce = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_MaxForce", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MaxForce, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.StaticTorque);
                InputItems.Add(StaticTorque = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_StaticTorque", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.StaticTorque, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.StaticForce);
                // The label text id refers to a thermal static force, while the definition and the
                // provider value are both StaticForce.
                InputItems.Add(StaticForce = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_ThermalStaticForce", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.StaticForce, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedSpeed);
                // Speed items use rotary definitions and velocity items use linear ones, and both
                // kinds are built here. Which of them the view shows is not decided in this class.
                InputItems.Add(RatedSpeed = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_RatedSpeed", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedSpeed, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.VelocityAtRatedForce);
                InputItems.Add(VelocityAtRatedForce = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_VelocityAtRatedForce", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.VelocityAtRatedForce, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MaxSpeed);
                InputItems.Add(MaxSpeed = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_MaximumSpeed", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MaxSpeed, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.VelocityAtMaxForce);
                InputItems.Add(VelocityAtMaxForce = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_VelocityAtMaxForce", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.VelocityAtMaxForce, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MaxVelocity);
                InputItems.Add(MaxVelocity = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_MaximumVelocity", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MaxVelocity, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedCurrent);
                InputItems.Add(RatedCurrent = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_RatedCurrent", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedCurrent, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MaxCurrent);
                InputItems.Add(MaxCurrent = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_MaximumCurrent", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MaxCurrent, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.Efficiency);
                InputItems.Add(Efficiency = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_Efficiency", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.Efficiency, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.StallCurrent);
                InputItems.Add(StallCurrent = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_StallCurrent", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.StallCurrent, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }

            // The only plain numeric item. It has no attribute definition, no unit and no unit
            // group, and it is the one numeric field outside the attribute pattern that
            // UpdateTooltipIds gives a tooltip.
            InputItems.Add(PoleCount = new NumericInputItemViewModel("Sizer_ID_NumberOfPoles", string.Empty, dataProvider.PoleCount));

            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.PolePitch);
                InputItems.Add(PolePitch = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_PolePitch", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.PolePitch, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.RatedFrequency);
                InputItems.Add(RatedFrequency = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_RatedFrequency", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.RatedFrequency, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.StrandResistanceCold);
                InputItems.Add(StrandResistanceCold = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_StrandResistanceCold", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.StrandResistanceCold, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }
            // These two items skip the definition lookup. They pass a unit text id directly and no
            // unit group or unit. The rotary and linear items share one label id, so only their
            // unit text ids and provider values tell them apart.
            InputItems.Add(VoltageConstantAtColdMotorRotary = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_VoltageConstantAtColdMotor", "Sizer_ID_VoltageConstantAtColdMotor_Unit_Rotary", dataProvider.VoltageConstantAtColdMotorRotary));
            InputItems.Add(VoltageConstantAtColdMotorLinear = new NumericInputAttributeViewModel<AlienMotorAttributeId>("Sizer_ID_VoltageConstantAtColdMotor", "Sizer_ID_VoltageConstantAtColdMotor_Unit_Linear", dataProvider.VoltageConstantAtColdMotorLinear));
            {
                var attributeDefinition = AlienMotorAttributeDefinitions.GetAttributeDefinition(AlienMotorAttributeId.MinPulseFrequency);
                InputItems.Add(MinPulseFrequency = new NumericInputAttributeViewModel<AlienMotorAttributeId>("ID_MinimumPulseFrequency", unitGlobalization.GetUnitText(attributeDefinition.UnitId), dataProvider.MinPulseFrequency, attributeDefinition.UnitGroupId, attributeDefinition.UnitId));
            }

            // Each enum selection gets a delegate that maps a value to its text id through
            // GetTextId, so the list can show translated names. The cross section uses a string
            // selection, which needs no mapper.
            InputItems.Add(PowerCableVariant = new SelectionInputItemViewModel<PowerCableVariant>("ID_PowerCableVariant", string.Empty, dataProvider.PowerCableVariantItem, pv => pv.GetTextId()));
            InputItems.Add(PowerCableConnector = new SelectionInputItemViewModel<PowerCableConnector>("ID_PowerCableConnector", string.Empty, dataProvider.PowerCableConnectorItem, pc => pc.GetTextId()));
            InputItems.Add(PowerCableCrossSection = new SelectionStringInputItemViewModel("ID_PowerCableCrossSection", string.Empty, dataProvider.PowerCableCrossSectionItem));
            InputItems.Add(SignalType = new SelectionInputItemViewModel<SignalType>("ID_SignalType", string.Empty, dataProvider.SignalTypeItem, st => st.GetTextId()));
            InputItems.Add(SignalConnector = new SelectionInputItemViewModel<SignalConnector>("ID_SignalConnector", string.Empty, dataProvider.SignalConnectorItem, sc => sc.GetTextId()));
            // The two safety encoder flags are plain boolean items without a unit, like IsSiemens.
            InputItems.Add(UsableAsSingleSafetyEncoder = new BoolInputItemViewModel("Sizer_ID_CanBeUsedAsSingleSafetyEncoder", string.Empty, dataProvider.UsableAsSingleSafetyEncoder));
            InputItems.Add(UsableForDualEncoderSafety = new BoolInputItemViewModel("Sizer_ID_CanBeUsedInTwoEncoderSafetySystem", string.Empty, dataProvider.UsableForDualEncoderSafety));

            // Set last, after every item exists. The collection holds just this view model, so a
            // table bound to it shows a single column.
            InputColumns = new BindingList<MotorDataViewModel>() { this };
        }

        public BindingList<MotorDataViewModel> InputColumns { get; }

        /// <summary>
        /// Named access to the items for view binding. Each property is the same instance that sits
        /// in InputItems, and none of them change after the constructor.
        /// </summary>
        public StringInputItemViewModel OrderNumber { get; }
        public StringInputItemViewModel ShortName { get; }
        public BoolInputItemViewModel IsSiemens { get; }
        public StringInputItemViewModel Manufacturer { get; }

        /// <summary>
        /// Each numeric attribute property below is typed with AlienMotorAttributeId, and all
        /// except the two voltage constants were built from that id's attribute definition.
        /// </summary>
        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedPower { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedTorque { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedForce { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MaxTorque { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MaxForce { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> StaticTorque { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> StaticForce { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedSpeed { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MaxSpeed { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> VelocityAtRatedForce { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> VelocityAtMaxForce { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MaxVelocity { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedCurrent { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MaxCurrent { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> Efficiency { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> StallCurrent { get; }

        /// <summary>
        /// Typed NumericInputItemViewModel rather than an attribute view model, so it has no unit
        /// group or unit.
        /// </summary>
        public NumericInputItemViewModel PoleCount { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> PolePitch { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> RatedFrequency { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> StrandResistanceCold { get; }

        /// <summary>
        /// The rotary and linear voltage constants are separate items bound to separate provider
        /// values, even though they share a label.
        /// </summary>
        public NumericInputAttributeViewModel<AlienMotorAttributeId> VoltageConstantAtColdMotorRotary { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> VoltageConstantAtColdMotorLinear { get; }

        public NumericInputAttributeViewModel<AlienMotorAttributeId> MinPulseFrequency { get; }

        /// <summary>
        /// The selection options come from the provider's item objects passed to the constructor,
        /// and this class does not filter them.
        /// </summary>
        public SelectionInputItemViewModel<PowerCableVariant> PowerCableVariant { get; }
        public SelectionInputItemViewModel<PowerCableConnector> PowerCableConnector { get; }
        public SelectionStringInputItemViewModel PowerCableCrossSection { get; }
        public SelectionInputItemViewModel<SignalType> SignalType { get; }
        public SelectionInputItemViewModel<SignalConnector> SignalConnector { get; }

        /// <summary>
        /// Both safety flags are independent booleans, and nothing in this class ties one to the
        /// other.
        /// </summary>
        public BoolInputItemViewModel UsableAsSingleSafetyEncoder { get; }

        public BoolInputItemViewModel UsableForDualEncoderSafety { get; }

        /// <summary>
        /// Refreshes every item from its provider value in list order, then resets the tooltips.
        /// The tooltips come last, so they always reflect the technology the provider reports at
        /// the time of the call.
        /// </summary>
        public void Update()
        {
            foreach (var viewModel in InputItems)
            {
                viewModel.Update();
            }

            UpdateTooltipIds();
        }

        /// <summary>
        /// Runs Initialize on every item in list order and then sets the tooltips. The tooltips are
        /// set here too, so they exist before the first Update.
        /// </summary>
        public void Initialize()
        {
            foreach (var viewModel in InputItems)
            {
                viewModel.Initialize();
            }

            UpdateTooltipIds();
        }

        /// <summary>
        /// Returns true as soon as any item reports itself incomplete and skips the rest. It
        /// returns false only when every item in InputItems is complete, or when the list is empty.
        /// </summary>
        private bool IsMotorDataIncomplete()
        {
            foreach (var inputItemViewModel in InputItems)
            {
                if (inputItemViewModel.IsIncomplete())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A plain settable value. This class never reads or writes it.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// OrderNumber's description is copied as given from the provider's value object, without
        /// translation. The other seven items get text from Globalization, called with true as the
        /// second argument. Items not named here keep whatever description they already have.
        /// </summary>
        private void UpdateTooltipIds()
        {
            OrderNumber.SetDescription(DataProvider.OrderNumber.Description);
            // The technology is fetched anew for each of the three technology-dependent tooltips.
            // For example, a synchronous technology gives max torque the
            // "Sizer_ID_MaximumTorqueTooltipSynchronous" id, and any other technology gives it the
            // asynchronous id.
            MaxTorque.SetDescription(Globalization.GetTranslatedText(DataProvider.GetTechnology().IsSynchronousTechnology() ? "Sizer_ID_MaximumTorqueTooltipSynchronous" : "Sizer_ID_MaximumTorqueTooltipAsynchronous", true));
            // Force and velocity tooltips use one text id whatever the technology, unlike torque,
            // speed and current.
            MaxForce.SetDescription(Globalization.GetTranslatedText("Sizer_ID_MaximumForceTooltip", true));
            MaxSpeed.SetDescription(Globalization.GetTranslatedText(DataProvider.GetTechnology().IsSynchronousTechnology() ? "Sizer_ID_MaximumSpeedTooltipSynchronous" : "Sizer_ID_MaximumSpeedTooltipAsynchronous", true));
            MaxVelocity.SetDescription(Globalization.GetTranslatedText("Sizer_ID_MaximumVelocityTooltip", true));
            MaxCurrent.SetDescription(Globalization.GetTranslatedText(DataProvider.GetTechnology().IsSynchronousTechnology() ? "Sizer_ID_MaximumCurrentTooltipSynchronous" : "Sizer_ID_MaximumCurrentTooltipAsynchronous", true));
            // The only tooltip on a non-attribute numeric item. PoleCount has a description slot
            // like the attribute items do.
            PoleCount.SetDescription(Globalization.GetTranslatedText("Sizer_ID_PoleCountTooltip", true));
            // Minimum pulse frequency gets a fixed tooltip id, so only torque, speed and current
            // change with technology.
            MinPulseFrequency.SetDescription(Globalization.GetTranslatedText("Sizer_ID_MinimumPulseFrequencyTooltip", true));
        }
    }
}
