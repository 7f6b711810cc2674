using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IWlanConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator.TriggeredActions {
    /// <summary>
    /// Triggered action for <see cref="IwlanConstants.Pages.AccessoryPage"/>.
    /// </summary>
    internal sealed class InitializeAccessoryPage : IwlanTriggeredActionBase {
        /// <summary>
        /// Matched as a substring anywhere in the article number, not only at its start.
        /// </summary>
        private const string RcoaxAccessoryBaseMlfb = "6GK5798-8M";

        /// <summary>
        /// Initializes a new instance of the <see cref="InitializeAccessoryPage" /> class.
        /// </summary>
        /// <param name="serviceWrapper">The <see cref="ServiceWrapper" /> instance to use.</param>
        /// <param name="modelInitializer">The <see cref="IModelInitializer" /> instance to use.</param>
        public InitializeAccessoryPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer) {
        }

        /// <inheritdoc-child/>
        public override IEnumerable<string> Triggers {
            get {
                yield return IwlanConstants.Pages.IwlanConfigurator;
                yield return IwlanConstants.Pages.Device;
            }
        }

        /// <inheritdoc-child/>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions) {
            // The catalog is read and filtered once per run, and the result is shared by every
            // list built from it below.
            var allArticles = ServiceWrapper.ProductService
                .GetArticlesForDeviceType("IWLAN", false, EditionsFilterMode.Use, false)
                .Where(article => ServiceWrapper.ProductService.GetArticleType(article) == "A")
                .ToList();

            // Every list is rebuilt on each run. Positions whose article number is unchanged keep
            // their chosen count (see UpdateArticleList).
            UpdateArticleList(model, IwlanStructureHelper.GetCableAccessoryListFromPage(model), GetCables(allArticles));
            UpdateArticleList(model, IwlanStructureHelper.GetSmallPartAccessoryListFromPage(model), GetSmallParts());
            UpdateArticleList(model, IwlanStructureHelper.GetRcoaxAccessoryListFromPage(model), GetRcoaxAccessories(allArticles));
            UpdateArticleList(model, IwlanStructureHelper.GetSfpAccessoryListFromPage(model), GetSfpAccessories());
            UpdateArticleList(model, IwlanStructureHelper.GetPlugsListFromPage(model), GetPlugs(allArticles));
            UpdateArticleList(model, IwlanStructureHelper.GetPowerSupplyAccessoryListFromPage(model), GetPowerSupplies(allArticles));

            // Para20072
            var topologyinfoOption = IwlanStructureHelper.GetTopologyInfoOptionFromPage(model);
            topologyinfoOption.Description = "IwlanConfigurator.AccessoryPage.TopologyInfoText";
        }

        /// <summary>
        /// Gets the cables.
        /// </summary>
        /// <param name="allArticles">All available articles.</param>
        /// <returns>The article numbers of cables.</returns>
        private IEnumerable<string> GetCables(IEnumerable<string> allArticles) {
            var cables = new List<string> {
                "6XV1875-2A", //Para24325
                "6XV1875-2D" //Para24326
            };

            // The removals come after the group members are added, so the listed numbers are
            // excluded even when the catalog assigns them to this group.
            cables.AddRange(allArticles.Where(article => ServiceWrapper.ProductService.IsMemberOfArticleGroup(article, "Cable")));
            cables.Remove("6XV1812-8A");
            cables.Remove("6XV1840-2AH10");
            cables.Remove("6XV1878-2A");
            // Sorting last merges the fixed and catalog entries into one order, based on the
            // current culture's string comparison.
            cables.Sort();

            return cables;
        }

        /// <summary>
        /// Gets the plugs.
        /// </summary>
        /// <param name="allArticles">All available articles.</param>
        /// <returns>The article numbers of plugs.</returns>
        private IEnumerable<string> GetPlugs(IEnumerable<string> allArticles) {
            var plugs = new List<string> {
                "6GK5907-8PA00",
                "6GK5907-4PA00",
                "6GK5907-0PA00"
            };

            plugs.AddRange(allArticles.Where(article => ServiceWrapper.ProductService.IsMemberOfArticleGroup(article, "CPlug")));
            plugs.Remove("6AG1900-0AB00-7AA0");
            plugs.Sort();

            return plugs;
        }

        /// <summary>
        /// Gets the power supplies.
        /// </summary>
        /// <param name="allArticles">All available articles.</param>
        /// <returns>The article numbers of power supplies.</returns>
        private IEnumerable<string> GetPowerSupplies(IEnumerable<string> allArticles) {
            var powerSupplies = new List<string>();
            powerSupplies.AddRange(allArticles.Where(article => ServiceWrapper.ProductService.IsMemberOfArticleGroup(article, "PowerSupply")));
            powerSupplies.Remove("6EP1332-5BA00"); // Para24609
            powerSupplies.Sort();

            return powerSupplies;
        }

        /// <summary>
        /// Gets the rcoax accessories.
        /// </summary>
        /// <param name="allArticles">All available articles.</param>
        /// <returns>The article numbers of rcoax accessories.</returns>
        private static IEnumerable<string> GetRcoaxAccessories(IEnumerable<string> allArticles) {
            var rcoaxAccessories = new List<string> {
              // Para24016
              "6GK1901-1PH00",
              "6GK5798-0CN00-0AA0",
            };

            rcoaxAccessories.AddRange(allArticles.Where(article => article.Contains(RcoaxAccessoryBaseMlfb)));

            // Para24116: MontageSets can be ordered by TALNEDOR.Cloud WebApp
            foreach (string montageSetsMlfb in IwlanConstants.MontageSets.GetMontageSets()) {
                // Montage sets are taken out here because GetSmallParts adds them, so they appear
                // only among the small parts.
                rcoaxAccessories.Remove(montageSetsMlfb);
            }

            rcoaxAccessories.Sort();

            return rcoaxAccessories;
        }

        /// <summary>
        /// Gets the sfp accessories.
        /// </summary>
        /// <returns>The article numbers of sfp accessories.</returns>
        private static IEnumerable<string> GetSfpAccessories() {
            // A single fixed article. UpdateArticleList materialises this iterator before it
            // counts or indexes it.
            yield return "6GK5992-1AQ00-8AA0"; //Para24276
        }

        /// <summary>
        /// Gets the small parts.
        /// </summary>
        /// <returns>The article numbers of small parts.</returns>
        private static IEnumerable<string> GetSmallParts() {
            var smallParts = new List<string>();

            // Para24116: MontageSets can be ordered by TALNEDOR.Cloud WebApp
            smallParts.AddRange(IwlanConstants.MontageSets.GetMontageSets());

            // Small parts are never sorted. They keep this order, with the montage sets first.
            smallParts.AddRange(new[] {
                "6GK1907-0DC10-6AA3",
                "6GK5795-1TN00-1AA0",
                "6GK5795-1TR10-0AA6",
                "6GK5798-2LP00-2AA6",
                "6GK5798-2LP10-2AA6",
                "6GK5798-0SN00-0EA0",
                "6GK5798-0CP00-1AA0",
                "6GK5798-0AP00-4CA0",
                "6GK5798-2PP00-2AA6",
                "6GK5798-0PT00-2AA0",
                "6GK5798-1CS00-4AA0",
                "6GK1900-0UB00-0AA0",
                "6GK1900-0UQ00-0AA0",
                "6GK5907-8UA00-0AA0",
                "6GK5907-4UA00-0AA0",
                "6GK1900-0UB40-0AA0",
                "6GK5104-0BA00-1SA2"
            });

            return smallParts;
        }

        /// <summary>
        /// Updates an article list.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="articleList">The article list.</param>
        /// <param name="mlfbs">The new list of mlfbs.</param>
        private void UpdateArticleList(IGraph model, UserSelectionConfiguratorList articleList, IEnumerable<string> mlfbs) {
            // The sequence is materialised once so that Any, Count and indexing do not enumerate
            // it again. Inputs that are already lists are used as they are.
            var mlfbList = mlfbs as IList<string> ?? mlfbs.ToList();
            bool hasArticles = mlfbList.Any();
            // An empty article list hides the whole list on the page.
            articleList.Visible = hasArticles;

            // The list must be resized first, because the loop below indexes articleOptions up to
            // mlfbList.Count - 1.
            UserSelectionConfiguratorListHelper.UpdateCount(model, articleList, mlfbList.Count, ModelInitializer);

            var articleOptions = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, articleList).ToList();
            for (int i = 0; i < mlfbList.Count; i++) {
                var articleMlfbOption = IwlanStructureHelper.GetArticleMlfbOption(model, articleOptions[i]);
                // Only a changed article number clears the count, so quantities at unchanged
                // positions survive a rerun. If a new article sorts into position 2, every later
                // position shifts and loses its count.
                if (!articleMlfbOption.ValueIsEqualTo(mlfbList[i])) {
                    articleMlfbOption.Value = mlfbList[i];

                    var articleCountOption = IwlanStructureHelper.GetArticleCountOption(model, articleOptions[i]);

                    // Elements without a count option only get the new article number.
                    if (articleCountOption != null) {
                        ModelInitializer.ClearSelection(model, articleCountOption);
                    }
                }
            }
        }
    }
}
