/*
 * Fills the plant configurator's pages with their initial choice lists when the
 * "PlantConfiguration" trigger fires. Execute goes through the system, software, CPU/IM, decentral
 * module and power supply pages in turn. Each page helper finds its options through
 * StructureHelper or SoftwareStructureHelper and passes each one a fixed list through the
 * inherited SetAvailableValuesAndSelectValue. The power supply page also sets disclaimer texts and
 * builds its product line list from the product service data.
 */
namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Specific.Dc24Volt;
    using Graph;
    using Helper;
    using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

    internal class PopulateRootModel : TriggeredAction
	{
		/// <summary>
		/// Built once per type from the helper, called with false, and shared by every instance. It
		/// serves as both the concurrency factor choice list and the source of the default below.
		/// </summary>
		private static readonly List<string> ConcurrencyFactors = Dc24VoltUpdatePsPropertiesHelper.GetAllConcurrencyFactors(false);

		/// <summary>
		/// The first factor whose text contains "100". It is null when none does, and then the
		/// IsPrefered comparison can never match a real id.
		/// </summary>
		private static readonly string DefaultConcurrencyFactor = ConcurrencyFactors.FirstOrDefault(c => c.Contains("100"));

		public PopulateRootModel(ServiceWrapper serviceWrapper)
			: base(serviceWrapper)
		{
		}

		public override IEnumerable<string> Triggers
		{
			get { yield return "PlantConfiguration"; }
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			PopulateSystemPage(model);
			PopulateSoftwarePage(model);
			PopulateCpuIm(model);
			PopulateDecentralModulesPage(model);
			PopulatePowerSupplyPage(model);
		}

		/// <summary>
		/// Adds the default concurrency factor to the ids the base class already treats as
		/// preferred; every other id falls through to the base rule.
		/// </summary>
		protected override bool IsPrefered(string id)
		{
			return id == DefaultConcurrencyFactor || base.IsPrefered(id);
		}

		private void PopulateConcurrencyFactorForPowerSupply(IGraph model)
		{
			var optionConcurrencyFactor = StructureHelper.GetConcurrencyFactorOption(model);

			SetAvailableValuesAndSelectValue(optionConcurrencyFactor, ConcurrencyFactors);
		}

		private void PopulateCpuIm(IGraph model)
		{
			var option = StructureHelper.GetIpcDesignTypeOption(model);

			SetAvailableValuesAndSelectValue(
				option,
				ConstantLists.System.AvailableIpcDesignTypes);

			SetAvailableValuesAndSelectValue(
				StructureHelper.GetIpcSystemDisplayPlacementOption(model),
				ConstantLists.System.AvailablePcSystemDisplayPlacements);
		}

		private void PopulateDecentralModulesPage(IGraph model)
		{
			var optionWithoutProfinetIrtSupport = StructureHelper.GetNoProfinetIrtSupport(model);
			SetAvailableValuesAndSelectValue(optionWithoutProfinetIrtSupport, ConstantLists.AvailableProfinetIrtSupport);

			var optionBaseUnitModuleOptimization = StructureHelper.GetBaseUnitOptimizationOption(model);
			SetAvailableValuesAndSelectValue(optionBaseUnitModuleOptimization, ConstantLists.AvailableBaseUnitOptimizationModes);
		}

		private void PopulateInputVoltageForPowerSupply(IGraph model)
		{
			var inputVoltageOption = StructureHelper.GetPowerSupplyInputVoltage(model);

			SetAvailableValuesAndSelectValue(inputVoltageOption, Dc24VoltUpdatePsPropertiesHelper.GetAllInputTensions());
		}

		private void PopulatePowerSupplyPage(IGraph model)
		{
			var disclaimerOption = StructureHelper.GetNoIpcDisclaimerOption(model);
			// The no-IPC disclaimer only gets its texts here; PowerSupplyNoIpcDisclaimer sets its
			// visibility.
			disclaimerOption.Header = this.ServiceWrapper.TextAppComponent.GetText("Disclaimer.NoIpcIncludedInCalculation.Title");
			disclaimerOption.Description = this.ServiceWrapper.TextAppComponent.GetText("Disclaimer.NoIpcIncludedInCalculation.Content");

			PopulateInputVoltageForPowerSupply(model);
			PopulateConcurrencyFactorForPowerSupply(model);
			PopulateProductLineForPowerSupply(model);
		}

		/// <summary>
		/// Offers product lines for every known power supply, whatever the input voltage or
		/// redundancy; PowerSupplyProductLineValues narrows this list when those options change.
		/// </summary>
		private void PopulateProductLineForPowerSupply(IGraph model)
		{
			var option = StructureHelper.GetProductLineOption(model);

			// Device types come from all concrete power supply data, with one device type string
			// left out before the helper maps them to product line values.
			var deviceTypes = Dc24VoltUpdatePsPropertiesHelper.GetAllConcretePowerSupplyData(this.ServiceWrapper.ProductService)
				.Select(ps => ps.DeviceType)
				.Where(dt => dt != "SitopPsu4200")
				.ToList();

			var valuePowerSupplySitopLite = Dc24VoltUpdatePsPropertiesHelper.GetAllPowerSupplyDeviceTypes(deviceTypes);

			// Unlike the other options filled here, the product line is given an explicit key to
			// select.
			SetAvailableValuesAndSelectSpecificValue(
				option,
				valuePowerSupplySitopLite,
				"ProductLine.Selection.SitopLite");
		}

		private void PopulateSoftwarePage(IGraph model)
		{
			SetAvailableValuesAndSelectValue(
				SoftwareStructureHelper.GetSoftwareOptionStep7(model),
				ConstantLists.Software.AvailableStep7Software);

			SetAvailableValuesAndSelectValue(
				SoftwareStructureHelper.GetDeliveryTypeOptionStep7Safety(model),
				ConstantLists.Software.Step7SafetyDeliveryTypes);

			SetAvailableValuesAndSelectValue(
				SoftwareStructureHelper.GetSoftwareOptionWinCc(model),
				ConstantLists.Software.AvailableWinCcSoftware);
		}

		private void PopulateSystemPage(IGraph model)
		{
			SetAvailableValuesAndSelectValue(
				StructureHelper.GetControlOption(model),
				ConstantLists.System.AvailableControls);

			SetAvailableValuesAndSelectValue(
				StructureHelper.GetPeripheryInsideOption(model),
				ConstantLists.System.AvailablePeripheryInside);

			SetAvailableValuesAndSelectValue(
				StructureHelper.GetPeripheryOutsideOption(model),
				ConstantLists.System.AvailablePeripheryOutside);

			var disclaimer = StructureHelper.GetInformationDisclaimerOption(model);
			disclaimer.Header = this.ServiceWrapper.TextAppComponent.GetText("Disclaimer.NEC2.Title");
			disclaimer.Description = this.ServiceWrapper.TextAppComponent.GetText("Disclaimer.NEC2.Content");
		}
	}
}
