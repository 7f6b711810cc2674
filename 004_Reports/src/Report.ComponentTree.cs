/*
 * Builds the component tree of the report's single page, Page2, and then fills the report's page
 * list, style list and data dictionary. The first half sets Page to Page2 and Parent to the
 * nearest container for each nested band, panel, text and image. The second half clears and
 * refills each container's Components list, always filling the bands inside a container before the
 * container itself and ending with the page. Parent links and Components lists describe the same
 * tree from opposite ends, so the two halves must agree. Most containers are data bands holding
 * one or two column panels, and inside those panels header bands mostly come just before the data
 * bands they label.
 */
#region StiReport Designer generated code - do not modify
namespace Reports
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Stimulsoft.Base;
	using Stimulsoft.Report;
	using Stimulsoft.Report.Components;
	
	public partial class Report : Stimulsoft.Report.StiReport
	{
		/// <summary>
		/// Wires the whole tree and the report-level collections in one pass and returns nothing.
		/// Every field it touches must already hold an instance, because each statement
		/// dereferences it with no null check. After it runs, each listed container holds exactly
		/// the children named here.
		/// </summary>
		public void InitializeComponent4()
		{
			#region MechanicalBrakeAttributeName_Text.drillDownReport
			#endregion
			// Every component gets the same Page, Page2, however deep it sits, while Parent names
			// only the nearest container. For example, these mechanical-brake texts sit in
			// CatalogDataMechanicalBrake_ValuesBand, which sits in CatalogDataLeftColumn_Panel,
			// yet their Page is still Page2. That band's Components list, filled further down,
			// must name the same four texts.
			this.MechanicalBrakeAttributeName_Text.Page = this.Page2;
			this.MechanicalBrakeAttributeName_Text.Parent = this.CatalogDataMechanicalBrake_ValuesBand;
			#region MechanicalBrakeAttributeValue_Text.drillDownReport
			#endregion
			this.MechanicalBrakeAttributeValue_Text.Page = this.Page2;
			this.MechanicalBrakeAttributeValue_Text.Parent = this.CatalogDataMechanicalBrake_ValuesBand;
			#region MechanicalBrakeAttributeValueDerated_Text.drillDownReport
			#endregion
			this.MechanicalBrakeAttributeValueDerated_Text.Page = this.Page2;
			this.MechanicalBrakeAttributeValueDerated_Text.Parent = this.CatalogDataMechanicalBrake_ValuesBand;
			#region MechanicalBrakeAttributeSymbol_Text.drillDownReport
			#endregion
			this.MechanicalBrakeAttributeSymbol_Text.Page = this.Page2;
			this.MechanicalBrakeAttributeSymbol_Text.Parent = this.CatalogDataMechanicalBrake_ValuesBand;
			// The footer band is a sibling of the values band, not its child. Its Parent is the
			// left column panel, and it comes after CatalogDataMechanicalBrake_ValuesBand in that
			// panel's Components list, which places its single additional-info text after the
			// brake value rows.
			this.CatalogDataMechanicalBrake_FooterBand.Page = this.Page2;
			this.CatalogDataMechanicalBrake_FooterBand.Parent = this.CatalogDataLeftColumn_Panel;
			#region MechanicalBrakeAdditionalInfo_Text.drillDownReport
			#endregion
			this.MechanicalBrakeAdditionalInfo_Text.Page = this.Page2;
			this.MechanicalBrakeAdditionalInfo_Text.Parent = this.CatalogDataMechanicalBrake_FooterBand;
			// The right column panel hangs off the same container data band as the left column
			// panel. CatalogDataContainer_DataBand's Components list below names the left panel
			// first and this one second.
			this.CaalogDataRightColumn_Panel.Page = this.Page2;
			this.CaalogDataRightColumn_Panel.Parent = this.CatalogDataContainer_DataBand;
			// Operating conditions come first in the right column, as a header band followed by
			// its data band. Both are parented to the right panel, and they share it in the order
			// that the panel's Components list gives.
			this.CatalogDataOperatingConditions_HeaderBand.Page = this.Page2;
			this.CatalogDataOperatingConditions_HeaderBand.Parent = this.CaalogDataRightColumn_Panel;
			#region CatalogDataOperatingConditionsHeader_Text.drillDownReport
			#endregion
			// The header text's Parent is the header band, not the panel, so it belongs to that
			// band. Its Page is still Page2.
			this.CatalogDataOperatingConditionsHeader_Text.Page = this.Page2;
			this.CatalogDataOperatingConditionsHeader_Text.Parent = this.CatalogDataOperatingConditions_HeaderBand;
			this.CatalogDataOperatingConditions_DataBand.Page = this.Page2;
			this.CatalogDataOperatingConditions_DataBand.Parent = this.CaalogDataRightColumn_Panel;
			#region OperatingConditionsAttributeValue_Text.drillDownReport
			#endregion
			// The operating-conditions texts are wired value, symbol, name, and the band's
			// Components list below keeps that same order.
			this.OperatingConditionsAttributeValue_Text.Page = this.Page2;
			this.OperatingConditionsAttributeValue_Text.Parent = this.CatalogDataOperatingConditions_DataBand;
			#region OperatingConditionsAttributeSymbol_Text.drillDownReport
			#endregion
			this.OperatingConditionsAttributeSymbol_Text.Page = this.Page2;
			this.OperatingConditionsAttributeSymbol_Text.Parent = this.CatalogDataOperatingConditions_DataBand;
			#region OperatingConditionsAttributeName_Text.drillDownReport
			#endregion
			this.OperatingConditionsAttributeName_Text.Page = this.Page2;
			this.OperatingConditionsAttributeName_Text.Parent = this.CatalogDataOperatingConditions_DataBand;
			// The gearbox header and data bands repeat the header-then-data pairing inside the
			// right column. The texts hang off the data band, so one set of name, symbol and value
			// texts is repeated for each record the band renders.
			this.CatalogDataGearBox_HeaderBand.Page = this.Page2;
			this.CatalogDataGearBox_HeaderBand.Parent = this.CaalogDataRightColumn_Panel;
			#region CatalogDataGearboxHeader_Text.drillDownReport
			#endregion
			this.CatalogDataGearboxHeader_Text.Page = this.Page2;
			this.CatalogDataGearboxHeader_Text.Parent = this.CatalogDataGearBox_HeaderBand;
			this.CatalogDataGearBox_DataBand.Page = this.Page2;
			this.CatalogDataGearBox_DataBand.Parent = this.CaalogDataRightColumn_Panel;
			#region GearBoxAttributeName_Text.drillDownReport
			#endregion
			// Gearbox texts are wired name, symbol, value, which is also the order of
			// CatalogDataGearBox_DataBand's Components list.
			this.GearBoxAttributeName_Text.Page = this.Page2;
			this.GearBoxAttributeName_Text.Parent = this.CatalogDataGearBox_DataBand;
			#region GearBoxAttributeSymbol_Text.drillDownReport
			#endregion
			this.GearBoxAttributeSymbol_Text.Page = this.Page2;
			this.GearBoxAttributeSymbol_Text.Parent = this.CatalogDataGearBox_DataBand;
			#region GearBoxAttributeValue_Text.drillDownReport
			#endregion
			this.GearBoxAttributeValue_Text.Page = this.Page2;
			this.GearBoxAttributeValue_Text.Parent = this.CatalogDataGearBox_DataBand;
			// This container band is parented to the page itself, which makes it a top-level
			// component. It must therefore also appear in Page2's Components list. Its only child
			// is DetailsAndOptions_Panel.
			this.DetailsAndOptionsContainer_DataBand.Page = this.Page2;
			this.DetailsAndOptionsContainer_DataBand.Parent = this.Page2;
			this.DetailsAndOptions_Panel.Page = this.Page2;
			this.DetailsAndOptions_Panel.Parent = this.DetailsAndOptionsContainer_DataBand;
			// The details header band and the group header band below are both parented to
			// DetailsAndOptions_Panel, so neither is nested in the other.
			this.DetailsAndOptions_HeaderBand.Page = this.Page2;
			this.DetailsAndOptions_HeaderBand.Parent = this.DetailsAndOptions_Panel;
			#region DetailsAndOptionsHeader_Text.drillDownReport
			#endregion
			this.DetailsAndOptionsHeader_Text.Page = this.Page2;
			this.DetailsAndOptionsHeader_Text.Parent = this.DetailsAndOptions_HeaderBand;
			// The panel has two header bands ahead of its data band, a general one and a group
			// one. The panel's Components list keeps them in that order, before
			// DetailsAndOptions_DataBand.
			this.DetailsAndOptionsGroup_HeaderBand.Page = this.Page2;
			this.DetailsAndOptionsGroup_HeaderBand.Parent = this.DetailsAndOptions_Panel;
			#region DetailsAndOptionsGroupHeader_Text.drillDownReport
			#endregion
			this.DetailsAndOptionsGroupHeader_Text.Page = this.Page2;
			this.DetailsAndOptionsGroupHeader_Text.Parent = this.DetailsAndOptionsGroup_HeaderBand;
			this.DetailsAndOptions_DataBand.Page = this.Page2;
			this.DetailsAndOptions_DataBand.Parent = this.DetailsAndOptions_Panel;
			#region DriveSystemMotorOptionNameText.drillDownReport
			#endregion
			// The option name and value texts are the only children of DetailsAndOptions_DataBand,
			// so each repetition of that band holds exactly one name and one value.
			this.DriveSystemMotorOptionNameText.Page = this.Page2;
			this.DriveSystemMotorOptionNameText.Parent = this.DetailsAndOptions_DataBand;
			#region DriveSystemMotorOptionValueText.drillDownReport
			#endregion
			this.DriveSystemMotorOptionValueText.Page = this.Page2;
			this.DriveSystemMotorOptionValueText.Parent = this.DetailsAndOptions_DataBand;
			// Unlike the other headers, the dimensioning header is parented directly to the page
			// rather than to a panel. In Page2's list it sits between the details container and
			// the chart container.
			this.DimensioningBlock_HeaderBand.Page = this.Page2;
			this.DimensioningBlock_HeaderBand.Parent = this.Page2;
			#region DimensioningBlockHeader_Text.drillDownReport
			#endregion
			this.DimensioningBlockHeader_Text.Page = this.Page2;
			this.DimensioningBlockHeader_Text.Parent = this.DimensioningBlock_HeaderBand;
			// The chart container is the deepest branch of the tree: Page2,
			// ChartMotorAndGearBox_DataBand, ChartMotorAndGearBox_Panel, MotorAndGearBox_DataBand,
			// a column panel, a utilization data band, and then its cells, six levels below the
			// page. The other branches reach four levels.
			this.ChartMotorAndGearBox_DataBand.Page = this.Page2;
			this.ChartMotorAndGearBox_DataBand.Parent = this.Page2;
			this.ChartMotorAndGearBox_Panel.Page = this.Page2;
			this.ChartMotorAndGearBox_Panel.Parent = this.ChartMotorAndGearBox_DataBand;
			// ChartData_HeaderBand is the first entry in the chart panel, ahead of the
			// operation-points header and data bands.
			this.ChartData_HeaderBand.Page = this.Page2;
			this.ChartData_HeaderBand.Parent = this.ChartMotorAndGearBox_Panel;
			#region ChartData_Image.drillDownReport
			#endregion
			// ChartData_Image is the only component in the chart header band. It sits three levels
			// below ChartMotorAndGearBox_DataBand: panel, header band, image.
			this.ChartData_Image.Page = this.Page2;
			this.ChartData_Image.Parent = this.ChartData_HeaderBand;
			this.OperationPoints_HeaderBand.Page = this.Page2;
			this.OperationPoints_HeaderBand.Parent = this.ChartMotorAndGearBox_Panel;
			#region OperationPointsHeader_Text.drillDownReport
			#endregion
			this.OperationPointsHeader_Text.Page = this.Page2;
			this.OperationPointsHeader_Text.Parent = this.OperationPoints_HeaderBand;
			// Each operation-point record is built from seven components, all parented to
			// OperationPoints_DataBand. The same seven appear in that band's Components list
			// further down, in the same order as here.
			this.OperationPoints_DataBand.Page = this.Page2;
			this.OperationPoints_DataBand.Parent = this.ChartMotorAndGearBox_Panel;
			#region OperationPointLegendSysmbol_Image.drillDownReport
			#endregion
			this.OperationPointLegendSysmbol_Image.Page = this.Page2;
			this.OperationPointLegendSysmbol_Image.Parent = this.OperationPoints_DataBand;
			#region OperationPointName_Text.drillDownReport
			#endregion
			this.OperationPointName_Text.Page = this.Page2;
			this.OperationPointName_Text.Parent = this.OperationPoints_DataBand;
			#region OperationPointSpeed_Text.drillDownReport
			#endregion
			this.OperationPointSpeed_Text.Page = this.Page2;
			this.OperationPointSpeed_Text.Parent = this.OperationPoints_DataBand;
			#region OperationPointRequiredTorque_Text.drillDownReport
			#endregion
			this.OperationPointRequiredTorque_Text.Page = this.Page2;
			this.OperationPointRequiredTorque_Text.Parent = this.OperationPoints_DataBand;
			#region OperationPointUtilization_Text.drillDownReport
			#endregion
			this.OperationPointUtilization_Text.Page = this.Page2;
			this.OperationPointUtilization_Text.Parent = this.OperationPoints_DataBand;
			#region OperationPointStatus_Image.drillDownReport
			#endregion
			this.OperationPointStatus_Image.Page = this.Page2;
			this.OperationPointStatus_Image.Parent = this.OperationPoints_DataBand;
			#region TextOperationPointAvailable_Torque.drillDownReport
			#endregion
			this.TextOperationPointAvailable_Torque.Page = this.Page2;
			this.TextOperationPointAvailable_Torque.Parent = this.OperationPoints_DataBand;
			// MotorAndGearBox_DataBand is a data band nested inside the chart panel, after the
			// operation points. It splits into a left and a right column panel, the same
			// two-column arrangement used by the catalog and braking resistor containers.
			this.MotorAndGearBox_DataBand.Page = this.Page2;
			this.MotorAndGearBox_DataBand.Parent = this.ChartMotorAndGearBox_Panel;
			this.MotorAndGearBoxLeftColumn_Panel.Page = this.Page2;
			this.MotorAndGearBoxLeftColumn_Panel.Parent = this.MotorAndGearBox_DataBand;
			// The left column stacks three utilization sections: motor, gearbox and motor brake.
			// Each is a header band with one text, followed by a data band with name, required,
			// available and status components.
			this.MotorUtilization_HeaderBand.Page = this.Page2;
			this.MotorUtilization_HeaderBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region MotorUtilizationHeader_Text.drillDownReport
			#endregion
			// Each utilization header band holds a single header text, parented to the header band
			// rather than to the column panel.
			this.MotorUtilizationHeader_Text.Page = this.Page2;
			this.MotorUtilizationHeader_Text.Parent = this.MotorUtilization_HeaderBand;
			// MotorUtilization_DataBand is a sibling of its header band under the left column
			// panel. Its four components are wired next.
			this.MotorUtilization_DataBand.Page = this.Page2;
			this.MotorUtilization_DataBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region MotorUtilizationName_Text.drillDownReport
			#endregion
			this.MotorUtilizationName_Text.Page = this.Page2;
			this.MotorUtilizationName_Text.Parent = this.MotorUtilization_DataBand;
			#region MotorUtilizationRequired_Text.drillDownReport
			#endregion
			this.MotorUtilizationRequired_Text.Page = this.Page2;
			this.MotorUtilizationRequired_Text.Parent = this.MotorUtilization_DataBand;
			#region MotorUtilizationAvailable_Text.drillDownReport
			#endregion
			this.MotorUtilizationAvailable_Text.Page = this.Page2;
			this.MotorUtilizationAvailable_Text.Parent = this.MotorUtilization_DataBand;
			#region MotorUtilizationStatus_Image.drillDownReport
			#endregion
			this.MotorUtilizationStatus_Image.Page = this.Page2;
			this.MotorUtilizationStatus_Image.Parent = this.MotorUtilization_DataBand;
			// The gearbox section repeats the motor section's layout, so changes to one usually
			// mean matching changes to both its Parent lines and its two Components lists.
			this.GearBoxUtilization_HeaderBand.Page = this.Page2;
			this.GearBoxUtilization_HeaderBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region GearBoxUtilizationHeader_Text.drillDownReport
			#endregion
			this.GearBoxUtilizationHeader_Text.Page = this.Page2;
			this.GearBoxUtilizationHeader_Text.Parent = this.GearBoxUtilization_HeaderBand;
			this.GearBoxUtilization_DataBand.Page = this.Page2;
			this.GearBoxUtilization_DataBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region GearBoxUtilizationName_Text.drillDownReport
			#endregion
			this.GearBoxUtilizationName_Text.Page = this.Page2;
			this.GearBoxUtilizationName_Text.Parent = this.GearBoxUtilization_DataBand;
			#region GearBoxUtilizationRequired_Text.drillDownReport
			#endregion
			this.GearBoxUtilizationRequired_Text.Page = this.Page2;
			this.GearBoxUtilizationRequired_Text.Parent = this.GearBoxUtilization_DataBand;
			#region GearBoxUtilizationAvailable_Text.drillDownReport
			#endregion
			this.GearBoxUtilizationAvailable_Text.Page = this.Page2;
			this.GearBoxUtilizationAvailable_Text.Parent = this.GearBoxUtilization_DataBand;
			#region GearBoxUtilizationStatus_Image.drillDownReport
			#endregion
			this.GearBoxUtilizationStatus_Image.Page = this.Page2;
			this.GearBoxUtilizationStatus_Image.Parent = this.GearBoxUtilization_DataBand;
			this.MotorBrakeUtilization_HeaderBand.Page = this.Page2;
			this.MotorBrakeUtilization_HeaderBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region MotorBrakeUtilizationHeader_Text.drillDownReport
			#endregion
			this.MotorBrakeUtilizationHeader_Text.Page = this.Page2;
			this.MotorBrakeUtilizationHeader_Text.Parent = this.MotorBrakeUtilization_HeaderBand;
			this.MotorBrakeUtilization_DataBand.Page = this.Page2;
			this.MotorBrakeUtilization_DataBand.Parent = this.MotorAndGearBoxLeftColumn_Panel;
			#region MotorBrakeUtilizationName_Text.drillDownReport
			#endregion
			this.MotorBrakeUtilizationName_Text.Page = this.Page2;
			this.MotorBrakeUtilizationName_Text.Parent = this.MotorBrakeUtilization_DataBand;
			#region MotorBrakeUtilizationRequired_Text.drillDownReport
			#endregion
			this.MotorBrakeUtilizationRequired_Text.Page = this.Page2;
			this.MotorBrakeUtilizationRequired_Text.Parent = this.MotorBrakeUtilization_DataBand;
			#region MotorBrakeUtilizationAvailable_Text.drillDownReport
			#endregion
			this.MotorBrakeUtilizationAvailable_Text.Page = this.Page2;
			this.MotorBrakeUtilizationAvailable_Text.Parent = this.MotorBrakeUtilization_DataBand;
			#region MotorBrakeUtilizationStatus_Image.drillDownReport
			#endregion
			this.MotorBrakeUtilizationStatus_Image.Page = this.Page2;
			this.MotorBrakeUtilizationStatus_Image.Parent = this.MotorBrakeUtilization_DataBand;
			// The right column panel is the second child of MotorAndGearBox_DataBand. Both column
			// panels name that band as Parent.
			this.MotorAndGearBoxRightColumn_Panel.Page = this.Page2;
			this.MotorAndGearBoxRightColumn_Panel.Parent = this.MotorAndGearBox_DataBand;
			// The right column holds three header-and-data pairs: currents, speed and inertia. The
			// currents and speed data bands have two texts each, and the inertia band has three.
			this.MotorCurrents_HeaderBand.Page = this.Page2;
			this.MotorCurrents_HeaderBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region MotorCurrentsHeader_Text.drillDownReport
			#endregion
			this.MotorCurrentsHeader_Text.Page = this.Page2;
			this.MotorCurrentsHeader_Text.Parent = this.MotorCurrents_HeaderBand;
			this.MotorCurrents_DataBand.Page = this.Page2;
			this.MotorCurrents_DataBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region MotorCurrentsName_Text.drillDownReport
			#endregion
			this.MotorCurrentsName_Text.Page = this.Page2;
			this.MotorCurrentsName_Text.Parent = this.MotorCurrents_DataBand;
			#region MotorCurrentsValue_Text.drillDownReport
			#endregion
			this.MotorCurrentsValue_Text.Page = this.Page2;
			this.MotorCurrentsValue_Text.Parent = this.MotorCurrents_DataBand;
			this.Speed_HeaderBand.Page = this.Page2;
			this.Speed_HeaderBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region SpeedHeader_Text.drillDownReport
			#endregion
			this.SpeedHeader_Text.Page = this.Page2;
			this.SpeedHeader_Text.Parent = this.Speed_HeaderBand;
			this.Speed_DataBand.Page = this.Page2;
			this.Speed_DataBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region SpeedValue_Text.drillDownReport
			#endregion
			this.SpeedValue_Text.Page = this.Page2;
			this.SpeedValue_Text.Parent = this.Speed_DataBand;
			#region SpeedName_Text.drillDownReport
			#endregion
			this.SpeedName_Text.Page = this.Page2;
			this.SpeedName_Text.Parent = this.Speed_DataBand;
			this.Inertia_HeaderBand.Page = this.Page2;
			this.Inertia_HeaderBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region InertiaHeader_Text.drillDownReport
			#endregion
			this.InertiaHeader_Text.Page = this.Page2;
			this.InertiaHeader_Text.Parent = this.Inertia_HeaderBand;
			// The inertia band is the only data band in this right column with three texts; it
			// adds a symbol text next to the name and value.
			this.Inertia_DataBand.Page = this.Page2;
			this.Inertia_DataBand.Parent = this.MotorAndGearBoxRightColumn_Panel;
			#region InertiaName_Text.drillDownReport
			#endregion
			this.InertiaName_Text.Page = this.Page2;
			this.InertiaName_Text.Parent = this.Inertia_DataBand;
			#region InertiaValue_Text.drillDownReport
			#endregion
			this.InertiaValue_Text.Page = this.Page2;
			this.InertiaValue_Text.Parent = this.Inertia_DataBand;
			#region InertiaSymbol_Text.drillDownReport
			#endregion
			this.InertiaSymbol_Text.Page = this.Page2;
			this.InertiaSymbol_Text.Parent = this.Inertia_DataBand;
			// The braking resistor container is the last top-level band on the page. It again
			// pairs a left column panel, for utilization, with a right column panel, for data and
			// a chart.
			this.BrakingResistor_DataBand.Page = this.Page2;
			this.BrakingResistor_DataBand.Parent = this.Page2;
			// Both braking resistor column panels name BrakingResistor_DataBand as Parent, the
			// left one here and the right one further down.
			this.BrakingResistorLeftColumn_Panel.Page = this.Page2;
			this.BrakingResistorLeftColumn_Panel.Parent = this.BrakingResistor_DataBand;
			this.BrakingResistorUtilization_HeaderBand.Page = this.Page2;
			this.BrakingResistorUtilization_HeaderBand.Parent = this.BrakingResistorLeftColumn_Panel;
			#region BrakingResistorUtilisationHeader_Text.drillDownReport
			#endregion
			this.BrakingResistorUtilisationHeader_Text.Page = this.Page2;
			this.BrakingResistorUtilisationHeader_Text.Parent = this.BrakingResistorUtilization_HeaderBand;
			this.BrakingResistorUtilization_DataBand.Page = this.Page2;
			this.BrakingResistorUtilization_DataBand.Parent = this.BrakingResistorLeftColumn_Panel;
			#region BrakingResistorUtilizationName_Text.drillDownReport
			#endregion
			this.BrakingResistorUtilizationName_Text.Page = this.Page2;
			this.BrakingResistorUtilizationName_Text.Parent = this.BrakingResistorUtilization_DataBand;
			#region BrakingResistorUtilizationSymbol_Image.drillDownReport
			#endregion
			// The utilization record places a symbol image between the name and the actual value,
			// matching the order of the band's Components list below.
			this.BrakingResistorUtilizationSymbol_Image.Page = this.Page2;
			this.BrakingResistorUtilizationSymbol_Image.Parent = this.BrakingResistorUtilization_DataBand;
			#region BrakingResistorUtilizationActual_Text.drillDownReport
			#endregion
			this.BrakingResistorUtilizationActual_Text.Page = this.Page2;
			this.BrakingResistorUtilizationActual_Text.Parent = this.BrakingResistorUtilization_DataBand;
			#region BrakingResistorUtilizationLimit_Text.drillDownReport
			#endregion
			this.BrakingResistorUtilizationLimit_Text.Page = this.Page2;
			this.BrakingResistorUtilizationLimit_Text.Parent = this.BrakingResistorUtilization_DataBand;
			this.BrakingResistorRightColumn_Panel.Page = this.Page2;
			this.BrakingResistorRightColumn_Panel.Parent = this.BrakingResistor_DataBand;
			this.BrakingResistorData_HeaderBand.Page = this.Page2;
			this.BrakingResistorData_HeaderBand.Parent = this.BrakingResistorRightColumn_Panel;
			#region BrakingResistorDataHeader_Text.drillDownReport
			#endregion
			this.BrakingResistorDataHeader_Text.Page = this.Page2;
			this.BrakingResistorDataHeader_Text.Parent = this.BrakingResistorData_HeaderBand;
			// The braking resistor data texts are wired value, symbol, name, the same order used
			// in BrakingResistorData_DataBand's Components list.
			this.BrakingResistorData_DataBand.Page = this.Page2;
			this.BrakingResistorData_DataBand.Parent = this.BrakingResistorRightColumn_Panel;
			#region BrakingResistorDataValue_Text.drillDownReport
			#endregion
			this.BrakingResistorDataValue_Text.Page = this.Page2;
			this.BrakingResistorDataValue_Text.Parent = this.BrakingResistorData_DataBand;
			#region BrakingResistorDataSymbol_Text.drillDownReport
			#endregion
			this.BrakingResistorDataSymbol_Text.Page = this.Page2;
			this.BrakingResistorDataSymbol_Text.Parent = this.BrakingResistorData_DataBand;
			#region BrakingResistorDataName_Text.drillDownReport
			#endregion
			this.BrakingResistorDataName_Text.Page = this.Page2;
			this.BrakingResistorDataName_Text.Parent = this.BrakingResistorData_DataBand;
			// The right column ends with a footer band rather than a data band. Its only child is
			// BrakingResistorDataChart_Image, and the footer comes last in the right panel's list,
			// after the data band.
			this.BrakingResistorDataChart_FooterBand.Page = this.Page2;
			this.BrakingResistorDataChart_FooterBand.Parent = this.BrakingResistorRightColumn_Panel;
			#region BrakingResistorDataChart_Image.drillDownReport
			#endregion
			this.BrakingResistorDataChart_Image.Page = this.Page2;
			this.BrakingResistorDataChart_Image.Parent = this.BrakingResistorDataChart_FooterBand;
			// CheckEndRenderRuntimes__EndRender is subscribed to the report's EndRender event. It
			// therefore runs when rendering of the report has finished, not while any band is
			// being processed.
			this.EndRender += new System.EventHandler(this.CheckEndRenderRuntimes__EndRender);
			#region PageHeaderBand1
			// From here on, each container's Components list is emptied and then refilled, so it
			// ends up holding exactly the listed children in the listed order. For components
			// wired above, this list must match their Parent.
			this.PageHeaderBand1.Components.Clear();
			this.PageHeaderBand1.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text12,
            this.Image2,
            this.Text42,
            this.HorizontalLinePrimitive2});
			#endregion
			#region PageFooterBand2
			this.PageFooterBand2.Components.Clear();
			this.PageFooterBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text118,
            this.PageFooterLeftBlockText,
            this.Text14});
			#endregion
			#region ReportTitleBand2
			this.ReportTitleBand2.Components.Clear();
			this.ReportTitleBand2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.Text1,
            this.Image3});
			#endregion
			#region MotorOrDriveSystem_HeaderBand
			// MotorOrDriveSystem_HeaderBand and ArticleDataBand are consecutive direct children of
			// Page2. The header band carries one text and comes just before the article band.
			this.MotorOrDriveSystem_HeaderBand.Components.Clear();
			this.MotorOrDriveSystem_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DataBlockHeader_Text});
			#endregion
			#region ArticleDataBand
			this.ArticleDataBand.Components.Clear();
			this.ArticleDataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.ArticleDescriptionText,
            this.ArticleImage,
            this.DataArticlesDictionary_Value});
			#endregion
			#region CatalogDataMotor_HeaderBand
			this.CatalogDataMotor_HeaderBand.Components.Clear();
			this.CatalogDataMotor_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataMotorHeader_Text});
			#endregion
			#region CatalogDataStdAsyncMotor_DataBand
			// The left catalog column has one motor header followed by two data bands: this one
			// with five components and CatalogDataMotor_DataBand with four. This band has three
			// value texts, suffixed 50Hz, 87Hz and Derated, where the other motor bands have two.
			this.CatalogDataStdAsyncMotor_DataBand.Components.Clear();
			this.CatalogDataStdAsyncMotor_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.StdAsyncMotorAttributeName_Text,
            this.StdAsyncMotorAttributeSymbol_Text,
            this.StdAsyncMotorAttributeValue50Hz_Text,
            this.StdAsyncMotorAttributeValue87Hz_Text,
            this.StdAsyncMotorAttributeValueDerated_Text});
			#endregion
			#region CatalogDataMotor_DataBand
			this.CatalogDataMotor_DataBand.Components.Clear();
			this.CatalogDataMotor_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorAttributeName_Text,
            this.MotorAttributeSymbol_Text,
            this.MotorAttributeValue_Text,
            this.MotorAttributeValueDerated_Text});
			#endregion
			#region CatalogDataGearedMotor_HeaderBand
			this.CatalogDataGearedMotor_HeaderBand.Components.Clear();
			this.CatalogDataGearedMotor_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataGearedMotorHeader_Text});
			#endregion
			#region CatalogDataGearedMotor_DataBand
			this.CatalogDataGearedMotor_DataBand.Components.Clear();
			this.CatalogDataGearedMotor_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.GearedMotorAttributeName_Text,
            this.GearedMotorAttributeValue_Text,
            this.GearedMotorAttributeValueDerated_Text,
            this.GearedMotorAttributeSymbol_Text});
			#endregion
			#region CatalogDataMechanicalBrake_HeaderBand
			this.CatalogDataMechanicalBrake_HeaderBand.Components.Clear();
			this.CatalogDataMechanicalBrake_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataMechanicalBrakeHeader_Text});
			#endregion
			#region CatalogDataMechanicalBrake_ValuesBand
			// The values band lists its texts as name, value, derated value, symbol. The geared
			// motor band uses the same order, while the plain motor band puts the symbol second.
			this.CatalogDataMechanicalBrake_ValuesBand.Components.Clear();
			this.CatalogDataMechanicalBrake_ValuesBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MechanicalBrakeAttributeName_Text,
            this.MechanicalBrakeAttributeValue_Text,
            this.MechanicalBrakeAttributeValueDerated_Text,
            this.MechanicalBrakeAttributeSymbol_Text});
			#endregion
			#region CatalogDataMechanicalBrake_FooterBand
			this.CatalogDataMechanicalBrake_FooterBand.Components.Clear();
			this.CatalogDataMechanicalBrake_FooterBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MechanicalBrakeAdditionalInfo_Text});
			#endregion
			#region CatalogDataLeftColumn_Panel
			// The left catalog panel holds eight bands in three groups: motor, geared motor and
			// mechanical brake. Each group starts with its header band, and only the brake group
			// ends with a footer band.
			this.CatalogDataLeftColumn_Panel.Components.Clear();
			this.CatalogDataLeftColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataMotor_HeaderBand,
            this.CatalogDataStdAsyncMotor_DataBand,
            this.CatalogDataMotor_DataBand,
            this.CatalogDataGearedMotor_HeaderBand,
            this.CatalogDataGearedMotor_DataBand,
            this.CatalogDataMechanicalBrake_HeaderBand,
            this.CatalogDataMechanicalBrake_ValuesBand,
            this.CatalogDataMechanicalBrake_FooterBand});
			#endregion
			#region CatalogDataOperatingConditions_HeaderBand
			this.CatalogDataOperatingConditions_HeaderBand.Components.Clear();
			this.CatalogDataOperatingConditions_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataOperatingConditionsHeader_Text});
			#endregion
			#region CatalogDataOperatingConditions_DataBand
			this.CatalogDataOperatingConditions_DataBand.Components.Clear();
			this.CatalogDataOperatingConditions_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.OperatingConditionsAttributeValue_Text,
            this.OperatingConditionsAttributeSymbol_Text,
            this.OperatingConditionsAttributeName_Text});
			#endregion
			#region CatalogDataGearBox_HeaderBand
			this.CatalogDataGearBox_HeaderBand.Components.Clear();
			this.CatalogDataGearBox_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataGearboxHeader_Text});
			#endregion
			#region CatalogDataGearBox_DataBand
			this.CatalogDataGearBox_DataBand.Components.Clear();
			this.CatalogDataGearBox_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.GearBoxAttributeName_Text,
            this.GearBoxAttributeSymbol_Text,
            this.GearBoxAttributeValue_Text});
			#endregion
			#region CaalogDataRightColumn_Panel
			this.CaalogDataRightColumn_Panel.Components.Clear();
			// The right catalog panel holds two header-and-data pairs, operating conditions then
			// gearbox. These are the same four bands whose Parent was set to this panel near the
			// top.
			this.CaalogDataRightColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataOperatingConditions_HeaderBand,
            this.CatalogDataOperatingConditions_DataBand,
            this.CatalogDataGearBox_HeaderBand,
            this.CatalogDataGearBox_DataBand});
			#endregion
			#region CatalogDataContainer_DataBand
			this.CatalogDataContainer_DataBand.Components.Clear();
			// The catalog container's two children are the left and right column panels, in that
			// order.
			this.CatalogDataContainer_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.CatalogDataLeftColumn_Panel,
            this.CaalogDataRightColumn_Panel});
			#endregion
			#region DetailsAndOptions_HeaderBand
			this.DetailsAndOptions_HeaderBand.Components.Clear();
			this.DetailsAndOptions_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DetailsAndOptionsHeader_Text});
			#endregion
			#region DetailsAndOptionsGroup_HeaderBand
			this.DetailsAndOptionsGroup_HeaderBand.Components.Clear();
			this.DetailsAndOptionsGroup_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DetailsAndOptionsGroupHeader_Text});
			#endregion
			#region DetailsAndOptions_DataBand
			this.DetailsAndOptions_DataBand.Components.Clear();
			this.DetailsAndOptions_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DriveSystemMotorOptionNameText,
            this.DriveSystemMotorOptionValueText});
			#endregion
			#region DetailsAndOptions_Panel
			this.DetailsAndOptions_Panel.Components.Clear();
			// The list keeps the general header, then the group header, then the data band. These
			// are the same three bands parented to DetailsAndOptions_Panel above.
			this.DetailsAndOptions_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DetailsAndOptions_HeaderBand,
            this.DetailsAndOptionsGroup_HeaderBand,
            this.DetailsAndOptions_DataBand});
			#endregion
			#region DetailsAndOptionsContainer_DataBand
			// The details container's only child is DetailsAndOptions_Panel, which in turn holds
			// all three details bands.
			this.DetailsAndOptionsContainer_DataBand.Components.Clear();
			this.DetailsAndOptionsContainer_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DetailsAndOptions_Panel});
			#endregion
			#region DimensioningBlock_HeaderBand
			this.DimensioningBlock_HeaderBand.Components.Clear();
			this.DimensioningBlock_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.DimensioningBlockHeader_Text});
			#endregion
			#region ChartData_HeaderBand
			this.ChartData_HeaderBand.Components.Clear();
			this.ChartData_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.ChartData_Image});
			#endregion
			#region OperationPoints_HeaderBand
			this.OperationPoints_HeaderBand.Components.Clear();
			this.OperationPoints_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.OperationPointsHeader_Text});
			#endregion
			#region OperationPoints_DataBand
			this.OperationPoints_DataBand.Components.Clear();
			this.OperationPoints_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.OperationPointLegendSysmbol_Image,
            this.OperationPointName_Text,
            this.OperationPointSpeed_Text,
            this.OperationPointRequiredTorque_Text,
            this.OperationPointUtilization_Text,
            this.OperationPointStatus_Image,
            this.TextOperationPointAvailable_Torque});
			#endregion
			#region MotorUtilization_HeaderBand
			this.MotorUtilization_HeaderBand.Components.Clear();
			this.MotorUtilization_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorUtilizationHeader_Text});
			#endregion
			#region MotorUtilization_DataBand
			this.MotorUtilization_DataBand.Components.Clear();
			this.MotorUtilization_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorUtilizationName_Text,
            this.MotorUtilizationRequired_Text,
            this.MotorUtilizationAvailable_Text,
            this.MotorUtilizationStatus_Image});
			#endregion
			#region GearBoxUtilization_HeaderBand
			this.GearBoxUtilization_HeaderBand.Components.Clear();
			this.GearBoxUtilization_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.GearBoxUtilizationHeader_Text});
			#endregion
			#region GearBoxUtilization_DataBand
			this.GearBoxUtilization_DataBand.Components.Clear();
			this.GearBoxUtilization_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.GearBoxUtilizationName_Text,
            this.GearBoxUtilizationRequired_Text,
            this.GearBoxUtilizationAvailable_Text,
            this.GearBoxUtilizationStatus_Image});
			#endregion
			#region MotorBrakeUtilization_HeaderBand
			this.MotorBrakeUtilization_HeaderBand.Components.Clear();
			this.MotorBrakeUtilization_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorBrakeUtilizationHeader_Text});
			#endregion
			#region MotorBrakeUtilization_DataBand
			this.MotorBrakeUtilization_DataBand.Components.Clear();
			this.MotorBrakeUtilization_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorBrakeUtilizationName_Text,
            this.MotorBrakeUtilizationRequired_Text,
            this.MotorBrakeUtilizationAvailable_Text,
            this.MotorBrakeUtilizationStatus_Image});
			#endregion
			#region MotorAndGearBoxLeftColumn_Panel
			this.MotorAndGearBoxLeftColumn_Panel.Components.Clear();
			// Six bands, forming three header-and-data pairs, make up the left column. In all
			// three data bands the four components run name, required, available, status.
			this.MotorAndGearBoxLeftColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorUtilization_HeaderBand,
            this.MotorUtilization_DataBand,
            this.GearBoxUtilization_HeaderBand,
            this.GearBoxUtilization_DataBand,
            this.MotorBrakeUtilization_HeaderBand,
            this.MotorBrakeUtilization_DataBand});
			#endregion
			#region MotorCurrents_HeaderBand
			this.MotorCurrents_HeaderBand.Components.Clear();
			this.MotorCurrents_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorCurrentsHeader_Text});
			#endregion
			#region MotorCurrents_DataBand
			this.MotorCurrents_DataBand.Components.Clear();
			this.MotorCurrents_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorCurrentsName_Text,
            this.MotorCurrentsValue_Text});
			#endregion
			#region Speed_HeaderBand
			this.Speed_HeaderBand.Components.Clear();
			this.Speed_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.SpeedHeader_Text});
			#endregion
			#region Speed_DataBand
			// Speed texts are listed value before name, the reverse of the currents band.
			this.Speed_DataBand.Components.Clear();
			this.Speed_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.SpeedValue_Text,
            this.SpeedName_Text});
			#endregion
			#region Inertia_HeaderBand
			this.Inertia_HeaderBand.Components.Clear();
			this.Inertia_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.InertiaHeader_Text});
			#endregion
			#region Inertia_DataBand
			this.Inertia_DataBand.Components.Clear();
			this.Inertia_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.InertiaName_Text,
            this.InertiaValue_Text,
            this.InertiaSymbol_Text});
			#endregion
			#region MotorAndGearBoxRightColumn_Panel
			this.MotorAndGearBoxRightColumn_Panel.Components.Clear();
			// The right column's six bands alternate header and data for currents, speed and
			// inertia. The order here matches the sequence of Parent assignments at the top.
			this.MotorAndGearBoxRightColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorCurrents_HeaderBand,
            this.MotorCurrents_DataBand,
            this.Speed_HeaderBand,
            this.Speed_DataBand,
            this.Inertia_HeaderBand,
            this.Inertia_DataBand});
			#endregion
			#region MotorAndGearBox_DataBand
			this.MotorAndGearBox_DataBand.Components.Clear();
			// MotorAndGearBox_DataBand ties the two column panels together, left first. Both
			// panels name this band as Parent above.
			this.MotorAndGearBox_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.MotorAndGearBoxLeftColumn_Panel,
            this.MotorAndGearBoxRightColumn_Panel});
			#endregion
			#region ChartMotorAndGearBox_Panel
			this.ChartMotorAndGearBox_Panel.Components.Clear();
			// The chart panel's four children run chart header, operation-points header,
			// operation-points data band, then the nested MotorAndGearBox_DataBand. This puts the
			// two-column utilization block after the operation-point records.
			this.ChartMotorAndGearBox_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.ChartData_HeaderBand,
            this.OperationPoints_HeaderBand,
            this.OperationPoints_DataBand,
            this.MotorAndGearBox_DataBand});
			#endregion
			#region ChartMotorAndGearBox_DataBand
			this.ChartMotorAndGearBox_DataBand.Components.Clear();
			// ChartMotorAndGearBox_DataBand has the chart panel as its only child, which keeps the
			// whole chart branch inside one top-level band of Page2.
			this.ChartMotorAndGearBox_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.ChartMotorAndGearBox_Panel});
			#endregion
			#region BrakingResistorUtilization_HeaderBand
			this.BrakingResistorUtilization_HeaderBand.Components.Clear();
			this.BrakingResistorUtilization_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorUtilisationHeader_Text});
			#endregion
			#region BrakingResistorUtilization_DataBand
			this.BrakingResistorUtilization_DataBand.Components.Clear();
			// The utilization record mixes texts and an image: name, symbol image, actual value
			// and limit. All four were parented to BrakingResistorUtilization_DataBand above.
			this.BrakingResistorUtilization_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorUtilizationName_Text,
            this.BrakingResistorUtilizationSymbol_Image,
            this.BrakingResistorUtilizationActual_Text,
            this.BrakingResistorUtilizationLimit_Text});
			#endregion
			#region BrakingResistorLeftColumn_Panel
			this.BrakingResistorLeftColumn_Panel.Components.Clear();
			this.BrakingResistorLeftColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorUtilization_HeaderBand,
            this.BrakingResistorUtilization_DataBand});
			#endregion
			#region BrakingResistorData_HeaderBand
			this.BrakingResistorData_HeaderBand.Components.Clear();
			this.BrakingResistorData_HeaderBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorDataHeader_Text});
			#endregion
			#region BrakingResistorData_DataBand
			this.BrakingResistorData_DataBand.Components.Clear();
			this.BrakingResistorData_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorDataValue_Text,
            this.BrakingResistorDataSymbol_Text,
            this.BrakingResistorDataName_Text});
			#endregion
			#region BrakingResistorDataChart_FooterBand
			this.BrakingResistorDataChart_FooterBand.Components.Clear();
			this.BrakingResistorDataChart_FooterBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorDataChart_Image});
			#endregion
			#region BrakingResistorRightColumn_Panel
			this.BrakingResistorRightColumn_Panel.Components.Clear();
			// The right column runs header, data band, then the chart footer.
			this.BrakingResistorRightColumn_Panel.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorData_HeaderBand,
            this.BrakingResistorData_DataBand,
            this.BrakingResistorDataChart_FooterBand});
			#endregion
			#region BrakingResistor_DataBand
			this.BrakingResistor_DataBand.Components.Clear();
			// The braking resistor container's children are its two column panels, left first, and
			// both name it as Parent above.
			this.BrakingResistor_DataBand.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.BrakingResistorLeftColumn_Panel,
            this.BrakingResistorRightColumn_Panel});
			#endregion
			#region Page2
			this.Page2.Components.Clear();
			// Page2 lists ten top-level bands: page header, page footer, report title, then seven
			// content blocks ending with the braking resistor container. Every band given Parent =
			// Page2 above appears here. A new top-level band needs both that Parent assignment and
			// an entry in this list.
			this.Page2.Components.AddRange(new Stimulsoft.Report.Components.StiComponent[] {
            this.PageHeaderBand1,
            this.PageFooterBand2,
            this.ReportTitleBand2,
            this.MotorOrDriveSystem_HeaderBand,
            this.ArticleDataBand,
            this.CatalogDataContainer_DataBand,
            this.DetailsAndOptionsContainer_DataBand,
            this.DimensioningBlock_HeaderBand,
            this.ChartMotorAndGearBox_DataBand,
            this.BrakingResistor_DataBand});
			#endregion
			#region Report
			// The report has a single page. Pages is emptied first, so Page2 ends up as its only
			// entry, matching the Page value given to every component above.
			this.Pages.Clear();
			this.Pages.AddRange(new Stimulsoft.Report.Components.StiPage[] {
            this.Page2});
			// The report's style collection is rebuilt with 23 styles. Because it is cleared
			// first, any style left out of this array is no longer in the collection after the
			// call.
			this.Styles.Clear();
			this.Styles.AddRange(new Stimulsoft.Report.StiBaseStyle[] {
            this.StyleTextContentStyle,
            this.StyleTextContentStyleBold,
            this.StyleHeadlineStyle,
            this.StyleGrayHeaderStyle,
            this.StyleStoneLightHeaderStyle,
            this.StyleTopLeftCellStyle,
            this.StyleLeftCellStyle,
            this.StyleRightCellStyle,
            this.StylePageHeaderStyle,
            this.StylePageFooterStyle,
            this.StyleRightCellStyle_Center,
            this.StyleRightCellStyle_Th,
            this.StyleRightCellStyle_Th_Inner,
            this.StyleRightCellStyle_Th_Center,
            this.StyleStoneLightHeaderStyle_TableSubHeader,
            this.StyleLeftCellStyle_Inner,
            this.StyleLeftCellStyle_BorderTop,
            this.StyleStoneLightHeaderStyle_TableSubHeader_Left,
            this.StyleRightCellStyle_Th_Top,
            this.StyleTextContentStyle2nd,
            this.StyleRightCellStyle_Inner,
            this.StyleRightCellStyle_Top,
            this.StyleLeftCellStyle_Center_Text});
			// DevicePropertiesData gets two columns, a byte array and a string. Each StiDataColumn
			// is built from the column name given three times plus its .NET type. Only after its
			// columns are in place is the business object added to the report's dictionary.
			DevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("HeaderLogoBytes", "HeaderLogoBytes", "HeaderLogoBytes", typeof(byte[]), null),
            new Stimulsoft.Report.Dictionary.StiDataColumn("IdentifiableText", "IdentifiableText", "IdentifiableText", typeof(string), null)});
			this.Dictionary.BusinessObjects.Add(DevicePropertiesData);
			
			// LogoData has a single byte-array column. It follows the same order as
			// DevicePropertiesData: columns first, then registration in the dictionary.
			LogoData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("Logo", "Logo", "Logo", typeof(byte[]), null)});
			this.Dictionary.BusinessObjects.Add(LogoData);

			// MotorOrDriveSystemDevicePropertiesData exposes one bool column, IsFilled, and is the
			// last business object registered in the dictionary.
			MotorOrDriveSystemDevicePropertiesData.Columns.AddRange(new Stimulsoft.Report.Dictionary.StiDataColumn[] {
            new Stimulsoft.Report.Dictionary.StiDataColumn("IsFilled", "IsFilled", "IsFilled", typeof(bool), null)});
			this.Dictionary.BusinessObjects.Add(MotorOrDriveSystemDevicePropertiesData);
			#endregion
			#region Resources
			#endregion
		}
	}
}
#endregion
