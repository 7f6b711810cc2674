/*
 * Builds debug snapshots of a product definition graph. CreateForAllDeliveryElements walks the
 * graph's input delivery elements, picks a builder by runtime type and hands each resulting
 * DeliveryElementDebugInfo to the DebugProcessorLoop, then does the same for every article
 * returned by GetArticles. Each builder creates the info object, mostly adds the shared identity
 * and state entries through AddCommonProperties, then appends type-specific entries as label and
 * text pairs. Values of type Value go through ValueAsString so that a null one shows as <NULL>.
 * Articles also get a count of entries with the same Mlfb in the graph's ordered article list.
 */
using Cyravex.Business.ProductDefinition.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Article;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Ipc;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public static class DeliveryElementDebugInfoFactory
    {
        public static void CreateForAllDeliveryElements(DebugProcessorLoop loopInfo, IProductDefinitionGraph productDefinitionGraph)
        {
            // Only elements that GetInputElements returns are covered here; articles come from a
            // separate query after this loop.
            foreach (var element in productDefinitionGraph.GetInputElements<DeliveryElement>())
            {
                // The first case whose type pattern matches wins, so if an element fits two listed
                // types the earlier case builds its entry; an element matching none of them
                // produces no debug info.
                switch (element)
                {
                    case Model.Structure.Group group:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromGroup(group)
                        );
                        break;
                    case ArticleOption articleOption:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromArticleOption(articleOption)
                        );
                        break;
                    case GraphicOption graphicOption:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromGraphicOption(graphicOption)
                        );
                        break;
                    case HeaderOption headerOption:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromHeaderOption(headerOption)
                        );
                        break;
                    case InformationOption informationOption:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromInformationOption(informationOption)
                        );
                        break;
                    case OptionList optionList:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionList(optionList)
                        );
                        break;
                    case OptionBool optionBool:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionBool(optionBool)
                        );
                        break;
                    case OptionNumber optionNumber:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionNumber(optionNumber)
                        );
                        break;
                    case OptionText optionText:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionText(optionText)
                        );
                        break;
                    case OptionStubGraphic optionStubGraphic:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionStubGraphic(optionStubGraphic)
                        );
                        break;
                    case OptionListValue optionValue:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromOptionListValue(optionValue)
                        );
                        break;
                    case ArticleOptionValue articleOptionValue:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromArticleOptionValue(articleOptionValue)
                        );
                        break;
                    case GraphicArea graphicArea:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromGraphicArea(graphicArea)
                        );
                        break;
                    case NetworkInterface networkInterface:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromNetworkInterface(networkInterface)
                        );
                        break;
                    case NetworkPort networkPort:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromNetworkPort(networkPort)
                        );
                        break;
                    case IpcProperties ipcProperties:
                        loopInfo.AddDebugInfoForDeliveryElement(
                            CreateFromIpcProperties(ipcProperties)
                        );
                        break;
                }
            }

            // Articles are added after every input element, so in the loop's collection they
            // always follow the delivery elements.
            CreateForAllArticles(loopInfo, productDefinitionGraph);
        }

        public static DeliveryElementDebugInfo CreateFromArticleOption(ArticleOption articleOption)
        {
            var debugInfo = new DeliveryElementDebugInfo(articleOption);

            AddCommonProperties(articleOption, debugInfo);

            // Going through ValueAsString means an unset Value shows as <NULL> instead of an empty
            // or failing ToString.
            debugInfo.AddPropertyWithValue("Value", ValueAsString(articleOption.Value));
            debugInfo.AddPropertyWithValue("Count", articleOption.Count.ToString());

            return debugInfo;
        }

        public static DeliveryElementDebugInfo CreateFromOptionListValue(OptionListValue optionValue)
        {
            var debugInfo = new DeliveryElementDebugInfo(optionValue);

            AddCommonProperties(optionValue, debugInfo);

            // Value is passed on as it is, without ValueAsString, so this entry gets no <NULL>
            // placeholder.
            debugInfo.AddPropertyWithValue("Value", optionValue.Value);
            debugInfo.AddPropertyWithValue("Selected", optionValue.Selected.ToString());

            return debugInfo;
        }

        /// <summary>
        /// Writes the entries every builder except CreateFromArticle shares, in a fixed order:
        /// identity, description, then Active and Visible only for ProductDefinitionElement
        /// instances, then DefinedIn and Delivery, and Internal last only for Option instances.
        /// Type-specific entries added by the callers therefore always come after these.
        /// </summary>
        private static void AddCommonProperties(DeliveryElement deliveryElement,
            DeliveryElementDebugInfo debugInfo)
        {
            debugInfo.AddPropertyWithValue("Node ID", deliveryElement.Id);
            debugInfo.AddPropertyWithValue("Type", deliveryElement.Type);
            debugInfo.AddPropertyWithValue("Name", deliveryElement.Name);
            debugInfo.AddPropertyWithValue("Description", deliveryElement.Description);

            if (deliveryElement is ProductDefinitionElement productDefinitionElement)
            {
                debugInfo.AddPropertyWithValue("Active", productDefinitionElement.Active.ToString());
                debugInfo.AddPropertyWithValue("Visible", productDefinitionElement.Visible.ToString());
            }

            // Only ProductLevels.ProductFamily prints Family; every other level prints Type.
            debugInfo.AddPropertyWithValue("DefinedIn", deliveryElement.DefinedIn == ProductLevels.ProductFamily ? "Family" : "Type");
            debugInfo.AddPropertyWithValue("Delivery", deliveryElement.Delivery.ToString());

            if (deliveryElement is Option option)
            {
                debugInfo.AddPropertyWithValue("Internal", option.Internal.ToString());
            }
        }

        private static void CreateForAllArticles(DebugProcessorLoop loopInfo,
            IProductDefinitionGraph productDefinitionGraph)
        {
            // GetArticles supplies the articles to report, while GetOrderedArticles supplies only
            // the list used to count Mlfb matches.
            var allArticles = productDefinitionGraph.GetArticles();
            // The ordered list is materialised once with ToList, so the graph is queried a single
            // time instead of once per article inside the count below.
            var orderedArticlesForCountCalculation =
                productDefinitionGraph.GetOrderedArticles().ToList();

            foreach (var article in allArticles)
            {
                loopInfo.AddDebugInfoForDeliveryElement(
                    CreateFromArticle(article, orderedArticlesForCountCalculation)
                );
            }
        }

        private static DeliveryElementDebugInfo CreateFromOptionStubGraphic(OptionStubGraphic stubGraphic)
        {
            var debugInfo = new DeliveryElementDebugInfo(stubGraphic);

            AddCommonProperties(stubGraphic, debugInfo);

            debugInfo.AddPropertyWithValue("Value", ValueAsString(stubGraphic.Value));
            debugInfo.AddPropertyWithValue("DefaultValue", stubGraphic.DefaultValue);

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromIpcProperties(IpcProperties ipcProperties)
        {
            var debugInfo = new DeliveryElementDebugInfo(ipcProperties);

            AddCommonProperties(ipcProperties, debugInfo);

            // BasicEquipment is the only entry this builder adds beyond the common ones, and it
            // gets the <NULL> placeholder when unset.
            debugInfo.AddPropertyWithValue("BasicEquipment",
                ValueAsString(ipcProperties.BasicEquipment));

            return debugInfo;
        }

        /// <summary>
        /// Writes its own entry set instead of calling AddCommonProperties, so articles show no
        /// Node ID, Type or Description, but repeat the same Family or Type mapping for DefinedIn.
        /// </summary>
        private static DeliveryElementDebugInfo CreateFromArticle(Article article,
            IEnumerable<Article> orderedArticlesForCountCalculation)
        {
            var debugInfo = new DeliveryElementDebugInfo(article);

            debugInfo.AddPropertyWithValue("Text", article.Text);
            debugInfo.AddPropertyWithValue("Name", article.Name);
            debugInfo.AddPropertyWithValue("Count", article.Count.ToString());
            // Counts ordered articles whose Mlfb equals this article's; if the ordered list holds
            // three articles with the same Mlfb, each article with that Mlfb shows 3, and one with
            // no match shows 0. The scan runs once per article, so cost grows with articles times
            // ordered entries.
            debugInfo.AddPropertyWithValue("Count (Association)",
                orderedArticlesForCountCalculation.Count(art => art.Mlfb == article.Mlfb).ToString());
            debugInfo.AddPropertyWithValue("DefaultMlfb", article.DefaultMlfb);
            debugInfo.AddPropertyWithValue("Mlfb", article.Mlfb);
            debugInfo.AddPropertyWithValue("ArticleType", article.ArticleType.ToString());
            debugInfo.AddPropertyWithValue("DefinedIn", article.DefinedIn == ProductLevels.ProductFamily ? "Family" : "Type");
            debugInfo.AddPropertyWithValue("Delivery", article.Delivery.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromArticleOptionValue(ArticleOptionValue articleOptionValue)
        {
            var debugInfo = new DeliveryElementDebugInfo(articleOptionValue);

            AddCommonProperties(articleOptionValue, debugInfo);

            debugInfo.AddPropertyWithValue("Selected", articleOptionValue.Selected.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromGraphicArea(GraphicArea graphicArea)
        {
            var debugInfo = new DeliveryElementDebugInfo(graphicArea);

            AddCommonProperties(graphicArea, debugInfo);

            debugInfo.AddPropertyWithValue("Selected", graphicArea.Selected.ToString());
            // Coordinates are joined into one text per corner; X1 = 10 and Y1 = 20 give (10, 20).
            debugInfo.AddPropertyWithValue("(X1, Y1)", $"({graphicArea.X1}, {graphicArea.Y1})");
            debugInfo.AddPropertyWithValue("(X2, Y2)", $"({graphicArea.X2}, {graphicArea.Y2})");

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromGraphicOption(GraphicOption graphicOption)
        {
            var debugInfo = new DeliveryElementDebugInfo(graphicOption);

            AddCommonProperties(graphicOption, debugInfo);

            debugInfo.AddPropertyWithValue("SelectionMode", graphicOption.SelectionMode.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromGroup(Model.Structure.Group group)
        {
            var debugInfo = new DeliveryElementDebugInfo(group);

            AddCommonProperties(group, debugInfo);

            // Each group flag is written as its ToString text, so booleans appear as True or
            // False.
            debugInfo.AddPropertyWithValue("Template", group.Template.ToString());
            debugInfo.AddPropertyWithValue("IsSubGroup", group.IsSubGroup.ToString());
            debugInfo.AddPropertyWithValue("IsAssistentType", group.IsAssistentType.ToString());
            debugInfo.AddPropertyWithValue("ClearSubItemsOnChange", group.ClearSubItemsOnChange.ToString());
            debugInfo.AddPropertyWithValue("Count", group.Count.ToString());
            debugInfo.AddPropertyWithValue("Status", group.Status.ToString());
            debugInfo.AddPropertyWithValue("IsMapping", group.IsMapping.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromHeaderOption(HeaderOption headerOption)
        {
            var debugInfo = new DeliveryElementDebugInfo(headerOption);

            AddCommonProperties(headerOption, debugInfo);

            debugInfo.AddPropertyWithValue("Description", headerOption.Description);

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromInformationOption(InformationOption informationOption)
        {
            var debugInfo = new DeliveryElementDebugInfo(informationOption);

            AddCommonProperties(informationOption, debugInfo);

            debugInfo.AddPropertyWithValue("Description", informationOption.Description);

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromNetworkInterface(NetworkInterface networkInterface)
        {
            var debugInfo = new DeliveryElementDebugInfo(networkInterface);

            AddCommonProperties(networkInterface, debugInfo);

            debugInfo.AddPropertyWithValue("Text", networkInterface.Text);
            // NetworkType is passed as it is, without a ToString conversion.
            debugInfo.AddPropertyWithValue("NetworkType", networkInterface.NetworkType);


            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromNetworkPort(NetworkPort networkPort)
        {
            var debugInfo = new DeliveryElementDebugInfo(networkPort);

            AddCommonProperties(networkPort, debugInfo);

            debugInfo.AddPropertyWithValue("PlugTypeGroup", networkPort.PlugTypeGroup);

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromOptionBool(OptionBool optionBool)
        {
            var debugInfo = new DeliveryElementDebugInfo(optionBool);

            AddCommonProperties(optionBool, debugInfo);

            debugInfo.AddPropertyWithValue("Value", ValueAsString(optionBool.Value));
            // The current Value goes through ValueAsString while DefaultValue uses plain ToString,
            // so only the current value can show <NULL>.
            debugInfo.AddPropertyWithValue("DefaultValue", optionBool.DefaultValue.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromOptionList(OptionList optionList)
        {
            var debugInfo = new DeliveryElementDebugInfo(optionList);

            AddCommonProperties(optionList, debugInfo);

            debugInfo.AddPropertyWithValue("Value", ValueAsString(optionList.Value));
            debugInfo.AddPropertyWithValue("SelectionMode", optionList.SelectionMode.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromOptionNumber(OptionNumber optionNumber)
        {
            var debugInfo = new DeliveryElementDebugInfo(optionNumber);

            AddCommonProperties(optionNumber, debugInfo);

            debugInfo.AddPropertyWithValue("Value", ValueAsString(optionNumber.Value));
            debugInfo.AddPropertyWithValue("DefaultValue", optionNumber.DefaultValue.ToString());

            return debugInfo;
        }

        private static DeliveryElementDebugInfo CreateFromOptionText(OptionText optionText)
        {
            var debugInfo = new DeliveryElementDebugInfo(optionText);

            AddCommonProperties(optionText, debugInfo);

            debugInfo.AddPropertyWithValue("Value", ValueAsString(optionText.Value));
            // DefaultValue is passed directly here, unlike the number and bool builders, which
            // call ToString on it.
            debugInfo.AddPropertyWithValue("DefaultValue", optionText.DefaultValue);

            return debugInfo;
        }

        /// <summary>
        /// ProcessorValueHelper.IsValueNull decides emptiness, and ToString runs only when it
        /// reports a non-null value, which keeps the nullable parameter from being dereferenced
        /// when null.
        /// </summary>
        private static string ValueAsString(Value? value)
            => ProcessorValueHelper.IsValueNull(value) ? "<NULL>" : value.ToString();
    }
}
