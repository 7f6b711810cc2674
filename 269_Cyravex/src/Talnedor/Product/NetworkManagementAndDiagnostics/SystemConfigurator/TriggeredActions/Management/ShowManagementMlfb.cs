// ShowManagementMlfb: sets the management page's order number from the choices, as ShowDiagnosticsMlfb does for the
// diagnostics page: an update is the chosen update article; a full version is the article of the chosen version type,
// delivery type and node count.
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Management
{
    /// <summary>
    /// Every path through Execute ends in SetArticleNumber. So the order-number option is either
    /// hidden and empty, or visible and holding an article.
    /// </summary>
    internal class ShowManagementMlfb : TriggeredAction
    {
        private readonly ServiceWrapper _serviceWrapper;

        public ShowManagementMlfb(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        /// <summary>
        /// A change to any option that feeds the article recomputes it: network option, upgrade
        /// choice, update article, delivery type or node count.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ManagementNetworkOption";
                yield return "ManagementUpgrade";
                yield return "ManagementUpdateArticles";
                yield return "ManagementDeliveryType";
                yield return "ManagementNodeCount";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var updateOption = model.GetManagementUpdateOption();
            // With the version option hidden or empty there is no article, and the order number is
            // hidden.
            if (!updateOption.IsVisibleAndHasValue())
            {
                SetArticleNumber(model, null);
                return;
            }

            // For the update version type, the article is taken directly from the update-articles
            // option. Delivery type and node count are not consulted.
            if (updateOption.ValueIsEqualTo(ConstantLists.VersionTypes[Constants.GlobalConstants.VersionTypes.Update].TextId))
            {
                var updateArticlesOption = model.GetManagementUpdateArticlesOption();
                SetArticleNumber(model, updateArticlesOption.IsVisibleAndHasValue() ? updateArticlesOption.Value : null);
                return;
            }

            var deliveryTypeOption = model.GetManagementDeliveryTypeOption();
            var nodeCountOption = model.GetManagementNodeCountOption();
            // Finds the version type whose TextId equals the chosen value. An unknown value gives
            // null, which hides the order number.
            var versionType = ConstantLists.VersionTypes.Values.FirstOrDefault(v => v.TextId == updateOption.Value);
            if (versionType == null || !deliveryTypeOption.IsVisibleAndHasValue() || !nodeCountOption.IsVisibleAndHasValue())
            {
                SetArticleNumber(model, null);
                return;
            }

            // Only the last dot-separated segment of the delivery type is compared, as a string
            // unit. For example, a value "X.Y.Z" compares as "Z".
            var deliveryType = deliveryTypeOption.Value.Split('.').Last().As(Unit.String);
            var nodeCount = nodeCountOption.Value.As(Unit.Number);
            // The first article in the service's list whose version, delivery type and node count
            // all match wins, so the list's order decides between several matches. No match gives
            // null and hides the option.
            var article = _serviceWrapper.GetAllNetworkManagementAndDiagnosticsArticles()
                .FirstOrDefault(mlfb => HasValue(mlfb, "SoftwareVersion", versionType.PropertyValue)
                                        && HasValue(mlfb, "SoftwareDeliveryType", deliveryType)
                                        && HasValue(mlfb, "SoftwareNodes", nodeCount));
            SetArticleNumber(model, article);
        }

        private bool HasValue(string mlfb, string propertyKey, ValueWithUnit value)
        {
            // Each call queries the product service once. In Execute the && stops at the first
            // mismatch, so an article costs one to three lookups.
            return _serviceWrapper.ProductService.GetArticlePropertyValue(mlfb, propertyKey) == value;
        }

        private static void SetArticleNumber(IGraph model, string articleNumber)
        {
            var mlfbOption = model.GetManagementMlfbOption();
            // Null and empty are treated alike: the value is cleared and the option hidden.
            if (string.IsNullOrEmpty(articleNumber))
            {
                mlfbOption.ClearValue();
                mlfbOption.Visible = false;
                return;
            }

            mlfbOption.Value = articleNumber;
            mlfbOption.Visible = true;
        }
    }
}
