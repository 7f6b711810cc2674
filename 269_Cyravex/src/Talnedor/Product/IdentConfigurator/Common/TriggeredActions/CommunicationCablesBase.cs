/*
 * Supplies the communication-cable data that ConnectionBlockCablesBase needs to fill in plug,
 * cable and accessory choices for a connection block. Each lookup combines articles from an
 * article group of the connection block article with articles that the context-specific mapping
 * returns for the current solution graph and model. Preassembled and unassembled paths use
 * separate mapping keys. Foreign plugs are never offered, and whether a selection exists depends
 * only on the article number.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Data;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

internal abstract class CommunicationCablesBase : ConnectionBlockCablesBase
{
	/// <summary>
	/// A change to any of these option names re-runs the action, so an option that affects cable
	/// choices must be listed here.
	/// </summary>
	public override IEnumerable<string> Triggers
	{
		get
		{
			yield return "CameraAndLensPage";
			yield return "CodeReaderMlfb";
			yield return "MobileCodeReaderMlfb";
			yield return "ConnectionType";
			yield return "NonModuleConnection";
			yield return "UsePreassembledCable";
			yield return "ReaderCommunicationType";
			yield return "CommunicationModuleMlfb";
			yield return "ConnectionBlockMlfb";
			yield return "CommunicationCableGroup";
		}
	}

	protected CommunicationCablesBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
	{
	}

	/// <summary>
	/// The model and the preassembled flag are ignored, so the accessories are the same whether the
	/// cable is preassembled or not.
	/// </summary>
	protected override IEnumerable<string> GetAccessories(IGraph model, string connectionBlockMlfb, bool? preassembled)
	{
		return ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "CommunicationCableAccessory");
	}

	protected override UserSelectionConfiguratorComposition GetCableGroup(IGraph model)
	{
		return CommonStructureHelper.GetCommunicationCableGroup(model);
	}

	protected override IEnumerable<ForeignArticleData> GetForeignPlugs(string connectionBlockMlfb)
	{
		// An empty sequence means communication cables never get foreign plugs.
		yield break;
	}

	protected override IEnumerable<string> GetPlugs(string connectionBlockMlfb, IGraph model, bool preAssembled)
	{
		ContextSpecificMapping contextSpecificMapping = ServiceWrapper.ContextSpecificMapping;

		// For preassembled cables, plugs come only from the context mapping, and the connection
		// block's article group is not consulted.
		if (preAssembled)
		{
			return contextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "NetworkCable.Preassembled.Plug");
		}

		IEnumerable<string> resultByArticleGroup = ServiceWrapper.GetArticlesOfArticleGroupForSingleArticle(connectionBlockMlfb, "CommunicationPlug");
		IEnumerable<string> resultByContext = contextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "NetworkCable.Unassembled.Plug");

		// Article-group plugs come before context plugs, and Concat removes no duplicates, so an
		// article returned by both sources appears twice.
		return resultByArticleGroup.Concat(resultByContext);
	}

	protected override IEnumerable<string> GetPreassembledCables(IGraph model, string connectionBlockMlfb)
	{
		IEnumerable<string> onlyFromContext = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "NetworkCable.Preassembled.Cable");
		// This differs from GetUnassembledCables only in the mapping key and the true flag passed
		// to GetCablesForArticle, which selects preassembled cables.
		return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "CommunicationCable", true).Concat(onlyFromContext);
	}

	protected override IEnumerable<string> GetUnassembledCables(IGraph model, string connectionBlockMlfb)
	{
		IEnumerable<string> onlyFromContext = ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(SolutionGraph, model, "NetworkCable.Unassembled.Cable");
		return ServiceWrapper.GetCablesForArticle(connectionBlockMlfb, "CommunicationCable", false).Concat(onlyFromContext);
	}

	/// <summary>
	/// The model is ignored, so the answer depends only on the article number.
	/// </summary>
	protected override bool HasSelection(string mlfb, IGraph model)
	{
		return ServiceWrapper.HasCommunicationCableSelection(mlfb);
	}
}
