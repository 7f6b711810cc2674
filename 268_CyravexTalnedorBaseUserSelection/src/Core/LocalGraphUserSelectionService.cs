/*
 * Writes a user selection into a local solution graph. The save passes the expanded mlfbs and the
 * mlfbs to keep to UpdateArticlesHelper together with the graph, product service and device, then
 * stores the selection string on the device under the given property key. The overload with
 * actions saves first and then runs the actions in their given order.
 */
using Cyravex.Base.AppComponents;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Core;

public class LocalGraphUserSelectionService : IUserSelectionService
{
	private readonly Device _device;
	private readonly ISolutionGraph _graph;
	private readonly IProductService _productService;

	public LocalGraphUserSelectionService(ISolutionGraph graph, IProductService productService, Device device)
	{
		_graph = graph;
		_productService = productService;
		_device = device;
	}

	public bool Exists(IBusinessObject identifiable)
	{
		return true;
	}

	public IBusinessObject GetSelectedBusinessObject()
	{
		throw new NotImplementedException();
	}

	public ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos, Action<string> itemSelectedAction)
	{
		throw new NotImplementedException();
	}

	public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, string selections, string propertyKey)
	{
		// Each tuple's string is repeated as many times as its number, so ("A",2),("B",1) yields
		// A, A, B, and a count of zero adds nothing.
		var enumeratedMlfbs = mlfbs.SelectMany(tuple => Enumerable.Repeat(tuple.Item1, tuple.Item2));
		UpdateArticlesHelper.UpdateArticles(_graph, _productService, _device, enumeratedMlfbs, mlfbsToKeep);

		_device[propertyKey] = selections;
	}

	public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, string selections, string propertyKey, IEnumerable<Action> actions)
	{
		Save(identifiable, mlfbs, mlfbsToKeep, selections, propertyKey);
		// The actions run only after both the article update and the property write have finished.
		foreach (var action in actions)
		{
			action();
		}
	}
}
