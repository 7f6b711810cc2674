using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Text;

using System.Xml.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Logging;

namespace Cyravex.Business.SelectionTool.Services
{
    /// <summary>
    /// Methods for working with devices.
    /// </summary>
    public class OrderItemsService : IOrderItemsService
    {
        /// <summary>
        /// Structure for Html elements and attribute values.
        /// </summary>
        public struct HtmlStructure
        {
            public struct Elements
            {
                public const string Body = "body";
                public const string Div = "div";
                public const string Form = "form";
                public const string Html = "html";
                public const string Input = "input";
                public const string Script = "script";
                public const string Span = "span";
                public const string TextArea = "textarea";

                public const string EdiText = "edi_text";
                public const string Cart = "cart";
                public const string Item = "item";
            }

            public struct Attributes
            {
                public const string Action = "action";
                public const string Cols = "cols";
                public const string Enctype = "ENCTYPE";
                public const string Language = "language";
                public const string Method = "method";
                public const string Name = "name";
                public const string Rows = "rows";
                public const string Style = "style";
                public const string Target = "target";
                public const string Type = "type";
                public const string Value = "value";

                public const string ProductId = "PRODUCT_ID";
                public const string Quantity = "QUANTITY";
                public const string Editype = "EDITYPE";
            }

            public struct AttributeValues
            {
                public struct Enctype
                {
                    public const string MultipartFormData = "MULTIPART/FORM-DATA";
                    public const string ApplicationFormUrlencoded = "application/x-www-form-urlencoded";
                }

                public struct Input
                {
                    public struct Types
                    {
                        public const string Submit = "submit";
                        public const string Text = "text";
                    }
                }

                public struct Language
                {
                    public const string JavaScript = "JavaScript";
                }

                public struct Method
                {
                    public const string Post = "post";
                }
            }
        }

        /// <summary>
        /// Adds EC rows and/or C rows informations to corresponding MALL item xml element.
        /// </summary>
        /// <param name="orderItem">The order item from where the "ERow" value will be uses.</param>
        /// <param name="mallItem">The MALL xml element, where the new xml element will be added.</param>
        private void AddEcRowsInformation( OrderItem orderItem, XElement mallItem)
        {
            if (orderItem == null)
            {
                return;
            }
            if (mallItem == null)
            {
                return;
            }

            // Only the first article of the order item supplies the E and C row properties, since
            // merged articles share one summary value.
            var article = orderItem.Articles.FirstOrDefault();
            if (null == article)
            {
                return;
            }

            // Properties that are missing or not a scalar dictionary fail the cast and give null,
            // so that row type is skipped without error.
            var eRow = article.GetProperty("ERow") as IScalarTypeDictionary<string, object>;
            if (eRow != null)
            {
                var ecRowsXmlElement = new XElement(HtmlStructure.Elements.EdiText);
                ecRowsXmlElement.SetAttributeValue(HtmlStructure.Attributes.Editype, "E");
                // Each entry becomes "key:value#", and the trailing separator is trimmed. Example:
                // {A:1, B:2} gives "A:1#B:2". An empty dictionary yields an empty string and no
                // element is added.
                var ecRowsValue = eRow.Aggregate(string.Empty,
                    (current, eRowItem) =>
                        current + string.Format("{0}:{1}{2}", eRowItem.Key, eRowItem.Value, "#"));

                if (!string.IsNullOrEmpty(ecRowsValue))
                {
                    ecRowsXmlElement.SetValue(ecRowsValue.TrimEnd("#"));
                    mallItem.Add(ecRowsXmlElement);
                }
            }

            var cRow = article.GetProperty("CRow") as IScalarTypeDictionary<string, object>;
            if (cRow != null)
            {
                var cRowsXmlElement = new XElement(HtmlStructure.Elements.EdiText);
                cRowsXmlElement.SetAttributeValue(HtmlStructure.Attributes.Editype, "C");
                var cRowsValue = cRow.Aggregate(string.Empty,
                    (current, cRowItem) =>
                        current + string.Format("{0}:{1}{2}", cRowItem.Key, cRowItem.Value, "#"));

                if (!string.IsNullOrEmpty(cRowsValue))
                {
                    cRowsXmlElement.SetValue(cRowsValue.TrimEnd("#"));
                    mallItem.Add(cRowsXmlElement);
                }
            }
        }

        /// <summary>
        /// Converts list of order items into a MALL xml structure.
        /// </summary>
        /// <param name="orderItems">List of order items, which should be converted.</param>
        /// <returns>A XElement which represents the easyCataLog Mall order xml.</returns>
        private XElement ConvertToMallXml(IEnumerable<OrderItem> orderItems)
        {
            if (orderItems == null)
            {
                return null;
            }

            // Materialized once so the emptiness test and the loop do not enumerate the source
            // twice.
            var orderItemList = orderItems.ToList();
            if (!orderItemList.Any())
            {
                // An empty cart returns null just like a null input, and the public caller turns
                // both into an empty string.
                return null;
            }

            //Create order items mall xml structure.
            var cartElement = new XElement(HtmlStructure.Elements.Cart);
            cartElement.SetAttributeValue("IF_VERSION", "2.0");

            foreach (var orderItem in orderItemList)
            {
                var orderItemElement = new XElement(HtmlStructure.Elements.Item);
                orderItemElement.SetAttributeValue(HtmlStructure.Attributes.ProductId, orderItem.ArticleMlfb);
                orderItemElement.SetAttributeValue(HtmlStructure.Attributes.Quantity, orderItem.ExportQuantity);

                //Add EC rows and C rows information.
                AddEcRowsInformation(orderItem, orderItemElement);

                cartElement.Add(orderItemElement);
            }

            return cartElement;
        }

        private XElement CreateOrderAsCommercialMall(XElement cartElement)
        {
            //Create order items xml structure.
            var htmlElement = new XElement(HtmlStructure.Elements.Html);
            var bodyElement = new XElement(HtmlStructure.Elements.Body);
            // The body is hidden because the page only serves to forward the cart, and target _top
            // makes the response replace the whole window.
            bodyElement.SetAttributeValue(HtmlStructure.Attributes.Style, "display:none;");
            htmlElement.Add(bodyElement);

            var divElement = new XElement(HtmlStructure.Elements.Div);
            bodyElement.Add(divElement);

            var formElement = new XElement(HtmlStructure.Elements.Form);
            formElement.SetAttributeValue(HtmlStructure.Attributes.Name, "SUBMITFORM");
            formElement.SetAttributeValue(HtmlStructure.Attributes.Method, HtmlStructure.AttributeValues.Method.Post);
            formElement.SetAttributeValue(HtmlStructure.Attributes.Enctype, HtmlStructure.AttributeValues.Enctype.MultipartFormData);
            formElement.SetAttributeValue(HtmlStructure.Attributes.Action, "https://mall.industry.siemens.com/goos/catalog/Pages/ca01/intreceivepartslist.ashx");
            formElement.SetAttributeValue(HtmlStructure.Attributes.Target, "_top");
            divElement.Add(formElement);

            var spanElement = new XElement(HtmlStructure.Elements.Span);
            spanElement.SetAttributeValue(HtmlStructure.Attributes.Style, "width:1;height:1");
            formElement.Add(spanElement);

            var textAreaElement = new XElement(HtmlStructure.Elements.TextArea);
            textAreaElement.SetAttributeValue(HtmlStructure.Attributes.Name, "xmlpayload");
            textAreaElement.SetAttributeValue(HtmlStructure.Attributes.Cols, "100");
            textAreaElement.SetAttributeValue(HtmlStructure.Attributes.Rows, "50");
            // The cart XML is nested inside the textarea as child elements, so the form posts it
            // as the xmlpayload field when submitted.
            textAreaElement.Add(cartElement);
            formElement.Add(textAreaElement);

            var inputElement = new XElement(HtmlStructure.Elements.Input);
            inputElement.SetAttributeValue(HtmlStructure.Attributes.Type, HtmlStructure.AttributeValues.Input.Types.Submit);
            inputElement.SetAttributeValue(HtmlStructure.Attributes.Value, "go");
            formElement.Add(inputElement);

            var scriptElement = new XElement(HtmlStructure.Elements.Script);
            scriptElement.SetAttributeValue(HtmlStructure.Attributes.Language, HtmlStructure.AttributeValues.Language.JavaScript);
            // The script submits the hidden form as soon as the page loads; the form name here
            // must match the name attribute set on the form above.
            scriptElement.Value = "document.SUBMITFORM.submit();";
            divElement.Add(scriptElement);

            return htmlElement;
        }

        /// <summary>
        /// Returns all OrderItems for this device.
        /// </summary>
        /// <param name="device">Device to be filled with order items.</param>
        /// <param name="solutionGraph">SolutionGraph for accessing the device elements.</param>
        /// <returns>A list of all available order items.</returns>
        private IEnumerable<OrderItem> FillOrderItems(Device device, ISolutionGraph solutionGraph)
        {
            var project = solutionGraph.GetParent<Project>(device);

            // Order deltas are taken from unplugged articles, while order items come from all
            // articles with the order flag.
            var orderDeltas = device.GetArticlesUnpluggedWithOrderOnly<OrderDelta>(solutionGraph, true).ToList();

            var orderItems = GetOrderItems(device.GetArticlesAllWithOrderOnly<Article>(solutionGraph, false), orderDeltas)
                .ToList();
            // An empty result returns a new list so that device and project are only stamped onto
            // items that exist.
            if (!orderItems.Any())
            {
                return new List<OrderItem>();
            }

            orderItems.ForEach(orderItem =>
            {
                orderItem.Device = device;
                orderItem.Project = project;
            });

            return orderItems;
        }

        /// <summary>
        /// Returns all OrderItems for this ArticleContainer.
        /// </summary>
        /// <param name="container">ArticleContainer to be filled with order items.</param>
        /// <param name="solutionGraph">SolutionGraph for accessing the device elements.</param>
        /// <returns>A list of all available order items.</returns>
        private IEnumerable<OrderItem> FillOrderItems(ArticleContainer container, ISolutionGraph solutionGraph)
        {
            var orderDeltas = ArticleContainerHelper.GetOrderDeltas(solutionGraph, container).ToList();

            var orderItems = GetOrderItems(ArticleContainerHelper.GetArticles<Article>(solutionGraph, container, false),
                orderDeltas).ToList();
            if (!orderItems.Any())
            {
                return new List<OrderItem>();
            }

            orderItems.ForEach(orderItem =>
            {
                orderItem.ArticleContainer = container;
            });

            return orderItems;
        }

        /// <summary>
        /// Converts fiven list of device into a list of order items and merge these items.
        /// </summary>
        /// <param name="articles">Articles to convert into a list of order items and merge order items.</param>
        /// <param name="orderDeltas">Order deltas to convert into a list of order items and merge order items.</param>
        /// <returns>Returns a list of merged order delta.</returns>
        private IEnumerable<OrderItem> GetOrderItems(IEnumerable<Article> articles, IEnumerable<OrderDelta> orderDeltas)
        {
            var orderItemDictionary = new Dictionary<string, OrderItem>();

            // Both sequences are materialized so the per-article delta lookup does not re-run a
            // lazy query for each article.
            articles = articles as List<Article> ?? articles.ToList();
            orderDeltas = orderDeltas as List<OrderDelta> ?? orderDeltas.ToList();

            // Convert all articles in order items (except articles with the order flag false).
            foreach (var article in articles.Where(item => item.IsOrder))
            {
                // Create order item with current article data.
                var tempOrderItem = new OrderItem
                {
                    Articles = new List<Article> { article }
                };

                // Get matching order item by mlfb from the dictionary to add the current article
                // to the matching order item. Otherwise create a new order item.
                var tempOrderDictionaryItem = orderItemDictionary.GetKeyValue(tempOrderItem.SummaryValue);
                // Articles with the same summary value join the first item, so only the first
                // article of each group decides its order delta.
                if (tempOrderDictionaryItem != null)
                {
                    tempOrderDictionaryItem.Articles.Add(article);
                }
                else
                {
                    //Fill order delta.
                    tempOrderItem.OrderDelta = OrderHelper.GetSuitableOrderDelta(article, orderDeltas);

                    orderItemDictionary.Add(tempOrderItem.SummaryValue, tempOrderItem);
                }
            }

            // The order follows the first appearance of each key in practice, though a dictionary
            // does not promise any order.
            return orderItemDictionary.Values;
        }

        /// <summary>
        /// Creates a tab separated order text with one line per order item.
        /// </summary>
        /// <param name="orderItems">Order items to export.</param>
        /// <returns>The order text.</returns>
        public string CreateOrderAsCommercialCa01(IEnumerable<OrderItem> orderItems)
        {
            var orderItemList = orderItems?.ToList() ?? new List<OrderItem>();

            var builder = new StringBuilder();
            foreach (var orderItem in orderItemList)
            {
                // Only the first article's E and C rows are exported; an item with no articles
                // would throw here.
                var ecRows = orderItem.Articles[0].GetEcRowsAsRawText("\n", false, RowTypes.Undefine);
                // Each line is "mlfb<TAB>quantity<TAB>rows", and rows may hold embedded "\n"
                // separators. A null input gives an empty string.
                builder.AppendLine(string.Format("{0}\t{1}\t{2}", orderItem.ArticleMlfb, orderItem.ExportQuantity, ecRows));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Creates an html page which submits the order items to the mall.
        /// </summary>
        /// <param name="orderItems">Order items to export.</param>
        /// <returns>The html page or an empty string if there are no order items.</returns>
        public string CreateOrderAsCommercialMall(IEnumerable<OrderItem> orderItems)
        {
            var cartElement = ConvertToMallXml(orderItems);
            if (cartElement == null)
            {
                return string.Empty;
            }

            return CreateOrderAsCommercialMall(cartElement).ToString();
        }

        /// <summary>
        /// Merges order items with the same summary value and applies the multiplier.
        /// </summary>
        /// <param name="orderItems">Order items to merge.</param>
        /// <param name="multiplier">Number of times the order is placed.</param>
        /// <param name="optimized">True to add the multiplied amount to the order delta, false to repeat the items.</param>
        /// <returns>The merged order items.</returns>
        public List<OrderItem> IntegrateOrderItems(List<OrderItem> orderItems, int multiplier = 1, bool optimized = true)
        {
            // Zero or a negative multiplier would make the optimized delta shrink by the article
            // count, so it is rejected.
            if (1 > multiplier)
            {
                throw new ArgumentOutOfRangeException(nameof(multiplier));
            }

            var integratedItems = new Dictionary<string, OrderItem>();
            foreach (var orderItem in orderItems)
            {
                // Items are keyed by summary value; the first occurrence becomes a fresh item
                // carrying copies of the delta numbers, so later additions never change the
                // caller's order deltas.
                if (!integratedItems.ContainsKey(orderItem.SummaryValue))
                {
                    var articles = new List<Article>();
                    articles.Add(orderItem.Articles);

                    OrderDelta orderDelta;
                    if (orderItem.OrderDelta != null)
                    {
                        orderDelta = new OrderDelta(orderItem.ArticleMlfb)
                        {
                            Number = orderItem.OrderDelta.Number,
                            NumberAuto = orderItem.OrderDelta.NumberAuto
                        };
                    }
                    else
                    {
                        orderDelta = new OrderDelta(orderItem.ArticleMlfb);
                    }

                    integratedItems.Add(orderItem.SummaryValue, new OrderItem
                    {
                        Articles = articles,
                        OrderDelta = orderDelta,
                        Device = orderItem.Device,
                        CommercialData = orderItem.CommercialData
                    });
                }
                else
                {
                    var existingItem = integratedItems.GetKeyValue(orderItem.SummaryValue);
                    // Later items with the same key only add their articles; their device and
                    // commercial data are not taken over, so the first item's values win.
                    existingItem.Articles.Add(orderItem.Articles);

                    // A null existing delta is replaced with a copy of the incoming one; when both
                    // exist the numbers are summed, and an incoming null adds nothing.
                    if (null == existingItem.OrderDelta && null != orderItem.OrderDelta)
                    {
                        existingItem.OrderDelta = new OrderDelta(orderItem.ArticleMlfb)
                        {
                            Number = orderItem.OrderDelta.Number,
                            NumberAuto = orderItem.OrderDelta.NumberAuto
                        };
                    }
                    else if (null != existingItem.OrderDelta && null != orderItem.OrderDelta)
                    {
                        existingItem.OrderDelta.Number += orderItem.OrderDelta.Number;
                        existingItem.OrderDelta.NumberAuto += orderItem.OrderDelta.NumberAuto;
                    }
                }
            }

            // Merged items whose export quantity is zero are dropped here, before the multiplier
            // is applied, so they never reach either export.
            var result = integratedItems.Values.Where(orderItem => orderItem.ExportQuantity != 0).ToList();

            foreach (var orderItem in result)
            {
                if (optimized)
                {
                    var articleCount = orderItem.AllArticleCount;
                    // Optimized mode keeps one line per item and raises its delta instead.
                    // Example: 3 articles, multiplier 4, delta 0 gives 0 + 3 * 3 = 9 extra, so
                    // with the 3 articles the line covers 12, assuming the export quantity adds
                    // the delta to the article count.
                    orderItem.OrderDelta.Number += articleCount * (multiplier - 1);
                }
            }

            // Unoptimized mode repeats the whole merged list multiplier times, so with multiplier
            // 3 every line appears three times with its single quantity.
            var repeatCount = optimized ? 1 : multiplier;
            return Enumerable.Repeat(result, repeatCount).SelectMany(x => x).ToList();
        }

        /// <summary>
        /// Sorts the order items by their mlfb.
        /// </summary>
        public IEnumerable<OrderItem> SortOrderItemsByMlfb(List<OrderItem> orderItems)
        {
            // The sort is stable, so items with equal mlfb keep their input order; the reversed
            // variant flips that order too.
            return orderItems.OrderBy(orderItem => orderItem.ArticleMlfb);
        }

        /// <summary>
        /// Sorts the order items by their mlfb in descending order.
        /// </summary>
        public IEnumerable<OrderItem> SortOrderItemsByMlfbReversed(List<OrderItem> orderItems)
        {
            return SortOrderItemsByMlfb(orderItems).Reverse();
        }

        /// <summary>
        /// Returns all order items for the given parameters.
        /// </summary>
        /// <param name="solutionGraph">Graph with all devices for order.</param>
        /// <param name="parent">Optional: An Identifiable as root; solution or device. Default is null.</param>
        /// <returns>Returns all order items for the given devices or projects.</returns>
        public IEnumerable<OrderItem> GetAllOrderItems(ISolutionGraph solutionGraph, Identifiable parent = null)
        {
            if (solutionGraph == null)
            {
                return new List<OrderItem>();
            }

            var idenfiables = new List<Device>();
            var containers = new List<ArticleContainer>();

            // A null parent or a solution collects every device and container flagged for
            // ordering, including the containers found under projects.
            if (null == parent || parent is Solution)
            {
                idenfiables.AddRange(solutionGraph.GetIdentifiables<Device>()
                    .Where(device =>
                    {
                        return device.IsOrder;
                    }));

                containers.AddRange(IdentifiableHelper.GetArticleContainers(solutionGraph, null).Where(container =>
                    {
                        return container.IsOrder;
                    })
                    );

                containers.AddRange(ArticleContainersInProjects(solutionGraph).Where(container =>
                {
                    return container.IsOrder;
                }));
            }
            else if (parent is Device device)
            {
                idenfiables.Add(device);
            }
            else if (parent is ArticleContainer articleContainer)
            {
                containers.Add(articleContainer);
            }
            else
            {
                // Any other parent type throws, while a null graph returns an empty list.
                throw new NotImplementedException("Only devices or solutions can be ordered.");
            }

            // Both loops write into thread-safe collections, so the result order is not
            // deterministic.
            var orderItems = new ConcurrentBag<OrderItem>();
            var exceptions = new ConcurrentQueue<Exception>();
            Parallel.ForEach(idenfiables, device => {
                try
                {
                    foreach (var item in FillOrderItems(device, solutionGraph))
                    {
                        orderItems.Add(item);
                    }
                }
                catch (Exception e)
                {
                    // A failure on one device or container is queued and logged below instead of
                    // being thrown, so the other results are still returned.
                    exceptions.Enqueue(e);
                }
            });

            Parallel.ForEach(containers, articleContainer => {
                try
                {
                    foreach (var item in FillOrderItems(articleContainer, solutionGraph))
                    {
                        orderItems.Add(item);
                    }
                }
                catch (Exception e)
                {
                    exceptions.Enqueue(e);
                }
            });

            foreach (Exception e in exceptions)
            {
                ServiceLocator.Current.GetInstance<ILogger>().Error(e.Message + e.StackTrace, typeof(OrderItemsService));
            }

            return orderItems;
        }

        private static IEnumerable<ArticleContainer> ArticleContainersInProjects(ISolutionGraph solutionGraph)
        {
            var root = solutionGraph.GetSolution();
            var containers = solutionGraph.GetProjects(root).SelectMany(p => IdentifiableHelper.GetArticleContainers(solutionGraph, p));
            // Distinct removes containers reached through more than one project so their items are
            // not collected twice.
            return containers.Distinct();
        }
    }
}
