using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core
{
	/// <summary>
	///     The base class for all implemented actions.
	/// </summary>
	internal abstract class IdentTriggeredActionBase : TriggeredActionBase
	{
		#region Fields

		private readonly IModelInitializer _modelInitializer;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IdentTriggeredActionBase" /> class.
		/// </summary>
		/// <param name="serviceWrapper">The service wrapper.</param>
		/// <param name="modelInitializer">The model Initializer.</param>
		protected IdentTriggeredActionBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
		{
			ServiceWrapper = serviceWrapper;
			_modelInitializer = modelInitializer;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets the service wrapper.
		/// </summary>
		/// <value>The service wrapper.</value>
		protected ServiceWrapper ServiceWrapper { get; }

		#endregion Properties

		#region Protected Methods

		/// <summary>
		/// Gets all MLFBs for a context.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="context">The context.</param>
		/// <returns>The MLFB available for the context.</returns>
		protected IEnumerable<string> GetMlfbsFromContext(IGraph model, string context)
		{
			// Each of these lookups goes through the context mapping of the service wrapper and
			// uses the global solution graph together with the current model.
			return ServiceWrapper.ContextSpecificMapping.GetAvailableMlfbs(ServiceWrapper.GlobalSolutionGraph, model, context);
		}

		/// <summary>
		/// Gets the values.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="context">The context.</param>
		/// <returns>The values available for the context.</returns>
		protected IEnumerable<string> GetValuesFromContext(IGraph model, string context)
		{
			return ServiceWrapper.ContextSpecificMapping.GetAvailableValues(ServiceWrapper.GlobalSolutionGraph, model, context);
		}

		/// <summary>
		/// Gets the text ids from context.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="context">The context.</param>
		/// <returns>The text ids available for the context.</returns>
		protected IEnumerable<string> GetTextIdsFromContext(IGraph model, string context)
		{
			return ServiceWrapper.ContextSpecificMapping.GetTextIds(ServiceWrapper.GlobalSolutionGraph, model, context);
		}

		/// <summary>
		/// Gets the maximum from context.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="context">The context.</param>
		/// <returns>The maximum value for the context.</returns>
		protected int GetMaxFromContext(IGraph model, string context)
		{
			return ServiceWrapper.ContextSpecificMapping.GetMax(ServiceWrapper.GlobalSolutionGraph, model, context);
		}

		/// <summary>
		/// Hides every cable group accessory list.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="cableGroup">The cable group.</param>
		protected void HideAllListsOfCableGroup(IGraph model, UserSelectionConfiguratorComposition cableGroup)
		{
			// The two hide helpers overlap on the ordered plug list, which is hidden by both. The
			// ordered and foreign accessory lists are hidden here because neither helper covers
			// them.
			HideAssembledCableLists(model, cableGroup);
			HideUnassembledCableLists(model, cableGroup);
			CommonStructureHelper.GetOrderedCableAccessoryList(model, cableGroup).Visible = false;
			CommonStructureHelper.GetForeignCableAccessoryList(model, cableGroup).Visible = false;
		}

		/// <summary>
		/// Hides the assembled cable lists of the cable group accessory list.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="cableGroup">The cable group.</param>
		protected static void HideAssembledCableLists(IGraph model, UserSelectionConfiguratorComposition cableGroup)
		{
			CommonStructureHelper.GetOrderedPlugsList(model, cableGroup).Visible = false;
			CommonStructureHelper.GetPreassembledCablesOption(model, cableGroup).Visible = false;
			CommonStructureHelper.GetExtensionCablesOption(model, cableGroup).Visible = false;
			CommonStructureHelper.GetAdaptingCablesOption(model, cableGroup).Visible = false;
			CommonStructureHelper.GetForeignPreassembledCableList(model, cableGroup).Visible = false;
			CommonStructureHelper.GetForeignExtensionCableList(model, cableGroup).Visible = false;
		}

		/// <summary>
		/// Hides the unassembled cable lists of the cable group accessory list.
		/// </summary>
		/// <param name="model">The <see cref="IGraph" />.</param>
		/// <param name="cableGroup">The cable group.</param>
		protected static void HideUnassembledCableLists(IGraph model, UserSelectionConfiguratorComposition cableGroup)
		{
			CommonStructureHelper.GetOrderedPlugsList(model, cableGroup).Visible = false;
			CommonStructureHelper.GetUnassembledCablesOption(model, cableGroup).Visible = false;
			CommonStructureHelper.GetForeignPlugList(model, cableGroup).Visible = false;
			CommonStructureHelper.GetForeignUnassembledCableList(model, cableGroup).Visible = false;
		}

		/// <inheritdoc />
		protected override bool IsPrefered(string id)
		{
			// No id is ever treated as preferred by these actions.
			return false;
		}

		/// <summary>
		/// Updates an article list.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <param name="mlfbs">The mlfbs.</param>
		protected void UpdateArticleList(IGraph model, UserSelectionConfiguratorList articleList, IEnumerable<string> mlfbs)
		{
			// The sequence is materialized once, so counting and indexing below do not enumerate
			// it again.
			IList<string> selectableMlfbs = mlfbs as IList<string> ?? mlfbs.ToList();

			var hasValue = selectableMlfbs.Any();

			// A list with no selectable articles is hidden. It is still resized to zero rows.
			articleList.Visible = hasValue;
			// The row count is set before the rows are read, so rows[i] exists for every index
			// below the number of MLFBs.
			UserSelectionConfiguratorListHelper.UpdateCount(model, articleList, selectableMlfbs.Count, _modelInitializer);
			var rows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList).ToList();

			for (var i = 0; i < selectableMlfbs.Count; i++)
			{
				var articleMlfbOption = CommonStructureHelper.GetArticleMlfbOption(model, rows[i]);
				// If a row already shows this article, its entered count is kept.
				if (articleMlfbOption.ValueIsEqualTo(selectableMlfbs[i]))
				{
					continue;
				}

				articleMlfbOption.Value = selectableMlfbs[i];
				// When a row is given a different article, the count entered for the previous
				// article is cleared so it is not carried over to the new one.
				CommonStructureHelper.GetArticleCountOption(model, rows[i])?.ClearValue();
			}
		}

		/// <summary>
		/// Updates the article list.
		/// </summary>
		/// <param name="list">The list.</param>
		/// <param name="mlfbs">The mlfbs.</param>
		protected void UpdateArticleList(UserSelectionConfiguratorOptionalString list, IEnumerable<string> mlfbs)
		{
			SetAvailableValuesAndTrySelectValue(list, mlfbs);
			// The option is hidden when no values are available.
			list.Visible = list.AvailableValues.Any();
		}

		/// <summary>
		/// Updates an foreign article list.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <param name="textDescriptionPairs">The <see cref="ForeignArticleData" />.</param>
		protected void UpdateForeignArticleList(IGraph model, UserSelectionConfiguratorList articleList, IEnumerable<ForeignArticleData> textDescriptionPairs)
		{
			IList<ForeignArticleData> selectableMlfbs = textDescriptionPairs as IList<ForeignArticleData> ?? textDescriptionPairs.ToList();

			var hasValue = selectableMlfbs.Any();

			articleList.Visible = hasValue;
			// The rows are resized to the number of entries before they are indexed below.
			UserSelectionConfiguratorListHelper.UpdateCount(model, articleList, selectableMlfbs.Count, _modelInitializer);

			var rows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList).ToList();

			for (var i = 0; i < selectableMlfbs.Count; i++)
			{
				var textId = selectableMlfbs[i].TextId;
				var descriptionId = selectableMlfbs[i].DescriptionId;
				var imageId = selectableMlfbs[i].ImageId;

				// Foreign rows are rewritten on every update, whether or not they already hold
				// these values.
				CommonStructureHelper.GetForeignArticleTextIdOption(model, rows[i]).Value = textId;

				var textLongConfigOption = CommonStructureHelper.GetForeignArticleDescriptionIdOption(model, rows[i]);
				// A null description hides the option and leaves its earlier value unchanged.
				textLongConfigOption.Visible = descriptionId != null;
				if (descriptionId != null)
				{
					textLongConfigOption.Value = descriptionId;
				}

				var imageConfigOption = CommonStructureHelper.GetForeignArticleImageIdOption(model, rows[i]);
				// A null image hides the option and leaves its earlier value unchanged.
				imageConfigOption.Visible = imageId != null;
				if (imageId != null)
				{
					imageConfigOption.Value = imageId;
				}
			}
		}

		/// <summary>
		/// Updates an ordered article list.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <param name="mlfbs">The mlfbs.</param>
		protected void UpdateOrderedArticleList(IGraph model, UserSelectionConfiguratorList articleList, IEnumerable<string> mlfbs)
		{
			IList<string> selectableMlfbs = mlfbs as IList<string> ?? mlfbs.ToList();

			var hasValue = selectableMlfbs.Any();

			articleList.Visible = hasValue;
			// The rows are resized to the number of MLFBs before they are indexed below.
			UserSelectionConfiguratorListHelper.UpdateCount(model, articleList, selectableMlfbs.Count, _modelInitializer);
			var rows = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList).ToList();

			for (var i = 0; i < selectableMlfbs.Count; i++)
			{
				var articleMlfbOption = CommonStructureHelper.GetArticleMlfbOption(model, rows[i]);
				// If a row already shows this article, its ordered flag is kept.
				if (articleMlfbOption.ValueIsEqualTo(selectableMlfbs[i]))
				{
					continue;
				}

				articleMlfbOption.Value = selectableMlfbs[i];
				// When a row is given a different article, its ordered flag is cleared so the old
				// choice does not apply to the new one.
				CommonStructureHelper.GetOrderedArticleOrderedOption(model, rows[i])?.ClearValue();
			}
		}

		/// <summary>
		/// Whether the article list has selected article.
		/// </summary>
		/// <param name="model">The model.</param>
		/// <param name="articleList">The article list.</param>
		/// <returns><c>true</c> if has selection; otherwise <c>false</c>.</returns>
		protected static bool HasSelectedArticle(IGraph model, UserSelectionConfiguratorList articleList)
		{
			// A hidden list never counts as selected. Otherwise at least one row needs its ordered
			// flag set to true.
			return articleList.Visible &&
			       UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList).Select(row => CommonStructureHelper.GetOrderedArticleOrderedOption(model, row))
				       .Any(orderedOption => orderedOption.HasValue && orderedOption.Value);
		}

		#endregion Protected Methods
	}
}
