/*
 * Saves the registered Root to the project through Persistence, either in a new plugin command
 * with Save() or in the caller's open transaction with SaveInActiveTransaction.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business
{
	public class PluginSaver : IPluginSaver
	{
		public Root? Root { get; set; }

		private void Save(IGraph graph, object unused)
		{
			new Persistence().Save(graph, Root);
		}

		public void Save()
		{
			new PluginDelegateCommand(Save).Execute(null);
		}

		public void SaveInActiveTransaction(IGraph graph)
		{
			Save(graph, null);
		}

		public void Register(Root root)
		{
			Root = root;
		}
	}
}
