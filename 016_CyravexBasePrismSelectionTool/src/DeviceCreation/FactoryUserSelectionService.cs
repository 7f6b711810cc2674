/*
 * Implements the user-selection service for one business object that is fixed at construction, so
 * selection dialogs can run against a factory's device. Save expands counted article numbers,
 * updates the device's articles when it is a Device and stores the selection string on the object.
 * The overload that takes actions saves first and then runs the actions. Comparison areas are
 * built from a dialog service taken from the service locator.
 */
using Cyravex.Base.AppComponents;
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation
{
	public class FactoryUserSelectionService : IUserSelectionService
	{
		/// <summary>
		/// The object every Save writes to and that GetSelectedBusinessObject returns.
		/// </summary>
		private readonly Identifiable _identifiable;
		private readonly ISolutionGraph _graph;
		private readonly IProductService _productService;

		public FactoryUserSelectionService(IProductService productService, ISolutionGraph graph, Identifiable identifiable)
		{
			_productService = productService;
			_graph = graph;
			_identifiable = identifiable;
		}

		/// <summary>
		/// Explicit cast: an argument that does not implement IIdentifiable&lt;string&gt; throws
		/// InvalidCastException before the graph is asked.
		/// </summary>
		public bool Exists(IBusinessObject identifiable)
		{
			return _graph.ExistsIdentifiable((IIdentifiable<string>)identifiable);
		}

		public IBusinessObject GetSelectedBusinessObject()
		{
			return _identifiable;
		}

		public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep, string selections, string propertyKey)
		{
			// Expands each (article number, count) pair into repeated entries. For example,
			// ("A",2) and ("B",1) become [A, A, B]; a count of zero contributes nothing.
			var mlfbsList = mlfbs.SelectMany(tuple => Enumerable.Repeat(tuple.Item1, tuple.Item2)).ToList();
			// Articles change only for a non-empty list and only when the stored object is a
			// Device. Otherwise just the selection string is written.
			if (mlfbsList.Count > 0 && _identifiable is Device device)
			{
				// A null keep-list is treated as empty.
				UpdateArticlesHelper.UpdateArticles(_graph, _productService, device, mlfbsList, mlfbsToKeep ?? Enumerable.Empty<string>());
			}
			// Runs even when no articles were updated, so the selection string is always stored.
			_identifiable.SetProperty("UserSelections", selections);
		}

		public void Save(IBusinessObject identifiable, IEnumerable<Tuple<string, int>> mlfbs, IEnumerable<string> mlfbsToKeep,
			string selections, string propertyKey, IEnumerable<Action> actions)
		{
			// Saving happens before the actions run, so the actions see the updated device and
			// properties.
			Save(identifiable, mlfbs, mlfbsToKeep, selections, propertyKey);
			if (actions == null)
			{
				return;
			}
			// Actions run in the order given; an exception stops the ones that follow.
			foreach (var action in actions)
			{
				action.Invoke();
			}
		}
	
		/// <summary>
		/// The same technical comparison area as the shell's user selection service; the dialog service comes from
		/// the service locator, since a factory has none of its own.
		/// </summary>
		public Cyravex.Base.AppComponents.ITechnicalCompareArea GetTechnicalCompareArea(bool shouldArticleCompare, IEnumerable<object> additionalInfos, Action<string> itemSelectedAction)
		{
			// Called on each request. FromCurrentSynchronizationContext below throws unless the
			// calling thread has a synchronization context, such as the UI thread.
			var dialogService = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<Cyravex.Base.Windows.Prism.Dialogs.IDialogService>();
			return Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.TechnicalCompareFactory.GetTechnicalCompareArea(
				true, [System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext(), Cyravex.Base.AppComponents.TechnicalCompareOptions.HighlightOnlyDifferences],
				itemSelectedAction, dialogService);
		}
	}
}
