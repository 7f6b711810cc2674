/*
 * Rebuilds the communication module accessory list whenever the communication module or connection
 * block article changes. Execute collects accessory article numbers through GetMlfbs and passes
 * them, with the list from the model, to UpdateOrderedArticleList.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

internal class CommunicationModuleAccessories : IdentTriggeredActionBase
{
	public override IEnumerable<string> Triggers
	{
		get
		{
			yield return "CommunicationModuleMlfb";
			yield return "ConnectionBlockMlfb";
		}
	}

	public CommunicationModuleAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
	{
	}

	public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
	{
		IEnumerable<string> mlfbs = GetMlfbs(model);
		UserSelectionConfiguratorList articleList = GetArticleList(model);
		UpdateOrderedArticleList(model, articleList, mlfbs);
	}

	private static UserSelectionConfiguratorList GetArticleList(IGraph model)
	{
		return CommonStructureHelper.GetCommunicationModuleAccessoryList(model);
	}

	private IEnumerable<string> GetMlfbs(IGraph model)
	{
		UserSelectionConfiguratorOptionalString option = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);
		// If the module option is hidden or unset, the result is empty, even when a connection
		// block is selected.
		if (!option.Visible || !option.HasValue)
		{
			return Enumerable.Empty<string>();
		}

		IEnumerable<string> accessories = ServiceWrapper.GetAccessories(option.Value);

		UserSelectionConfiguratorOptionalString connectionBlockMlfbOption = CommonStructureHelper.GetConnectionBlockMlfbOption(model);
		// The connection block adds accessories only when its option is visible and set; otherwise
		// the module's accessories are returned alone.
		if (!connectionBlockMlfbOption.Visible || !connectionBlockMlfbOption.HasValue)
		{
			return accessories;
		}

		IEnumerable<string> connectionBlockAccessories = ServiceWrapper.GetAccessories(connectionBlockMlfbOption.Value);

		// Module accessories come first, and duplicates shared by both articles are kept at this
		// point.
		return accessories.Concat(connectionBlockAccessories);
	}
}
