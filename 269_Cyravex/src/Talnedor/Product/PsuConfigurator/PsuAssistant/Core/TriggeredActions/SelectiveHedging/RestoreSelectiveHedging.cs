using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.SelectiveHedging
{
	/// <summary>
	/// Automatically enables selective hedging
	/// </summary>
	internal abstract class RestoreSelectiveHedging : TriggeredAction
	{
		// This field is used to initialize the options and count the instances.
		private readonly IModelInitializer _modelInitializer;
		
		/// <summary>
		/// The selective hedging modules
		/// </summary>
		protected abstract IEnumerable<Article> GetSelectiveHedgingModules();
		/// <summary>
		/// The option of all selective hedging units
		/// </summary>
		protected abstract UserSelectionConfiguratorList GetSelectiveHedgingUnitsOption(IGraph model);
		/// <summary>
		/// The option of all selective hedging units for the 8600 PSU
		/// </summary>
		protected abstract UserSelectionConfiguratorList GetSelectiveHedgingPsuOption(IGraph model);
		/// <summary>
		/// Determines whether the given <paramref name="article"/> is a selective hedging module
		/// </summary>
		protected abstract bool IsSelectiveHedgingModule(Article article);

		/// <summary>
		/// The initializer is kept for resizing the unit lists in CreateUnits.
		/// </summary>
		protected RestoreSelectiveHedging(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper)
			=> _modelInitializer = modelInitializer;

		public override IEnumerable<string> Triggers
		{
			get
			{
				yield return "PsuAssistant";
			}
		}

		/// <summary>
		/// Assigns all consumers to the correct modules
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="moduleOptionMapping">The module option mapping.</param>
		private void AssignConsumers(IGraph model, Dictionary<Article, UserSelectionConfiguratorOptionalString> moduleOptionMapping)
		{
			foreach (UserSelectionConfiguratorListElement element in StructureHelper.GetAllAssignToPsuConsumers(model))
			{
				UserSelectionConfiguratorOptionalString businessObjectOption = StructureHelper.GetBusinessObjectOption(model, element);
				// Consumers without a chosen business object are skipped and keep their current
				// assignment.
				if (null == businessObjectOption || !businessObjectOption.HasValue)
					continue;
				Identifiable selectedConsumer = ServiceWrapper.GlobalSolutionGraph.GetIdentifiable<Identifiable>(businessObjectOption.Value);
				if (null == selectedConsumer)
					continue;
				IEnumerable<Network> dc24VNetworks = GetDc24VNetworks(selectedConsumer);
				// Only the first module found on any 24 V network of the consumer is used;
				// consumers with none keep their current assignment.
				Article selectiveHedgingModule = GetSelectiveHedgingModule(dc24VNetworks);
				if (null == selectiveHedgingModule)
					continue;
				// A module without a unit option has nothing to point to, so the consumer is
				// skipped.
				UserSelectionConfiguratorOptionalString arrayOption = moduleOptionMapping.GetKeyValue(selectiveHedgingModule);
				if (null == arrayOption)
					continue;
				// The consumer stores the id of the unit option, not the article number.
				SetSelectiveHedgingAssignmentOption(model, element, arrayOption.Id);
			}
		}

		/// <summary>
		/// Calculates a dictionary which maps <see cref="Article"/> (<paramref name="selectiveHedgingArticles"/>) to their position in the list (which has the same structure as <paramref name="unitsOption"/>)
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="selectiveHedgingArticles">The selective hedging articles (e.g. selective hedging modules or the 8600 PSU).</param>
		/// <param name="unitsOption">The units option.</param>
		private Dictionary<Article, UserSelectionConfiguratorOptionalString> ArticleToStringOption(IGraph model, IList<Article> selectiveHedgingArticles, UserSelectionConfiguratorList unitsOption)
		{
			Dictionary<Article, UserSelectionConfiguratorOptionalString> mapping = new Dictionary<Article, UserSelectionConfiguratorOptionalString>();
			if (unitsOption == null)
				return mapping;
			// The list is resized to exactly one unit per article, so units and articles pair by
			// index; e.g. three modules give three units, element i holding the article number of
			// module i.
			List<UserSelectionConfiguratorListElement> units = CreateUnits(model, unitsOption, selectiveHedgingArticles.Count).ToList();
			for (int i = 0; i < units.Count; i++)
			{
				UserSelectionConfiguratorListElement unit = units[i];
				Article module = selectiveHedgingArticles[i];
				UserSelectionConfiguratorOptionalString unitOption = StructureHelper.GetArticleNumberOption(model, unit);
				// Each unit records the article number of the module it stands for, so the unit's
				// option identifies that module.
				unitOption.Value = module.Mlfb;
				mapping.Add(module, unitOption);
			}
			return mapping;
		}

		/// <summary>
		/// Creates the needed units in <paramref name="unitsOption"/> and sets the count to <paramref name="unitCount"/>.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="unitsOption">The option of the list. In this list must the modules be created.</param>
		/// <param name="unitCount">The needed count of modules.</param>
		private IEnumerable<UserSelectionConfiguratorListElement> CreateUnits(IGraph model, UserSelectionConfiguratorList unitsOption, int unitCount)
		{
			UserSelectionConfiguratorListHelper.UpdateCount(model, unitsOption, unitCount, _modelInitializer);
			return UserSelectionConfiguratorListHelper.GetOrderedChildren(model, unitsOption);
		}

		public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
		{
			List<Article> selectiveHedgingArticles = GetSelectiveHedgingModules().ToList();
			string powerSupplyMlfb = StructureHelper.GetSelectedPowerSupply(model);
			bool pluggedPsuIsSelectiveHedgingPsu = IsSelectiveHedgingPsu(powerSupplyMlfb);
			// With no modules and no multi-output PSU there is nothing to assign.
			if (!selectiveHedgingArticles.Any() && !pluggedPsuIsSelectiveHedgingPsu)
				return; // avoid unnecessary calculations

			// Runs even when there are no modules, so the units list is shrunk to zero and stale
			// units are removed.
			Dictionary<Article, UserSelectionConfiguratorOptionalString> moduleOptionMapping = ArticleToStringOption(model, 
				selectiveHedgingArticles, 
				GetSelectiveHedgingUnitsOption(model));
			if (pluggedPsuIsSelectiveHedgingPsu)
			{
				// now do it again for the plugged psu
				Dictionary<Article, UserSelectionConfiguratorOptionalString> psuOptionMapping = ArticleToStringOption(model,
					new[] { PluggedPowerSupply() }.ToList(),
					GetSelectiveHedgingPsuOption(model));
				// ToDictionary throws on a duplicate key, so the plugged PSU must not also appear
				// among the selective hedging modules.
				moduleOptionMapping = moduleOptionMapping.Concat(psuOptionMapping).ToDictionary(x => x.Key, x=> x.Value);
			}

			// Assignment runs last because it needs the option ids of units created above.
			AssignConsumers(model, moduleOptionMapping);
		}

		/// <summary>
		/// Returns the 24V networks of the given identifiable
		/// The identifiable can be an article or a device at the moment
		/// </summary>
		/// <param name="identifiable">The identifiable.</param>
		/// <exception cref="ArgumentException">Unkonwn type of identifiable for consumers assignment</exception>
		private IEnumerable<Network> GetDc24VNetworks(Identifiable identifiable)
		{
			IEnumerable<Network> networks;
			if(identifiable is Device)
				networks = ((Device) identifiable).GetNetworks(ServiceWrapper.GlobalSolutionGraph);
			else if (identifiable is Article)
				networks = ((Article) identifiable).GetNetworks(ServiceWrapper.GlobalSolutionGraph);
			else if (identifiable is NetworkInterface)
				networks = NetworkHelper.GetNetwork(ServiceWrapper.GlobalSolutionGraph, (NetworkInterface) identifiable).Yield();
			else
				throw new ArgumentException("Unkonwn type of identifiable for consumers assignment");
			// Only networks of type "Dc24Volt" count for selective hedging; other networks are
			// ignored.
			return networks.Where(network => "Dc24Volt" == network.NetworkType);
		}

		/// <summary>
		/// Gets the selective hedging module.
		/// </summary>
		/// <param name="networks">The networks.</param>
		private Article GetSelectiveHedgingModule(IEnumerable<Network> networks)
			=> networks.SelectMany(network => NetworkHelper.GetConnectedArticles(ServiceWrapper.GlobalSolutionGraph, network)).FirstOrDefault(IsSelectiveHedgingModule);
		
		/// <summary>
		/// Retrieves the article of the plugged PSU.
		/// </summary>
		private Article PluggedPowerSupply() => Dc24VoltNetworkHelper.GetPowerSupplyArticle(ServiceWrapper.CurrentDevice, ServiceWrapper.GlobalSolutionGraph);
		/// <summary>
		/// Determines whether the given mlfb is a selective hedging psu.
		/// </summary>
		/// <param name="powerSupplyMlfb">The power supply MLFB to check.</param>
		/// <returns>
		///   <c>true</c> if the given <paramref name="powerSupplyMlfb"/> is a selective hedging psu; otherwise, <c>false</c>.
		/// </returns>
		protected bool IsSelectiveHedgingPsu(string powerSupplyMlfb)
		{
			if (powerSupplyMlfb == null)
				return false;
			// A PSU counts as selective hedging when it has more than one output, so a
			// single-output PSU returns false.
			return ServiceWrapper.ProductService.GetArticlePropertyValue(powerSupplyMlfb, "OutputsCount").AsInt() > 1;
		}

		/// <summary>
		/// Set the "selective hedging assignment option"
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="consumer">The consumer.</param>
		/// <param name="moduleOptionId">The module option identifier.</param>
		private void SetSelectiveHedgingAssignmentOption(IGraph model, UserSelectionConfiguratorListElement consumer, string moduleOptionId)
		{
			UserSelectionConfiguratorOptionalString module = StructureHelper.GetSelectiveHedgingAssignmentOption(model, consumer);
			// Consumers without an assignment option are left unchanged.
			if(null == module)
				return;
			module.Value = moduleOptionId;
		}
	}
}
