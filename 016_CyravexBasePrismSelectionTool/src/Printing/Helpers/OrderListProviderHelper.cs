/*
 * Builds the print data for the order list (cart) in three layouts: grouped, hierarchical tree and
 * summarized. Each layout first creates a print object holding localized column headers and, for
 * members only, price header and footnote. It then adds one row per order item, filled with the
 * formatted article number, description, quantities and, for members, a price text. The tree
 * layout takes rows from the flat grouped lists and places them under the group entries of the
 * view-model hierarchy. It then links groups to their parents, prunes empty groups repeatedly and
 * rolls child prices up into group totals.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.Settings;
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Base.SelectionTool.Printing.ValueObjects.OrderListValueObjects;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Helpers
{
    /// <summary>
    /// Stateless helpers; every service, setting and text source is passed in or read from the
    /// model, so results depend only on the arguments.
    /// </summary>
    public static class OrderListProviderHelper
    {
        #region Fields

        private const string SpecialPriceAgreement = "SpecialPriceAgreement";
        /// <summary>
        /// Text keys for the price footnote; SetPriceHeaderAndFooter picks one by price mode and by
        /// whether a special price agreement is set.
        /// </summary>
        private const string ListPriceFooter = "ArticleCatalog.ListPriceFootNote";
        private const string ListPriceFooterSpa = "ArticleCatalog.ListPriceFootNote.SpecialPriceAgreement";
        private const string CustomerPriceFooter = "ArticleCatalog.CustomerPriceFootNote";
        private const string CustomerPriceFooterSpa = "ArticleCatalog.CustomerPriceFootNote.SpecialPriceAgreement";
        private const string PriceNotFound = "Order.MasterView.PriceNotFound";

        #endregion Fields

        #region Methods

        /// <summary>
        /// Shared by the grouped and tree builders; the summarized builder sets the same bytes
        /// inline.
        /// </summary>
        private static void AddHeaderLogoBytes(GroupedPrintObject printObject)
        {
            printObject.HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();
        }
        /// <summary>
        /// Turns one grouping (key tuple plus its items) into a group with one row per item; the
        /// returned group is empty when the item list is empty.
        /// </summary>
        public static GroupDataObject CreateGroupDataObject(
            KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>> structuredOrderItem,
            bool isMember, IProductService productService, ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent, IAppSettingsBase appSettings,
            OrderListModernModel model)
        {
            // Starts with the key's Id as the group label, which is kept when the grouping setting
            // is "ProjectName" or when there are no items.
            var groupDataObject = new GroupDataObject
            {
                Group = structuredOrderItem.Key.Item1.Id
            };

            if (appSettings.OrderListGrouping != "ProjectName" &&
                structuredOrderItem.Value.FirstOrDefault() != null)
            {
                // Otherwise the label becomes a display name: container text for article
                // containers, drive-train or device name for devices, else the Name.
                groupDataObject.Group = GetGroupName(structuredOrderItem.Key.Item1,
                    model);
            }

            foreach (OrderListItem item in structuredOrderItem.Value)
            {
                // The EAN flag is true only when some edition is enabled and its article number
                // source equals the fixed string checked here; it is passed on so the full article
                // number uses that source.
                GroupedObject orderListObject = CreateGroupedObject(item,
                    isMember, productService, model.DriveTrainService, localeAppComponent, textAppComponent, model.EditionService.IsSomeEditionEnable && model.EditionService.GetArticleNumberSourceForCurrentEdition() == "EAN als Artikelnummer",
                    model);

                groupDataObject.GroupedObjects.Add(orderListObject);
            }

            return groupDataObject;
        }

        /// <summary>
        /// Builds one row for the grouped and tree layouts; non-members get a row without
        /// ListPrice.
        /// </summary>
        public static GroupedObject CreateGroupedObject(OrderListItem orderItem,
            bool isMember, IProductService productService, IDriveTrainService driveTrainService,
            ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent, bool showEanNumbers,
            OrderListModernModel model)
        {
            // Quantities are written with the invariant culture, so a count of 1200 prints as
            // "1200" in any locale; Device stays empty unless the item's container is a Device.
            var printObject = new GroupedObject
            {
                ArticleNumber = model.MlfbFormatterProvider.Get().Format(MlfbExportFormatHelper.GetFullArticleNumber(orderItem,
                    productService, driveTrainService, showEanNumbers)),
                Description = GetArticleDescription(orderItem, productService,
                    driveTrainService, localeAppComponent,model),
                ConfiguredCount = orderItem.ConfiguredQuantity.ToString(CultureInfo.InvariantCulture),
                AllCount = orderItem.OrderQuantity.ToString(CultureInfo.InvariantCulture),
                Quantity =
                    OrderQuantityHelper.CreateExportQuantityText(productService, textAppComponent,
                        orderItem.Mlfb, orderItem.MallOrderQuantity),
                SingleParts = orderItem.OrderQuantity.ToString(CultureInfo.InvariantCulture),
                Device = (orderItem.Container is Device device) ? device.Name : string.Empty
            };

            if (!isMember) { return printObject; }

            // Price text comes from GetPriceString, so it can be a "not found" or "on request"
            // text rather than an amount.
            printObject.ListPrice = GetPriceString(textAppComponent,
                orderItem, model.PriceMode);

            return printObject;
        }

        /// <summary>
        /// Entry point for the grouped layout: headers first, then one group per grouping in the
        /// given order, then header text and logo.
        /// </summary>
        public static GroupedPrintObject CreateGroupedPrintData(
            IEnumerable<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>>
                structuredOrderItems,
            ITextAppComponent textAppComponent, ICommercialService commercialService, IProductService productService,
            ILocaleAppComponent localeAppComponent, IAppSettings appSettings,
            OrderListModernModel model)
        {
            // Membership is read once and passed to every row, so all rows in one printout agree
            // on whether prices appear.
            bool isMember = commercialService.IsMember();
            GroupedPrintObject printObject = CreateGroupedPrintObject(commercialService,
                appSettings, textAppComponent);

            foreach (KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>> structuredOrderItem in
                structuredOrderItems)
            {
                GroupDataObject groupedObject = CreateGroupDataObject(structuredOrderItem, isMember,
                    productService, localeAppComponent, textAppComponent, appSettings,model);

                printObject.GroupDataObjects.Add(groupedObject);
            }

            printObject.HeaderText = textAppComponent.GetText("Cart");

            AddHeaderLogoBytes(printObject);

            return printObject;
        }

        /// <summary>
        /// Sets column headers shared with the summarized layout plus a group header; price header
        /// and footnote are added only for members.
        /// </summary>
        public static GroupedPrintObject CreateGroupedPrintObject(ICommercialService commercialService,
            IAppSettings appSettings, ITextAppComponent textAppComponent)
        {
            var printObject = new GroupedPrintObject
            {
                ArticleNumberHeader = textAppComponent.GetText("CA.AL.Mlfb"),
                DescriptionHeader = textAppComponent.GetText("CA.AL.ArticleText"),
                ConfiguredCountHeader = textAppComponent.GetText("CA.AL.AllArticleCount"),
                QuantityHeader = textAppComponent.GetText("CA.AL.ExportQuantity"),
                SinglePartsHeader = textAppComponent.GetText("CA.AL.Pieces"),
                GroupHeader = textAppComponent.GetText("CA.AL.Group")
            };

            if (!commercialService.IsMember())
            {
                return printObject;
            }

            SetPriceHeaderAndFooter(commercialService, appSettings, textAppComponent, printObject);

            return printObject;
        }

        /// <summary>
        /// Fills ListPriceHeader and PriceFootNote; the texts are format strings whose argument
        /// order differs by mode.
        /// </summary>
        private static void SetPriceHeaderAndFooter(ICommercialService commercialService, IAppSettings appSettings,
            ITextAppComponent textAppComponent, IPrintObject printObject)
        {
            // The region is upper-cased before it is placed into the footnote text.
            string mallRegion = commercialService.GetMallRegion()
                .ToUpper();

            if (appSettings.PriceMode == PriceMode.Default)
            {
                printObject.ListPriceHeader = textAppComponent.GetText("ArticleCatalog.PriceHeader");
                // Default mode passes region as {0} and the agreement as {1}; e.g. region "de" and
                // agreement "A1" give arguments ("DE", "A1") to the agreement variant.
                printObject.PriceFootNote = string.IsNullOrEmpty(appSettings.SpecialPriceAgreement)
                    ? string.Format(textAppComponent.GetText(ListPriceFooter), mallRegion)
                    : string.Format(textAppComponent.GetText(ListPriceFooterSpa), mallRegion,
                        appSettings.SpecialPriceAgreement);
            }
            else
            {
                printObject.ListPriceHeader = textAppComponent.GetText("ArticleCatalog.CustomerPriceHeader");
                // Customer-price mode adds the display company name in front, so arguments are
                // (company, region) or (company, region, agreement).
                printObject.PriceFootNote = string.IsNullOrEmpty(appSettings.SpecialPriceAgreement)
                    ? string.Format(textAppComponent.GetText(CustomerPriceFooter),
                        commercialService.GetDisplayCompanyName(), mallRegion)
                    : string.Format(textAppComponent.GetText(CustomerPriceFooterSpa),
                        commercialService.GetDisplayCompanyName(), mallRegion,
                        appSettings.SpecialPriceAgreement);
            }
        }

        /// <summary>
        /// Entry point for the tree layout; the result is a flat list where each row or group
        /// refers to its parent through ParentId.
        /// </summary>
        public static HierarchicalOrderListPrintObject CreateGroupedTreePrintData(
            List<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>> structuredOrderItems,
            ICollection<HierarchicalOrderItemViewModel> hierarchicalOrderItems, OrderListModernModel model,
            IAppSettings appSettings)
        {
            var isMember = model.CommercialService.IsMember();

            // The tree object is built from the grouped header object, so it carries the same
            // headers and member price texts.
            var printObject =
                new HierarchicalOrderListPrintObject(
                    CreateGroupedPrintObject(model.CommercialService, appSettings, model.LocaleText));

            foreach (var hierarchicalOrderItem in hierarchicalOrderItems)
            {
                // Each hierarchy node becomes a group entry whose Id equals the node's Id;
                // SetParentIds and the child rows rely on this match.
                var groupDataObject = new HierarchicalGroupDataObject
                {
                    Group = GetGroupName(hierarchicalOrderItem.OrderGrouping
                        ,
                        model),
                    GroupedObject = new GroupedObject
                    {
                        Device = hierarchicalOrderItem.OrderGrouping?.Name
                    },
                    Id = hierarchicalOrderItem.Id
                };

                // Finds the item list whose first item's container has this node's Id; when none
                // matches, FirstOrDefault yields a default pair with a null Value and the node
                // gets no rows.
                List<OrderListItem> orderItems = structuredOrderItems
                    .FirstOrDefault(item => item.Value.FirstOrDefault()?.Container.Id == hierarchicalOrderItem.Id)
                    .Value;
                
                if (orderItems != null)
                {
                    List<HierarchicalGroupDataObject> groupDataObjects = orderItems.Select(child =>
                        {
                            var showEanNumbers = model.EditionService.IsSomeEditionEnable && model.EditionService.GetArticleNumberSourceForCurrentEdition() == "EAN als Artikelnummer";

                            // Each row points to its group via ParentId, gets a fresh Id and a raw
                            // Price of unit price times quantity, e.g. 2.5 × 4 = 10, used later
                            // for group totals.
                            return new HierarchicalGroupDataObject
                            {
                                GroupedObject = CreateGroupedObject(child, isMember, model.ProductService,
                                    model.DriveTrainService, model.LocaleAppComponent, model.LocaleText, showEanNumbers,
                                    model),
                                ParentId = groupDataObject.Id,
                                Price = child.SingleUnitPrice * child.OrderQuantity,
                                Id = Guid.NewGuid()
                                    .ToString()
                            };
                        })
                        .ToList();

                    // Rows under a device keep their source order; rows under any other or missing
                    // grouping are sorted by description with ordinal comparison, so upper case
                    // sorts before lower case.
                    if (hierarchicalOrderItem.OrderGrouping?.IsOfType<Device>() != true)
                    {
                        groupDataObjects.Sort((left, right) => string.Compare(left.GroupedObject.Description,
                            right.GroupedObject.Description, StringComparison.Ordinal));
                    }

                    // Rows are added to the list before their own group entry.
                    printObject.GroupDataObjects.AddRange(groupDataObjects);
                }

                printObject.GroupDataObjects.Add(groupDataObject);
            }

            // Order matters: parents are linked before pruning, because pruning decides emptiness
            // from ParentId, and totals are computed only over what survives.
            SetParentIds(hierarchicalOrderItems, printObject);

            RemoveParentsWithoutChildren(printObject);

            if (isMember)
            {
                // Group totals and their price texts are produced only for members; for others the
                // Price values set on rows stay unformatted.
                SetPriceStrings(structuredOrderItems, printObject.GroupDataObjects);
            }

            printObject.HeaderText = model.LocaleText.GetText("Cart");

            AddHeaderLogoBytes(printObject);

            return printObject;
        }

        /// <summary>
        /// Like CreateGroupedObject but without Device, and the article number is always built
        /// without the EAN option.
        /// </summary>
        public static SummarizedObject CreateSummarizedObject(OrderListItem orderItem,
            bool isMember, IProductService productService, IDriveTrainService driveTrainService,
            ILocaleAppComponent localeAppComponent, ITextAppComponent textAppComponent
            , OrderListModernModel model)
        {
            var printObject = new SummarizedObject
            {
                ArticleNumber = model.MlfbFormatterProvider.Get().Format(MlfbExportFormatHelper.GetFullArticleNumber(orderItem,
                    productService, driveTrainService, false)),
                Description = GetArticleDescription(orderItem, productService,
                    driveTrainService, localeAppComponent,model),
                ConfiguredCount = orderItem.ConfiguredQuantity.ToString(CultureInfo.InvariantCulture),
                AllCount = orderItem.OrderQuantity.ToString(CultureInfo.InvariantCulture),
                Quantity =
                    OrderQuantityHelper.CreateExportQuantityText(productService, textAppComponent,
                        orderItem.Mlfb, orderItem.MallOrderQuantity),
                SingleParts = orderItem.OrderQuantity.ToString(CultureInfo.InvariantCulture)
            };

            if (!isMember)
            { return printObject; }

            printObject.ListPrice = GetPriceString(textAppComponent, orderItem, model.PriceMode);

            return printObject;
        }

        /// <summary>
        /// Entry point for the summarized layout: one flat row per order item, plus a total price
        /// for members.
        /// </summary>
        public static SummarizedPrintObject CreateSummarizedPrintData(
            List<OrderListItem> structuredOrderItems,
            ICommercialService commercialService,
            IAppSettings appSettings, ITextAppComponent textAppComponent,
            IProductService productService, IDriveTrainService driveTrainService,
            ILocaleAppComponent localeAppComponent,OrderListModernModel model)
        {
            bool isMember = commercialService.IsMember();
            SummarizedPrintObject printObject = CreateSummarizedPrintObject(commercialService,
                appSettings, textAppComponent);

            foreach (OrderListItem structuredOrderItem in structuredOrderItems)
            {
                SummarizedObject groupedObject = CreateSummarizedObject(structuredOrderItem,
                    isMember, productService, driveTrainService, localeAppComponent, textAppComponent,model);

                printObject.PrintObjects.Add(groupedObject);
            }

            printObject.HeaderText = textAppComponent.GetText("Cart");
            printObject.HeaderLogoBytes = PrintObjectWithSiemensHeader.GetSiemensHeaderBytes();

            if (!isMember)
            { return printObject; }

            // The total is added last and only for members; non-members return before it.
            printObject.SumPrice = GetSumPriceString(textAppComponent, structuredOrderItems);

            return printObject;
        }

        /// <summary>
        /// Same column headers as the grouped layout, but with an all-count header and, for
        /// members, a total price header instead of a group header.
        /// </summary>
        public static SummarizedPrintObject CreateSummarizedPrintObject(ICommercialService commercialService,
            IAppSettings appSettings, ITextAppComponent textAppComponent)
        {
            var printObject = new SummarizedPrintObject
            {
                ArticleNumberHeader = textAppComponent.GetText("CA.AL.Mlfb"),
                DescriptionHeader = textAppComponent.GetText("CA.AL.ArticleText"),
                ConfiguredCountHeader = textAppComponent.GetText("CA.AL.AllArticleCount"),
                AllCountHeader = textAppComponent.GetText("CA.EC.5"),
                QuantityHeader = textAppComponent.GetText("CA.AL.ExportQuantity"),
                SinglePartsHeader = textAppComponent.GetText("CA.AL.Pieces")
            };

            if (!commercialService.IsMember())
            {
                return printObject;
            }

            SetPriceHeaderAndFooter(commercialService, appSettings, textAppComponent, printObject);

            printObject.TotalPriceHeader = textAppComponent.GetText("CA.EC.9");

            return printObject;
        }

        /// <summary>
        /// Returns an empty string for a null item; drive-train items use the model's product text,
        /// others the catalog article text.
        /// </summary>
        public static string GetArticleDescription(OrderListItem orderItem, IProductService productService,
            IDriveTrainService driveTrainService, ILocaleAppComponent localeAppComponent, OrderListModernModel model)
        {
            if (orderItem == null)
            {
                return string.Empty;
            }

            // An item counts as drive-train if its full article number says so or the service
            // recognizes its article number.
            if (orderItem.FullMlfb?.IsDriveTrain == true || driveTrainService.IsDriveTrainMlfb(orderItem.Mlfb))
            {
                return model.GetProductText(orderItem.Mlfb);
            }
            else
            {
                // The device type id is passed along so the text can depend on the device; items
                // outside a device use an empty id.
                Device device = orderItem.Container as Device;
                string deviceTypeId = device != null ? device.DeviceTypeId : string.Empty;

                string text = productService.GetArticleText(orderItem.Mlfb, localeAppComponent.CurrentCulture,
                    deviceTypeId);

                // Replaces each "###;###" marker with a line break; a null or empty text is kept
                // as it is.
                string articleText = string.IsNullOrEmpty(text) ? text : text.Replace("###;###","\n");

                // Any configuration raw string is appended on a new line; if the article text was
                // null the result starts with that line break.
                if (!string.IsNullOrEmpty(orderItem.EcRawString))
                {
                    articleText += Environment.NewLine + orderItem.EcRawString;
                }

                return articleText;
            }
        }

        /// <summary>
        /// Checks run in order: missing price gives the "not found" text, a drive-train item in
        /// default price mode gives "on request", otherwise the unit price is formatted.
        /// </summary>
        private static string GetPriceString(ITextAppComponent textAppComponent, OrderListItem orderItem,
            PriceMode? priceMode)
        {
            if (!orderItem.PriceFound)
            {
                return textAppComponent.GetText(PriceNotFound);
            }

            if (orderItem.FullMlfb?.IsDriveTrain == true && priceMode == PriceMode.Default)
            {
                return textAppComponent.GetText("Order.MasterView.PrizeOnRequest");
            }

            return GetPriceString(textAppComponent, orderItem.SingleUnitPrice, orderItem.Currency);
        }

        private static string GetPriceString(ITextAppComponent textAppComponent, double price, string currency)
        {
            // Zero or negative prices print as "on request" instead of an amount.
            if (price <= double.Epsilon)
            {
                return textAppComponent.GetText("Order.MasterView.PrizeOnRequest");
            }

            return CurrencyHelper.GetDisplayedPrize(currency, price, false, false,false );
        }

        /// <summary>
        /// Sums quantity times unit price over all items, e.g. 2 × 10 + 1 × 5 = 25, and formats it
        /// with the first item's currency; an empty list sums to 0 and yields the "on request"
        /// text.
        /// </summary>
        private static string GetSumPriceString(ITextAppComponent textAppComponent,
            List<OrderListItem> structuredOrderItems)
        {
            double sumPrize =
                structuredOrderItems.Sum(structuredOrderItem =>
                    structuredOrderItem.OrderQuantity * structuredOrderItem.SingleUnitPrice);

            return GetPriceString(textAppComponent, sumPrize, structuredOrderItems.FirstOrDefault()
                ?.Currency);
        }

        /// <summary>
        /// Repeats until a pass removes nothing, because removing an empty group can leave its
        /// parent empty in turn.
        /// </summary>
        private static void RemoveParentsWithoutChildren(
            HierarchicalOrderListPrintObject printObject)
        {
            while (true)
            {
                List<HierarchicalGroupDataObject> itemsToRemove = new List<HierarchicalGroupDataObject>();

                // A labelled group is removed when no entry names it as ParentId.
                itemsToRemove.AddRange(printObject.GroupDataObjects.Where(group =>
                    group.Group != null
                    && printObject.GroupDataObjects.All(otherGroup => otherGroup.ParentId != group.Id)));
                // Entries without a group label are removed only when their row has no Device
                // value; rows built from order items hold a device name or an empty string.
                itemsToRemove.AddRange(printObject.GroupDataObjects.Where(group =>
                    group.Group == null && group.GroupedObject?.Device == null));

                if (itemsToRemove.Count == 0)
                {
                    break;
                }

                itemsToRemove.ForEach(item => printObject.GroupDataObjects.Remove(item));
            }
        }

        /// <summary>
        /// Only entries with no ParentId are visited; item rows already have one, so in practice
        /// this links group entries to the entry of their parent node.
        /// </summary>
        private static void SetParentIds(ICollection<HierarchicalOrderItemViewModel> hierarchicalOrderItems,
            HierarchicalOrderListPrintObject printObject)
        {
            foreach (HierarchicalGroupDataObject printObjectWithoutParent in printObject.GroupDataObjects.Where(x =>
                         x.ParentId == null))
            {
                // First throws if an entry has no matching node; every group entry was created
                // from a node with the same Id, so the match is expected.
                HierarchicalOrderItemViewModel currentSourceId = hierarchicalOrderItems.First(item =>
                    item.Id == printObjectWithoutParent.Id);
                // A node without a parent (a root) leaves ParentId null.
                HierarchicalOrderItemViewModel parentSource = hierarchicalOrderItems.FirstOrDefault(item =>
                    item.Children.Contains(currentSourceId));

                if (parentSource != null)
                {
                    // The parent's entry must be in the print list, otherwise First throws; the
                    // value stored equals the parent node's Id.
                    printObjectWithoutParent.ParentId = printObject.GroupDataObjects
                        .First(group => group.Id == parentSource.Id)
                        .Id;
                }
            }
        }

        private static void SetPriceStrings(
            IEnumerable<KeyValuePair<Tuple<Identifiable, string>, List<OrderListItem>>> structuredOrderItems,
            ICollection<HierarchicalGroupDataObject> groups)
        {
            // repeat while there are groups that can be processed
            while (true)
            {
                // get all groups with their children
                List<IGrouping<HierarchicalGroupDataObject, HierarchicalGroupDataObject>> fullGroups = groups
                    .GroupBy(child => groups.FirstOrDefault(parent => !parent.Price.HasValue && parent.Id == child.ParentId))
                    .ToList();

                // Path group should not be included
                IGrouping<HierarchicalGroupDataObject, HierarchicalGroupDataObject> pathGroup =
                    fullGroups.Find(grouping => grouping.Key == null);

                // Children whose parent is already priced or who have no parent fall under a null
                // key and are dropped here.
                if (pathGroup != null)
                {
                    fullGroups.Remove(pathGroup);
                }

                // All child groups with prices have to be filtered out as well
                List<IGrouping<HierarchicalGroupDataObject, HierarchicalGroupDataObject>> groupCandidates = fullGroups
                    .Where(parent => parent.All(item => item.Price.HasValue)).ToList();

                // break while when no groups where found
                if (!groupCandidates.Any())
                {
                    break;
                }

                // set price of found groups to the sum of child prices
                groupCandidates.ForEach(fullGroup => fullGroup.Key.Price = fullGroup.Sum(item => item.Price));
            }

            // enumerate all items that are leaves in our tree to look for the first item with a price, this gives us the currency
            IEnumerable<OrderListItem> allItems =
                structuredOrderItems.SelectMany(tuple => tuple.Value);
            // The currency for all group totals is taken from the first order item with a
            // non-empty currency.
            string currency = allItems.FirstOrDefault(orderItem => !string.IsNullOrEmpty(orderItem.Currency))
                ?.Currency;

            // Each priced group gets a display price; e.g. a group with rows 10 and 5 gets 15, and
            // its parent with that group and a row of 3 gets 18 in a later pass.
            groups.ForEach(item =>
            {
                if (item.Group == null || !item.Price.HasValue)
                {
                    return;
                }

                // Totals below 0.01 in absolute value get no price text, so zero totals print
                // blank.
                item.GroupPrice = Math.Abs(item.Price.Value) < 0.01
                    ? null
                    : CurrencyHelper.GetDisplayedPrize(currency, item.Price.Value, true, false, false);
            });
        }

        /// <summary>
        /// Display label for a tree grouping; a null grouping gives an empty label, an unknown kind
        /// falls back to its Name.
        /// </summary>
        private static string GetGroupName(OrderGrouping grouping, OrderListModernModel model)
        {
            if (grouping == null)
            {
                return string.Empty;
            }

            if (grouping.IsOfType<ArticleContainer>())
            {
                return GetGroupNameForArticleContainer(grouping.GetTypedContainer<ArticleContainer>(), model);
            }

            if (grouping.IsOfType<Device>())
            {
                return GetGroupNameForDevice(grouping.GetTypedContainer<Device>(), model);
            }

            return grouping.Name;
        }

        private static string GetGroupNameForArticleContainer(ArticleContainer container,
            OrderListModernModel model)
        {
            return model.GetContainerText(container);
        }

        /// <summary>
        /// A device that the drive-train service resolves within the solution graph gets the
        /// model's common drive-train text; other devices use their own name.
        /// </summary>
        private static string GetGroupNameForDevice(Device device, OrderListModernModel model)
        {
            var driveTrain = model.DriveTrainService
                .GetDriveTrain(device, model.SolutionGraph);

            if (driveTrain != null)
            {
                return model.GetDriveTrainDeviceText();
            }

            return device.Name;
        }

        /// <summary>
        /// Same choice as the grouping overload but for a plain Identifiable; a null input returns
        /// null rather than an empty string.
        /// </summary>
        private static string GetGroupName(Identifiable identifiable, OrderListModernModel model)
        {
            if (identifiable is ArticleContainer container)
            {
                return GetGroupNameForArticleContainer(container, model);
            }

            if (identifiable is Device device)
            {
                return GetGroupNameForDevice(device, model);
            }

            return identifiable?.Name;
        }

        #endregion Methods
    }
}
