/*
 * Restores the power failure bridging state of the current device from its stored properties.
 * Execute does nothing for one product type. Otherwise it parses the stored UPS configuration
 * type, buffer time and recharge time, writes them into the model through
 * UpsPropertyStorageHelper, and then runs the base restore. The overrides give the base class the
 * units option, the UPS articles, the requested flag and the extra properties for each unit.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.Shared;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.PowerFailureBridging;

internal class RestoreSimpleUpsModules : RestorePowerFailureBridgingBase
{
	public RestoreSimpleUpsModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
		: base(serviceWrapper, modelInitializer)
	{

	}

	public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
	{
		// For this product type it returns at once, so neither the device properties nor the base
		// restore run.
		if ("SitopPsu8600" == ServiceWrapper.CurrentDevice.ProductType)
		{
			return;
		}
		// The device properties are written into the model before the base restore starts.
		FillDeviceProperties(model);
		base.Execute(model, changedOptions);
	}

	private void FillDeviceProperties(IGraph model)
	{
		Device device = ServiceWrapper.CurrentDevice;

		// A missing or non-integer value falls back to 0, which is then cast. For example, "3"
		// becomes (ConfigurationType)3.
		ConfigurationType configurationType = (ConfigurationType)(int.TryParse(device.GetProperty("UpsProperties.ConfigurationType")?.ToString(), out int type) ? type : 0);
		// A stored "120" becomes 120 seconds. A missing or unparsable value becomes a null value
		// that keeps the unit of seconds.
		ValueWithUnit configuredBufferTime = int.TryParse(device.GetProperty("UpsProperties.ConfiguredBufferTime")?.ToString(), out int second) ? second.As(Unit.Second) : ValueWithUnit.CreateNull(Unit.Second);
		ValueWithUnit configuredRechargeTime = int.TryParse(device.GetProperty("UpsProperties.ConfiguredRechargeTime")?.ToString(), out int perSecond) ? perSecond.As(Unit.Second) : ValueWithUnit.CreateNull(Unit.Second);

		UpsPropertyStorageHelper.StoreDcUpsProperties(device, model, configurationType, configuredBufferTime, configuredRechargeTime);
	}

	private IEnumerable<Article> GetPowerFailureBridgingModules(ISolutionGraph solutionGraph, Device device)
	{
		IEnumerable<Article> unpluggedModules = device.GetArticlesUnplugged<Article>(solutionGraph);
		// Only the device's unplugged articles whose Mlfb is in the "PowerFailureBridging" group
		// are kept.
		IEnumerable<Article> pfbModules = unpluggedModules.Where(article => ServiceWrapper.GroupService.IsMemberOfGroup(article.Mlfb, "PowerFailureBridging"));
		return pfbModules;
	}

	protected override UserSelectionConfiguratorList GetUnitsOption(IGraph model)
	{
		return StructureHelper.GetPowerFailureBridgingUnitsOption(model);
	}

	protected override IEnumerable<IUpsArticle> GetUpsArticles(ISolutionGraph solutionGraph, Device device)
	{
		// It reads the articles from the global solution graph and the current device, not from
		// the arguments. The solutionGraph argument is used only to build the IUpsArticle results.
		IEnumerable<Article> upsArticles = GetPowerFailureBridgingModules(ServiceWrapper.GlobalSolutionGraph, ServiceWrapper.CurrentDevice);
		return GetUpsArticles(upsArticles, solutionGraph);
	}

	protected override void SetUpsRequestedOption(bool isRequested, IGraph model)
	{
		UserSelectionConfiguratorOptionalBool pfbDcUsvIsRequestedValue = StructureHelper.GetDcUsvRequestedOption(model);
		// If the model has no such option, the flag is not set.
		if (pfbDcUsvIsRequestedValue == null)
		{
			return;
		}
		pfbDcUsvIsRequestedValue.Value = isRequested;
	}

	protected override void SetProperties(IGraph model, UserSelectionConfiguratorListElement unit, IUpsArticle upsArticle)
	{
		base.SetProperties(model, unit, upsArticle);

		// When this option exists, the unit's UPS article is marked editable after the base
		// properties are set.
		UserSelectionConfiguratorOptionalBool isEditableOption = StructureHelper.GetUpsArticleIsEditableOption(model, unit);
		if (isEditableOption != null)
		{
			isEditableOption.Value = true;
		}
	}
}
