/*
 * Builds the option graph for the infeed configurator and the triggered actions the engine runs.
 * CreateRootGraph creates a root composition with three pages in order: infeed system, accessories
 * and result. Every option is registered with the same model initializer, which decides how
 * options are cleared and how load-feeder list elements are filled. Triggered actions are created
 * once in the constructor, and no article actions are supplied.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;
using Accessories = Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.StructureNames.Accessories;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection
{
	internal class Factory : IUserSelectionConfiguratorFactory
	{
		/// <summary>
		/// Used for every option created here and handed to RestoreLoadFeeders. In
		/// UserSelectionMainViewModel the same instance is also passed to the core.
		/// </summary>
		private readonly IModelInitializer _modelInitializer;

		public Factory(IModelInitializer modelInitializer, ILoadFeederProvider loadFeederProvider, IInfeedSystem infeedSystem)
		{
			_modelInitializer = modelInitializer;
			// ToList runs the iterator immediately, so _modelInitializer must already be assigned
			// above. Without ToList, each enumeration of TriggeredActions would create new action
			// objects.
			TriggeredActions = CreateTriggeredActions(loadFeederProvider, infeedSystem).ToList();
		}

		/// <summary>
		/// The actions are listed in this fixed order: the six Restore actions first, then the
		/// three Set actions.
		/// </summary>
		private IEnumerable<ITriggeredAction> CreateTriggeredActions(ILoadFeederProvider loadFeederProvider, IInfeedSystem infeedSystem)
		{
			yield return new RestoreLoadFeeders(loadFeederProvider, _modelInitializer, infeedSystem);
			yield return new RestoreContactorBase(infeedSystem);
			yield return new RestoreInfeedSide(infeedSystem);
			yield return new RestoreReserve(loadFeederProvider, infeedSystem);
			yield return new RestoreSeparateConsumerTerminalBlock(infeedSystem);
			yield return new RestoreBroadExtensionConnectorCount(infeedSystem);
			yield return new SetCanCreateContactorBases();
			yield return new SetExtensionModuleCount(infeedSystem);
			yield return new SetBroadExtensionConnectorCountMax();
		}

		public IEnumerable<IArticleAction> ArticleActions => Enumerable.Empty<IArticleAction>();

		public IEnumerable<ITriggeredAction> TriggeredActions { get; }

		public IGraph CreateRootGraph()
		{
			Graph.IGraph model = new GraphFactory().CreateGraph();
			model.RaiseAggregatesObjectChanged = true;

			// The root name matches the name the page view models pass to their base constructors.
			UserSelectionConfiguratorComposition root = UserSelectionConfiguratorCompositionHelper.AddRoot(model, "DalrilinInfeedConfigurator");
			CreateInfeedSystemPage(model, root);
			CreateAccessoriesPage(model, root);
			CreateResultPage(model, root);

			return model;
		}

		private void CreateInfeedSystemPage(Graph.IGraph model, UserSelectionConfiguratorComposition root)
		{
			// UserSelectionMainViewModel looks pages up with the same nameof expressions and the
			// literal "Result". Renaming either side breaks that lookup.
			UserSelectionConfiguratorComposition infeedSystemComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, nameof(InfeedSystem), root);
			// Reserve is limited to 0..99. With DalrilinInfeedModelInitializer, a cleared reserve
			// becomes 0.
			UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, $"{nameof(InfeedSystem)}.Reserve", infeedSystemComposition, _modelInitializer, 0, 99);
			// Elements of this list are filled by the initializer's InitializeListElement, which
			// accepts only this list name.
			UserSelectionConfiguratorCompositionHelper.AddList(model, $"{nameof(InfeedSystem)}.LoadFeeders", infeedSystemComposition, _modelInitializer);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, $"{nameof(InfeedSystem)}.CanHaveContactorBases", infeedSystemComposition, _modelInitializer);
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, $"{nameof(InfeedSystem)}.UseContactorBase", infeedSystemComposition, _modelInitializer);
			// When cleared, this option gets the initializer's fixed left/right choice, with left
			// selected.
			UserSelectionConfiguratorCompositionHelper.AddOptionString(model, $"{nameof(InfeedSystem)}.InfeedSide", infeedSystemComposition, _modelInitializer, false);
		}

		private void CreateAccessoriesPage(Graph.IGraph model, UserSelectionConfiguratorComposition root)
		{
			UserSelectionConfiguratorComposition accessoriesComposition = UserSelectionConfiguratorCompositionHelper.AddComposition(model, nameof(Accessories), root);
			accessoriesComposition.AutomationId = "AccessoriesPage";

			// Option names join the Accessories alias class name with a member name, giving names
			// such as "Accessories.ExtensionModuleCount".
			UserSelectionConfiguratorCompositionHelper.AddOptionBool(model, $"{nameof(Accessories)}.{nameof(Accessories.SeparateConsumersSelected)}", accessoriesComposition, _modelInitializer);
			UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, $"{nameof(Accessories)}.{nameof(Accessories.ExtensionModuleCount)}", accessoriesComposition, _modelInitializer, 0, int.MaxValue);
			UserSelectionConfiguratorCompositionHelper.AddOptionInt(model, $"{nameof(Accessories)}.{nameof(Accessories.ExtensionConnectorBroadCount)}", accessoriesComposition, _modelInitializer, 0, int.MaxValue);
		}

		private static void CreateResultPage(Graph.IGraph model, UserSelectionConfiguratorComposition root)
		{
			// The result page holds no options; ResultPageViewModel produces its content.
			UserSelectionConfiguratorCompositionHelper.AddComposition(model, "Result", root);
		}
	}
}
