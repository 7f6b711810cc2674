/*
 * Works out the single article number shown in the diagnostics article option from the update,
 * update-articles, delivery type and node count options, and reruns whenever any of those four
 * changes. For an update, the chosen update article is taken directly. Otherwise the full article
 * list is filtered by its software version and delivery type properties, and the first article
 * whose node property matches the node count wins. Every path ends in SetArticleNumber or
 * ClearMlfb, so the option is left either visible with a non-empty value or hidden and empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.TriggeredActions.Diagnostics
{
    internal
        class ShowDiagnosticsMlfb
        : TriggeredAction
    {
        public ShowDiagnosticsMlfb(ServiceWrapper serviceWrapper)
        {
            _serviceWrapper = serviceWrapper;
        }

        #region Implementation of TriggeredAction
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "DiagnosticsUpdate";
                yield return "DiagnosticsUpdateArticles";
                yield return "DiagnosticsDeliveryType";
                yield return "DiagnosticsNodeCount";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var updateOption = model.GetDiagnosticsUpdateOption();

            // Early out if this option is hidden or has no value
            if (!updateOption.HasValue || !updateOption.Visible)
            {
                ClearMlfb(model);
                return;
            }

            // The comparison is against the TextId of the "Update" entry in VersionTypes; any
            // other selected version type takes the delivery-type path.
            if (updateOption.ValueIsEqualTo(ConstantLists.VersionTypes["Update"].TextId))
            {
                var updateArticlesOption = model.GetDiagnosticsUpdateArticlesOption();
                // The update-articles value is used as is, without checking that option's
                // visibility; a null or empty value ends in ClearMlfb.
                SetArticleNumber(model, updateArticlesOption.Value);
            }
            else
            {
                var deliveryTypeOption = model.GetDiagnosticsDeliveryTypeOption();

                // Early out if the delivery option is not set
                if (!deliveryTypeOption.HasValue || !deliveryTypeOption.Visible)
                {
                    ClearMlfb(model);
                    return;
                }

                // The stored value carries the prefix added by ShowDeliveryTypeOption, so only the
                // part after the last '.' is kept. For example,
                // "NetworkManagementAndDiagnostics.X" becomes "X", which is then wrapped as a
                // string unit for comparison with article properties.
                var selectedDeliveryType = deliveryTypeOption.Value.Split('.').Last().As(Unit.String);
                // Looks up the VersionTypes entry whose TextId equals the selected value and takes
                // its PropertyValue; First throws if no entry matches.
                var upgradeTypeValue = ConstantLists.VersionTypes
                        .First(v => v.Value.TextId == updateOption.Value).Value
                        .PropertyValue;

                var deliveryArticles = _serviceWrapper.GetAllNetworkManagementAndDiagnosticsArticles()
                    .Where(article => HasValue(article, "SoftwareVersion", upgradeTypeValue))
                    .Where(article => HasValue(article, "SoftwareDeliveryType", selectedDeliveryType));

                var nodeCountOption = model.GetDiagnosticsNodeCountOption();

                // The node count value is converted to a number unit, and a match needs it to
                // equal the article's "SoftwareNodes" property.
                SetArticleNumberToFirstMatch(model, deliveryArticles
                    , "SoftwareNodes", nodeCountOption.Value.As(Unit.Number));
            }
        }

        private
            void SetArticleNumber(IGraph model, string articleNumber)
        {
            var mlfbOption = model.GetDiagnosticsMlfbOption();

            if (!string.IsNullOrEmpty(articleNumber))
            {
                mlfbOption.Value = articleNumber;
                mlfbOption.Visible = true;
            }
            else
            {
                ClearMlfb(model);
            }
        }

        private
            void ClearMlfb(IGraph model)
        {
            var mlfbOption = model.GetDiagnosticsMlfbOption();
            mlfbOption.ClearValue();
            mlfbOption.Visible = false;
        }

        private
            bool HasPropertyWithValue(string article, string key, ValueWithUnit value)
        {
            return _serviceWrapper.ProductService.GetArticlePropertyValue(article, key) == value;
        }
        private
            bool HasValue(string article, string propertyKey, ValueWithUnit valueWithUnit)
        {
            return _serviceWrapper.ProductService.GetArticlePropertyValue(article, propertyKey) == valueWithUnit;
        }

        private
            void SetArticleNumberToFirstMatch(IGraph model, IEnumerable<string> deliveryArticles, string key
            , ValueWithUnit valueWithUnit)
        {
           // FirstOrDefault yields null when no article matches; SetArticleNumber treats that as
           // empty and clears the option.
           var article = deliveryArticles
                .Where(a => HasPropertyWithValue(a, key, valueWithUnit))
                .FirstOrDefault();

            SetArticleNumber(model, article);
        }
        #endregion

        private
            readonly ServiceWrapper
            _serviceWrapper;
    }
}
