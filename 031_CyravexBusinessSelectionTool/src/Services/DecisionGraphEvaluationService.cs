/*
 * Evaluates a decision graph of selection groups, categories and options against product
 * properties to narrow a set of catalog ids (device types or articles), to count how many ids a
 * single option would leave, and to build a solution graph from the ids that survive.
 * GetFilteredIdentifiables is the main path: it gathers candidate ids from the graph's device
 * family or family layer, loads only the property columns named by GetFilterProperties, then
 * applies the selected categories one after another. After each category it intersects the running
 * result and shrinks the property list. Within a category, GetResultForCategory combines its
 * options, and GetResultForOption sends each option by type to a spinner, boolean or list filter.
 * The product service is resolved lazily and shared by the instance methods; the public overloads
 * that take a service install it only while none is set.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Shared.Units;

#endregion

namespace Cyravex.Business.SelectionTool.Services
{
    public class DecisionGraphEvaluationService : IDecisionGraphEvaluationService
    {
        #region dont touch names
        /// <summary>
        /// Property keys and type or mode names that are compared against node data and node types,
        /// so their text must match what the graph nodes store.
        /// </summary>
        private const string Multi = "Multi";
        private const string OptionType = "OptionType";
        private const string OR = "OR";
        private const string SelectionCategoryType = "SelectionCategoryType";
        private const string Single = "Single";
        private const string Value = "Value";
        private const string AND = "AND";
        private const string TableColumn = "TableColumn";
        private const string SelectionCategoryString = "SelectionCategory";
        private const string SearchOption = "SearchOption";
        #endregion

        /// <summary>
        /// Stays null until ProductService is first read or until a public overload supplies a
        /// service; after that the same instance serves every later call.
        /// </summary>
        private IProductService _productService;

        private IProductService ProductService
        {
            get
            {
                // On first read the service is taken from the service locator and cached. A
                // service set earlier through an overload wins, because the field is then no
                // longer null.
                return _productService ?? (_productService = Cyravex.ServiceLocation.ServiceLocator.Current.GetInstance<IProductService>());
            }
        }

        /// <summary>
        /// Adds the Value of a sibling option to the given value. The sibling is the first child of
        /// the same category whose SelectionTypeId equals the target id, for example own value 4
        /// plus sibling "2.5" gives 6.5. When no sibling matches, the value comes back unchanged.
        /// The sibling value is parsed with the invariant culture, so "2.5" works and "2,5" does
        /// not. Each child of the category is cast to SelectionOption while searching.
        /// </summary>
        private static double AdditionSelectionOption(IDecisionGraph decisionGraph, double value, string targetSelectionOptionId, SelectionOption selectionOption)
        {
            var selectionCategory = decisionGraph.GetSelectionCategory(selectionOption);
            var siblingOption = decisionGraph.GetNodesFromOutgoingEdges(selectionCategory).FirstOrDefault(o =>
            {
                var candidate = (SelectionOption)o;
                return candidate.SelectionTypeId == targetSelectionOptionId;
            });
            if (siblingOption == null)
                return value;
            var siblingValue = Convert.ToDouble(siblingOption[Value], CultureInfo.InvariantCulture);
            value += siblingValue;
            return value;
        }

        /// <summary>
        /// Two empty or null strings count as equal, and exactly one empty string never matches.
        /// "Equal" compares the upper-cased text, so "10" and "10.0" differ. The other conditions
        /// parse both strings as invariant doubles (NumberStyles.Any) and test the property against
        /// the option, so property "12", option "10", "Bigger" gives true. A failed parse or an
        /// unknown condition gives false.
        /// </summary>
        private static bool AreValueEquals(string propertyValue, string optionValue, string condition = "Equal")
        {
            if (string.IsNullOrEmpty(propertyValue) && string.IsNullOrEmpty(optionValue))
                return true;

            if (string.IsNullOrEmpty(propertyValue) || string.IsNullOrEmpty(optionValue))
                return false;

            if (condition == "Equal")
                return propertyValue.ToUpper() == optionValue.ToUpper();

            double propertyNumber;
            double optionNumber;

            if (!(double.TryParse(propertyValue, NumberStyles.Any, CultureInfo.InvariantCulture, out propertyNumber) && double.TryParse(optionValue, NumberStyles.Any, CultureInfo.InvariantCulture, out optionNumber)))
                return false;

            switch (condition)
            {
                case "BiggerOrEqual":
                    return propertyNumber >= optionNumber;
                case "Bigger":
                    return propertyNumber > optionNumber;
                case "Smaller":
                    return propertyNumber < optionNumber;
                case "SmallerOrEqual":
                    return propertyNumber <= optionNumber;
            }

            return false;
        }

        /// <summary>
        /// Builds a one-project graph from the identifiables that pass the current filter. Returns
        /// null when the root is neither a device family nor a catalog item.
        /// </summary>
        /// <summary>
        /// The caller's product service is used when this service has not resolved one yet.
        /// </summary>
        public ISolutionGraph CreateSubGraph(IDecisionGraph decisionGraph, CultureInfo currentCulture, bool isSingleDeviceType, IProductService productService)
        {
            // ??= keeps a service that is already present; the caller's service only fills an
            // empty field.
            _productService ??= productService;
            return CreateSubGraph(decisionGraph, currentCulture, isSingleDeviceType);
        }

        /// <summary>
        /// The first root node of the graph decides the mode. A device family gives its own name as
        /// the device type. A catalog item gives the name of the family that can be derived from
        /// it, or else its own id. Any other root, or none, returns null before any service call.
        /// </summary>
        public ISolutionGraph CreateSubGraph(IDecisionGraph decisionGraph, CultureInfo currentCulture, bool isSingleDeviceType)
        {
            var deviceFamily = ((DecisionGraph)decisionGraph).RootNodes.FirstOrDefault() as DeviceFamily;
            var deviceFamilyLayer = ((DecisionGraph)decisionGraph).RootNodes.FirstOrDefault() as CatalogItem;
            string subGraphDeviceType;
            if (deviceFamily != null)
                subGraphDeviceType = deviceFamily.Name;
            else if (deviceFamilyLayer != null)
            {
                deviceFamily = CatalogItemHelper.TryGetDeviceFamily(deviceFamilyLayer);
                subGraphDeviceType = (null != deviceFamily) ? deviceFamily.Name : deviceFamilyLayer.Id;
            }
            else
                return null;

            // The article property of the device type chooses between the two build modes below:
            // one device per id, or ids treated as articles and grouped as modules under devices.
            var asdkAsk = ProductService.GetArticlePropertyValue(subGraphDeviceType, "NeedArticleForDeviceCreation");
            var needArticleForDeviceCreation = asdkAsk.AsBool();

            #region CreateSubGraph
            // The ids come from the graph's current selections, so the sub graph reflects exactly
            // what the filter leaves.
            var asd = GetFilteredIdentifiables(decisionGraph, currentCulture);
            // The new graph holds one solution with one project, and every device below is added
            // to that first project.
            var result = SolutionFactory.CreateGraphWithSolutionAndProject("SubGraphSolution", "SubGraphProject");
            var project = result.GetProjects(result.GetSolution()).FirstOrDefault();
            if (!needArticleForDeviceCreation)
            {
                // Each filtered id is passed as both the second and third argument of
                // CreateDevice, which gives one device per id and no modules.
                foreach (var item in asd)
                    result.CreateDevice(project, item, item);
            }
            else
            {

                // In article mode each id is mapped to a device type. Ids for which
                // GetTargetDeviceType finds no type are skipped and are not added to the graph.
                foreach (var item in asd)
                {
                    var deviceType = GetTargetDeviceType(item, isSingleDeviceType, subGraphDeviceType, deviceFamily);

                    if (deviceType == null)
                        continue;

                    // An existing device of the same type is reused, so articles that share a type
                    // become modules of one device. For example, articles A and B of type T1 and C
                    // of type T2 give two devices, with T1 holding two modules.
                    var device = result.GetDevices(project).FirstOrDefault(d => d.DeviceTypeId == deviceType) ?? result.CreateDevice(project, deviceType, deviceType);
                    var module = SolutionFactory.CreateModule(item);
                    // The module takes the order flag of the device it joins.
                    module.IsOrder = device.IsOrder;
                    device.Add(module, result);
                }
            }

            #endregion CreateSubGraph
            return result;
        }

        /// <summary>
        /// Picks one device type for an article id. In single-type mode it is the type equal to
        /// targetDeviceType. With a target family it is the first type whose family name equals
        /// that family's name. Otherwise it is the first type listed. The result is null when
        /// nothing matches, and an empty or null id throws ArgumentNullException.
        /// </summary>
        private string GetTargetDeviceType(string id, bool isSingleDeviceType, string targetDeviceType, DeviceFamily targetDeviceFamily)
        {
            if (string.IsNullOrEmpty(id))
                throw new ArgumentNullException("id");
            string result = null;
            var deviceTypes = ProductService.GetDeviceTypeIdsForArticle(id, EditionsFilterMode.None);
            if (isSingleDeviceType)
            {
                result = deviceTypes.FirstOrDefault(dt => dt == targetDeviceType);
            }
            else if (null != targetDeviceFamily)
            {
                // GetDeviceFamily is called for each candidate type in turn, and the search stops
                // at the first match.
                result = deviceTypes.FirstOrDefault(dt => ProductService.GetDeviceFamily(dt).Name == targetDeviceFamily.Name);
            }
            else
            {
                result = deviceTypes.FirstOrDefault();
            }
            return result;
        }

        /// <summary>
        /// Keeps the ids of property rows in the given column whose numeric value satisfies the
        /// condition. The entered value is on the left, so "BiggerOrEqual" with value 10 keeps
        /// property values up to 10. Rows come back one id per matching row, without removing
        /// duplicates. An unknown condition gives an empty list.
        /// </summary>
        private static List<string> EvaluateSpinnerOption(double value, string valueCondition, string tableColumn, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties)
        {
            switch (valueCondition)
            {
                case "BiggerOrEqual":
                    return filteredProperties.Where(property => property.Key == tableColumn && value >= property.Value.AsDouble()).Select(n => n.Id).ToList();
                case "SmallerOrEqual":
                    return filteredProperties.Where(property => property.Key == tableColumn && value <= property.Value.AsDouble()).Select(n => n.Id).ToList();
                case "SmallerOrEqualOrNull":
                    // With a value of zero the column check is skipped, so every row passes and
                    // the id of every loaded property row is returned. A non-zero value behaves
                    // like "SmallerOrEqual".
                    return filteredProperties.Where(property => (value.IsZero() || (property.Key == tableColumn && value <= property.Value.AsDouble()))).Select(n => n.Id).ToList();
                case "Equal":
                    // The tolerance is double.Epsilon, so in effect only exactly equal values
                    // match, for example 5 and 5.0 but not 5 and 5.0000001.
                    return filteredProperties.Where(property => property.Key == tableColumn && Math.Abs(value - property.Value.AsDouble()) < double.Epsilon).Select(n => n.Id).ToList();
                case "Bigger":
                    return filteredProperties.Where(property => property.Key == tableColumn && value > property.Value.AsDouble()).Select(n => n.Id).ToList();
                case "Smaller":
                    return filteredProperties.Where(property => property.Key == tableColumn && value < property.Value.AsDouble()).Select(n => n.Id).ToList();
            }
            return new List<string>();
        }

        /// <summary>
        /// For every option that carries all three copy-path keys, the Value is copied in place
        /// from the source option that the path names. The path is resolved group, then category,
        /// then option under the graph's device family. The copy happens only when the source
        /// exists and has a non-null Value, and the same graph instance is returned.
        /// </summary>
        public IDecisionGraph ExecuteSelectionOptionCopies(IDecisionGraph decisionGraph)
        {
            foreach (var selectedCategoryItem in decisionGraph.GetSelectionOptions().Where(n => n.ContainsKey("CopySelectionOptionPath.SelectionGroupTypeId") &&
                n.ContainsKey("CopySelectionOptionPath.SelectionCategoryTypeId") &&
                n.ContainsKey("CopySelectionOptionPath.SelectionOptionTypeId")))
            {
                var copiedSelectionGroup = selectedCategoryItem["CopySelectionOptionPath.SelectionGroupTypeId"] as string;
                var copiedSelectionCategory = selectedCategoryItem["CopySelectionOptionPath.SelectionCategoryTypeId"] as string;
                var copiedSelectionOption = selectedCategoryItem["CopySelectionOptionPath.SelectionOptionTypeId"] as string;
                // At each level the first node whose SelectionTypeId equals the stored id is
                // taken.
                var selectionOption = decisionGraph.GetSelectionOptions(decisionGraph.GetSelectionCategories(decisionGraph.GetSelectionGroups(decisionGraph.GetDeviceFamily()).FirstOrDefault(g => g.SelectionTypeId == copiedSelectionGroup)).FirstOrDefault(c => c.SelectionTypeId == copiedSelectionCategory)).FirstOrDefault(o => o.SelectionTypeId == copiedSelectionOption);
                if (null != selectionOption && selectionOption[Value] != null)
                    selectedCategoryItem[Value] = selectionOption[Value] as string;
            }
            return decisionGraph;
        }

        /// <summary>
        /// Counts the ids that would remain if this option were chosen. Property values are loaded
        /// for the given ids in the filter columns only. The option's first incoming node is its
        /// category, and the count method is chosen by the category type ("Multi" or "Single") and,
        /// for "Multi", by the combine mode ("AND" or "OR"). A missing parent, an unknown category
        /// type, or "Multi" with any other mode gives 0.
        /// </summary>
        public int GetCountOfIdentifiablesForOption(IEnumerable<string> identifiables, SelectionOption selectionOption, IDecisionGraph decisionGraph,
            CultureInfo currentCulture)
        {
            var filteredKeys = GetFilterProperties(decisionGraph).ToHashSet();
            // The ids are turned into a list once, so the property service does not enumerate a
            // lazy sequence again.
            var products = identifiables as IList<string> ?? identifiables.ToList();
            var filteredProperties = ProductService.GetPropertiesFromIdentifiables(products, filteredKeys);
            var n2 = decisionGraph.GetNodesFromIncomingEdges(selectionOption).FirstOrDefault();
            if (n2 == null)
                return 0;
            if (n2[SelectionCategoryType] as string == Multi)
            {
                if (n2[OptionType] as string == AND)
                    return GetCountOfResultDeviceForAnd(filteredProperties, selectionOption, n2 as SelectionCategory, decisionGraph, currentCulture);

                if (n2[OptionType] as string == OR)
                    return GetCountOfResultDeviceForOr(filteredProperties, selectionOption, n2 as SelectionCategory, decisionGraph, currentCulture);
            }
            else if (n2[SelectionCategoryType] as string == Single)
                return
                    GetCountOfResultDeviceForSingle(filteredProperties, selectionOption, n2 as SelectionCategory, decisionGraph);
            return 0;
        }

        /// <summary>
        /// The count of <see cref="GetCountOfIdentifiablesForOption"/> over the ids of the catalog items; the caller's
        /// product service is used when this service has not resolved one yet.
        /// </summary>
        public int GetPreviewCountForFilterOption(IEnumerable<ICatalogItem> catalogItems, SelectionOption selectionOption,
            IDecisionGraph decisionGraph, CultureInfo currentCulture, IProductService productService)
        {
            // A service passed in fills the field only when no service has been resolved yet.
            _productService ??= productService;
            // Null items are skipped and repeated ids are counted once.
            var identifiables = catalogItems.Where(item => item != null).Select(item => item.Id).Distinct().ToList();
            return GetCountOfIdentifiablesForOption(identifiables, selectionOption, decisionGraph, currentCulture);
        }

        /// <summary>
        /// The option's matches are intersected with the graph's full current filter result, which
        /// already holds the choices in this category. Under "AND" the count therefore shows how
        /// far this option would narrow the present result.
        /// </summary>
        private int GetCountOfResultDeviceForAnd(IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, SelectionOption selectionOption,
            SelectionCategory selectionCategory, IDecisionGraph decisionGraph, CultureInfo currentCulture)
        {
            var filteredIdentifiables = GetFilteredIdentifiables(decisionGraph, currentCulture).ToList();
            return GetResultForOption(selectionOption, selectionCategory, filteredProperties, decisionGraph).Intersect(filteredIdentifiables).Count();
        }

        /// <summary>
        /// Under "OR" the option widens its category's result. The ids matched by each valued
        /// option of the category are merged by union with the option's own matches, and the union
        /// is then intersected with the current filter result. For example, valued option {1,2},
        /// this option {2,3} and filter {2,3,4} give {2,3}, so the count is 2. An empty filter
        /// result skips the intersection.
        /// </summary>
        private int GetCountOfResultDeviceForOr(IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, SelectionOption selectionOption,
            SelectionCategory selectionCategory, IDecisionGraph iDecGraph, CultureInfo currentCulture)
        {
            var listofSelCgy = new List<SelectionCategory>();

            foreach (var n in iDecGraph.Nodes.Where(n => SelectionOptionTypes.GetAllOptionTypes().Contains(n.Type) && n.ContainsKey(Value)).Select(n => n as SelectionOption))
            {
                SelectionCategory parentCategory;
                if (n.Type != SearchOption)
                    parentCategory = (SelectionCategory)iDecGraph.GetNodesFromIncomingEdges(n).FirstOrDefault(node => node.Type == SelectionCategoryString);
                else
                    parentCategory = new SelectionCategory(string.Empty, SearchOption, string.Empty);
                if (!listofSelCgy.Contains(parentCategory) && parentCategory != selectionCategory)
                    listofSelCgy.Add(parentCategory);
            }
            var filteredIdentifiables = GetFilteredIdentifiables(iDecGraph, currentCulture).ToList();
            var childNodes = iDecGraph.GetNodesFromOutgoingEdges(selectionCategory).Where(n => n.ContainsKey(Value)).ToList();
            var filteredIdentifiablesInner = new List<string>();
            if (childNodes.Count != 0)
                foreach (var item in childNodes)
                    filteredIdentifiablesInner = filteredIdentifiablesInner.Union(GetResultForOption(item as SelectionOption, selectionCategory, filteredProperties, iDecGraph)).ToList();

            // The option's own matches are computed even when it is already among the valued
            // children, and the union removes the overlap.
            var result = GetResultForOption(selectionOption, selectionCategory, filteredProperties,
                iDecGraph);
            if (filteredIdentifiablesInner.Count != 0)
                result = filteredIdentifiablesInner.Union(result).Distinct();

            if (filteredIdentifiables.Count != 0)
                result = result.Intersect(filteredIdentifiables).Distinct();
            return result.Count();
        }

        /// <summary>
        /// A single-choice category replaces its current choice, so the filter is rebuilt from
        /// every other category that has a valued option, leaving this category out. The option's
        /// matches are then intersected with that result. Example: other categories leave {1,2,5}
        /// and the option matches {2,3}, so the count is 1.
        /// </summary>
        private int GetCountOfResultDeviceForSingle(IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, SelectionOption selectionOption,
            SelectionCategory selectionCategory, IDecisionGraph iDecGraph)
        {
            var listofSelCgy = new List<SelectionCategory>();

            // Every option node of a known option type that holds a Value is visited. A search
            // option maps to a fresh category of type SearchOption, and any other option maps to
            // its parent category node.
            foreach (var n in iDecGraph.Nodes.Where(n => SelectionOptionTypes.GetAllOptionTypes().Contains(n.Type) && n.ContainsKey(Value)).Select(n => n as SelectionOption))
            {
                SelectionCategory parentCategory;
                if (n.Type != SearchOption)
                    parentCategory = (SelectionCategory)iDecGraph.GetNodesFromIncomingEdges(n).FirstOrDefault(node => node.Type == SelectionCategoryString);
                else
                    parentCategory = new SelectionCategory(string.Empty, SearchOption, string.Empty);
                if (!listofSelCgy.Contains(parentCategory) && parentCategory != selectionCategory)
                    listofSelCgy.Add(parentCategory);
            }
            // Unlike GetSelectedCategories, this list is not limited to options under groups of
            // type "Filter".
            var filteredIdentifiables = GetFilteredIdentifiablesForSingle(listofSelCgy, iDecGraph,
                filteredProperties).ToList();

            var result = GetResultForOption(selectionOption, selectionCategory, filteredProperties,
                iDecGraph);
            // When the other categories leave nothing, all of the option's matches are counted, so
            // an option with no other selection counts its full match list.
            if (filteredIdentifiables.Count() != 0)
                result = result.Intersect((IEnumerable<string>)filteredIdentifiables).ToList();

            return result.Count();
        }

        /// <summary>
        /// Returns the ids left by the current selections. The candidates come from the device
        /// family when present, otherwise from the family layer, and an empty list is returned when
        /// the graph has neither.
        /// </summary>
        public IEnumerable<string> GetFilteredIdentifiables(IDecisionGraph decisionGraph, CultureInfo currentCulture)
        {
            // Only the columns that some category or option filters on are requested from the
            // product service, which keeps the property rows limited to what the filters read.
            var keyWords = GetFilterProperties(decisionGraph).ToHashSet();
            var currentDeviceFamily = decisionGraph.GetDeviceFamily();
            var currentDeviceFamilyLayer = decisionGraph.GetDeviceFamilyLayer();
            var result = new List<string>();
            bool singleDeviceType;

            IEnumerable<string> list = null;
            SelectionOption searchSelectionOption = null;
            if (null != currentDeviceFamily)
            {
                list = GetIdentifiables(decisionGraph, currentDeviceFamily, out singleDeviceType).Distinct();
                searchSelectionOption = decisionGraph.GetSearchOption(currentDeviceFamily);
            }
            else if (null != currentDeviceFamilyLayer)
            {
                list = GetIdentifiables(decisionGraph, currentDeviceFamilyLayer, currentCulture, out singleDeviceType).Distinct();
                searchSelectionOption = decisionGraph.GetSearchOption(currentDeviceFamilyLayer);
            }
            var selectedCategories =
                GetSelectedCategories(decisionGraph)
                    .ToList();


            if (list == null) return result;

            // The list is materialized because it is narrowed step by step below and reread for
            // every category.
            var filteredProperties = ProductService.GetPropertiesFromIdentifiables(list, keyWords).ToList();

            // Categories are applied in the order found. While the running result is empty, a
            // category's ids replace it; once it is not empty, later category ids are intersected
            // with it.
            if (selectedCategories.Count > 0)
            {
                foreach (var selectedCategoryItem in selectedCategories)
                {
                    if (selectedCategoryItem.SelectionCategoryType == SearchOption)
                    {
                        object value;
                        // The search text matches when the id contains the trimmed text, or when
                        // the localized id text contains the untrimmed text, both compared
                        // upper-cased. For example, "ab" matches the id "XAB1".
                        if (searchSelectionOption.TryGetValue(Value, out value))
                        {
                            var stringValue = (string)value;
                            var filteredIdentifiablesInner = filteredProperties.Where(identifiable =>
                                                                    identifiable.Id.ToUpper().Contains(stringValue.Trim().ToUpper())
                                                                    || ProductService.GetIdText(identifiable.Id, currentCulture).ToUpper().Contains(stringValue.ToUpper())).Select(identifiable => identifiable.Id).Distinct();
                            if (result.Count == 0)
                                result = filteredIdentifiablesInner.ToList();
                            else
                                result = filteredIdentifiablesInner.Intersect(result).ToList();
                            // Property rows of ids that dropped out are removed, so later
                            // categories only see surviving ids; the hash set keeps that lookup
                            // cheap.
                            var idsHash = new HashSet<string>(result);
                            filteredProperties = filteredProperties.Where(filteredAssiProp => idsHash.Contains(filteredAssiProp.Id)).ToList();
                        }
                    }
                    else
                    {
                        var filteredIdentifiablesInner = GetResultForCategory(selectedCategoryItem, filteredProperties, decisionGraph);
                        if (result.Count == 0)
                            result = filteredIdentifiablesInner.ToList();
                        else
                            result = filteredIdentifiablesInner.Intersect(result).ToList();

                        var idsHash = new HashSet<string>(result);
                        filteredProperties = filteredProperties.Where(filteredAssiProp => idsHash.Contains(filteredAssiProp.Id)).ToList();
                    }
                }
            }
            else
            {
                // With no selection, the result is every candidate id that has at least one
                // property row in the filter columns. Candidates without any such row are not
                // included.
                result = filteredProperties.Select(prop => prop.Id).Distinct().ToList();
            }
            return result;
        }

        /// <summary>
        /// Applies the given categories with the same narrowing as GetFilteredIdentifiables, but on
        /// property rows supplied by the caller. The search branch is used only when a search
        /// option is found under the device family, or under the family derived from the family
        /// layer, and there the text is matched only against the id, untrimmed.
        /// </summary>
        private IEnumerable<string> GetFilteredIdentifiablesForSingle(IEnumerable<SelectionCategory> selectedCategories, IDecisionGraph decisionGraph, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties)
        {
            var resultList = new List<string>();
            var deviceFamily = decisionGraph.GetDeviceFamily() ?? CatalogItemHelper.TryGetDeviceFamily(decisionGraph.GetDeviceFamilyLayer());
            var searchOption = null == deviceFamily ? null : decisionGraph.GetSearchOption(deviceFamily);

            if (selectedCategories.Any())
            {
                foreach (var selectedCategoryItem in selectedCategories)
                {
                    if (selectedCategoryItem.SelectionCategoryType == SearchOption && null != searchOption)
                    {
                        object value;
                        if (searchOption.TryGetValue(Value, out value))
                        {
                            var filteredIdentifiablesInner = filteredProperties.Where(devices => devices.Id.ToUpper().Contains(((string)value).ToUpper())).Select(devices => devices.Id).Distinct();
                            if (resultList.Count == 0)
                                resultList = filteredIdentifiablesInner.ToList();
                            else
                                resultList = filteredIdentifiablesInner.Intersect(resultList).ToList();
                            // Rows are narrowed to the ids still in the list, so the next category
                            // filters only what remains.
                            filteredProperties = filteredProperties.Where(filteredAssiProp => resultList.Contains(filteredAssiProp.Id)).ToList();

                        }
                    }
                    else
                    {
                        var filteredIdentifiablesInner = GetResultForCategory(selectedCategoryItem, filteredProperties, decisionGraph);
                        if (resultList.Count == 0)
                            resultList = filteredIdentifiablesInner.ToList();
                        else
                            resultList = filteredIdentifiablesInner.Intersect(resultList).ToList();
                        filteredProperties = filteredProperties.Where(filteredAssiProp => resultList.Contains(filteredAssiProp.Id)).ToList();
                    }
                }
            }
            else
            {
                // With no categories, every id that has a property row is kept, each once.
                resultList = filteredProperties.Select(prop => prop.Id).Distinct().ToList();
            }

            return resultList;
        }

        /// <summary>
        /// Lists the property columns that the filters read, taken from every category under every
        /// group of the family or, failing that, the family layer, whether selected or not. The
        /// list may hold duplicates or nulls, and callers turn it into a hash set. It is empty when
        /// the graph has neither root.
        /// </summary>
        public IEnumerable<string> GetFilterProperties(IDecisionGraph decisionGraph)
        {
            var result = new List<string>();
            var deviceFamily = decisionGraph.GetDeviceFamily();
            var catalogItem = decisionGraph.GetDeviceFamilyLayer();
            IEnumerable<SelectionCategory> listOfCategories = null;
            if (null != deviceFamily)
            {
                listOfCategories =
                    decisionGraph.GetSelectionGroups(deviceFamily).SelectMany(decisionGraph.GetSelectionCategories);
            }
            else if (null != catalogItem)
            {
                listOfCategories =
                    decisionGraph.GetSelectionGroups(catalogItem).SelectMany(decisionGraph.GetSelectionCategories);
            }

            if (listOfCategories == null) return result;

            foreach (var category in listOfCategories)
            {
                // A non-empty column on the category takes precedence, and the category's options
                // are then not examined. Otherwise each option adds its own column and, when
                // present, its additional composite column.
                if (category.ContainsKey(TableColumn) && !string.IsNullOrEmpty(category[TableColumn] as string))
                {
                    result.Add(category[TableColumn] as string);
                }
                else
                {
                    foreach (var option in decisionGraph.GetSelectionOptions(category))
                    {
                        if (option.ContainsKey(TableColumn))
                        {
                            result.Add(option[TableColumn] as string);
                        }
                        if (option.ContainsKey("CompositeValueAdditionalTableColumn"))
                        {
                            result.Add(option["CompositeValueAdditionalTableColumn"] as string);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns device type ids, or the articles of those types when the graph's family has
        /// "ShowArticles" set. That flag is parsed with bool.TryParse, so "True" or "true" enables
        /// it, and a missing or other value leaves it false.
        /// </summary>
        public IEnumerable<string> GetIdentifiables(IDecisionGraph decisionGraph, DeviceFamily currentDeviceFamily, out bool singleDeviceType)
        {
            var deviceFamily = decisionGraph.GetDeviceFamily();
            var showArticles = false;

            if (deviceFamily != null)
            {
                bool.TryParse(deviceFamily["ShowArticles"] as string, out showArticles);
            }

            singleDeviceType = false;
            // The types are fetched for the graph's own device family, while the fallback below
            // uses the name of the family passed in.
            var deviceTypeIds = ProductService.GetDeviceTypeIds(deviceFamily, EditionsFilterMode.Use).ToList();
            // When the service lists no types, or the family is the one matched by
            // IsSpecialDeviceFamily, the list is filled by hand. For that family two fixed type
            // ids are added. Any other family adds its own name as the only type and reports
            // single-type mode to the caller.
            if (!deviceTypeIds.Any<string>() || IsSpecialDeviceFamily(deviceFamily))
            {
                if ("IndustrialControls" == currentDeviceFamily.Name)
                {
                    deviceTypeIds.Add("SimocodeProV");
                    deviceTypeIds.Add("SimocodeProS");
                }
                else
                {
                    deviceTypeIds.Add(currentDeviceFamily.Name);
                    singleDeviceType = true;
                }
            }

            if (!showArticles)
                return deviceTypeIds;

            var articleIds = new List<string>();
            foreach (var id in deviceTypeIds)
            {
                // Types whose "HideInAssistent" property is true add no articles; a missing
                // property counts as not hidden.
                var hideInAssistent = ProductService.GetArticlePropertyValue(id, "HideInAssistent");
                if (null == hideInAssistent || !hideInAssistent.AsBool())
                    articleIds.AddRange(ProductService.GetArticlesForDeviceType(id, true, EditionsFilterMode.Use, true));
            }

            return articleIds;
        }

        /// <summary>
        /// Builds the catalog tree below an item by recursion. Items whose
        /// "CanNotBeCreatedAsDevice" property is true are left out together with their whole
        /// subtree. Children are fetched with the same parentId and the item's own Item, and the
        /// recursion ends where the catalog returns no entries.
        /// </summary>
        public IEnumerable<CatalogItem> GetDeviceTypesStructureFromCatalog(string parentId, CatalogItem parentCatalogItem)
        {
            var result = new List<CatalogItem>();
            foreach (var item in ProductService.GetCatalog(parentId, parentCatalogItem))
            {
                var attributeValue = ProductService.GetArticlePropertyValue(item.Id, "CanNotBeCreatedAsDevice");
                if (null != attributeValue && attributeValue.AsBool())
                    continue;

                item.Children = GetDeviceTypesStructureFromCatalog(parentId, item.Item).OfType<ICatalogItem>().ToList();
                result.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Family-layer version: the candidates are the filtered catalog items held in the graph.
        /// It returns an empty list when the graph has no family layer, and the "ShowArticles" flag
        /// is read from the graph's layer.
        /// </summary>
        public IEnumerable<string> GetIdentifiables(IDecisionGraph decisionGraph, CatalogItem currentDeviceFamilyLayer, CultureInfo currentCulture, out bool singleDeviceType)
        {
            var deviceFamilyLayer = decisionGraph.GetDeviceFamilyLayer();
            singleDeviceType = false;
            if (null == deviceFamilyLayer)
                return new List<string>();

            bool showArticles;
            bool.TryParse(deviceFamilyLayer["ShowArticles"] as string, out showArticles);
            IEnumerable<CatalogItem> filteredCatalogItems;
            // When the graph holds no filtered items yet, the children of the given layer are
            // fetched and added to the graph, so that GetFilteredCatalogItems has entries to
            // return.
            if (!decisionGraph.HasFilteredItem)
            {
                var childNodes = Business.SelectionTool.Model.Helper.CatalogItemHelper.GetChildren(ProductService, currentDeviceFamilyLayer).ToList();
                decisionGraph.Add(childNodes);
            }

            filteredCatalogItems = decisionGraph.GetFilteredCatalogItems().Where(catalogItem => catalogItem.IsArticle || catalogItem.IsDeviceType);
            // Without articles, the device types among the items are returned, minus those whose
            // "HideInAssistent" property is true. With articles, every article id is returned with
            // no hide check, as a lazy query.
            if (!showArticles)
            {
                var deviceTypeIds = filteredCatalogItems.Where(catalogItem => catalogItem.IsDeviceType).Select(catalogItem => catalogItem.Id);
                var articleIds = new List<string>();
                foreach (var id in deviceTypeIds)
                {
                    var hideInAssistent = ProductService.GetArticlePropertyValue(id, "HideInAssistent");
                    if (null == hideInAssistent || !hideInAssistent.AsBool())
                        articleIds.Add(id);
                }
                return articleIds;
            }

            return filteredCatalogItems.Where(catalogItem => catalogItem.IsArticle).Select(catalogItem => catalogItem.Id);
        }

        /// <summary>
        /// Combines the category's valued options. The first option's ids, made distinct, seed the
        /// result. Later options are added by union when the category's mode is "OR" and
        /// intersected otherwise. Example: {1,2} and {2,3} give {1,2,3} under "OR" and {2}
        /// otherwise. A category without valued options gives an empty list.
        /// </summary>
        private static IEnumerable<string> GetResultForCategory(SelectionCategory selectedCategoryItem, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, IDecisionGraph decisionGraph)
        {
            var n2 = decisionGraph.GetNodesFromOutgoingEdges(selectedCategoryItem).Where(n => n.ContainsKey(Value)).Select(n => n as SelectionOption);

            // The rows are materialized once, because every option below scans them again.
            var list = filteredProperties as IList<IdentifiableKeyValuePair<string, string, ValueWithUnit>> ?? filteredProperties.ToList();

            var filteredIdentifiables = new List<string>();
            var counter = 0;
            foreach (var selectedOptionItem in n2)
            {
                var identifiablesForOption = GetResultForOption(selectedOptionItem, selectedCategoryItem, list,
                    decisionGraph);

                if (counter == 0)
                {
                    if (identifiablesForOption != null)
                        filteredIdentifiables = identifiablesForOption.Distinct().ToList();
                }
                else
                {
                    filteredIdentifiables = selectedCategoryItem[OptionType] as string == OR
                        ? filteredIdentifiables.Union(identifiablesForOption).ToList()
                        : filteredIdentifiables.Intersect(identifiablesForOption).ToList();
                }
                counter++;
            }
            return filteredIdentifiables;
        }

        /// <summary>
        /// Option types other than spinner, boolean and list, search options among them, match
        /// nothing here.
        /// </summary>
        private static IEnumerable<string> GetResultForOption(SelectionOption selectionOption, SelectionCategory selectionCategory, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, IDecisionGraph decisionGraph)
        {
            switch (selectionOption.Type)
            {
                case "SpinnerOption":
                    return FilterSpinnerOption(selectionOption, filteredProperties, decisionGraph);
                case "BooleanOption":
                    return FilterBoolOption(selectionOption, selectionCategory, filteredProperties);
                case "ListOption":
                    return FilterListOption((ListOption)selectionOption, selectionCategory, filteredProperties);
                default:
                    return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        ///  Gibt die Ids der somit übrigen Articles zurück deren Property mit dem Key TableColum der SelectionOption
        ///  den Wert TableValue hat.
        /// </summary>
        private static IEnumerable<string> FilterBoolOption(SelectionOption selectionOption, SelectionCategory selectionCategory, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties)
        {
            //if selectionOption.TableColumn == null, see SelectionCategory TableColumn
            var tableColum = string.IsNullOrEmpty(selectionOption.TableColumn)
                ? selectionCategory.TableColumn
                : selectionOption.TableColumn;
            // The column may name several columns separated by ';', and a row in any of them
            // counts. With "A;B" and TableValue "yes", ids whose A or B text equals "YES" match
            // after line breaks are removed and both sides are upper-cased.
            var tableColumns = tableColum.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            var tableValue = selectionOption.TableValue.Replace("\r\n", string.Empty).ToUpper();
            return filteredProperties.Where(property => tableColumns.Contains(property.Key) && (property.Value).ToString().Replace("\r\n", string.Empty).ToUpper() == tableValue).Select(n => n.Id).ToList();
        }

        /// <summary>
        /// The spinner value is parsed with the invariant culture, and a null Value parses as 0.
        /// Only the option's own TableColumn is used, with no fallback to the category column.
        /// </summary>
        private static IEnumerable<string> FilterSpinnerOption(SelectionOption selectionOption, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, IDecisionGraph decisionGraph)
        {
            var y = Convert.ToDouble((selectionOption[Value] as string), CultureInfo.InvariantCulture);
            // Only the "Addition" evaluation changes the value, and any other evaluation type
            // leaves it as entered. Example: entered 3 with a target sibling of 2 filters on 5.
            if (selectionOption.ContainsKey("SelectionOptionEvalution.EvaluationType"))
            {
                var evaluationType = selectionOption["SelectionOptionEvalution.EvaluationType"] as string;
                var id = selectionOption["SelectionOptionEvalution.TargetSelectionOptionTypeId"] as string;
                if ((evaluationType != null) && (id != null))
                {
                    switch (evaluationType)
                    {
                        case "Addition":
                            y = AdditionSelectionOption(decisionGraph, y, id, selectionOption);
                            break;
                    }
                }
            }
            return EvaluateSpinnerOption(y, ((SpinnerOption)selectionOption).ValueCondition, selectionOption.TableColumn, filteredProperties);
        }

        /// <summary>
        /// The condition is checked in a fixed order: inclusive range, outside range, set
        /// membership, then the composite value (which needs both the additional column and the
        /// separator key), and finally a single-value match. The option's column is used, or the
        /// category's column when the option has none.
        /// </summary>
        private static IEnumerable<string> FilterListOption(ListOption selectionListOption, SelectionCategory selectionCategory, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties)
        {
            var toFilterPropertyKey = string.IsNullOrEmpty(selectionListOption.TableColumn)
                ? selectionCategory.TableColumn
                : selectionListOption.TableColumn;

            if ("InRangeInclusive" == selectionListOption.ValueCondition)
            {
                return FilterInRange(selectionListOption, filteredProperties, toFilterPropertyKey);
            }

            if ("OutsideRangeExclusive" == selectionListOption.ValueCondition)
            {
                return FilterOutsideRange(selectionListOption, filteredProperties, toFilterPropertyKey);
            }

            if ("IsIn" == selectionListOption.ValueCondition)
            {
                return FilterIsIn(selectionListOption, filteredProperties, toFilterPropertyKey);
            }

            if (selectionListOption.ContainsKey("CompositeValueAdditionalTableColumn") && selectionListOption.ContainsKey("ValueSeperator"))
            {
                return FilterCompositeValue(selectionListOption, filteredProperties, toFilterPropertyKey, selectionListOption.TargetUnit);
            }

            return FilterSingleValueMatch(filteredProperties, selectionListOption.TargetUnit, toFilterPropertyKey, selectionListOption);
        }

        /// <summary>
        /// Without a target unit, the raw property text is compared using the option's own
        /// condition. With a unit, the property is converted to that unit and compared by text
        /// equality alone, whatever ValueCondition holds.
        /// </summary>
        private static List<string> FilterSingleValueMatch(IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, Unit targetUnit, string toFilterPropertyKey, ListOption listOption)
        {
            if (null == targetUnit)
            {
                return filteredProperties.Where(property => property.Key == toFilterPropertyKey && AreValueEquals(property.Value.ToString(), listOption.Value, listOption.ValueCondition)).Select(n => n.Id).ToList();
            }

            return filteredProperties.Where(property => property.Key == toFilterPropertyKey && AreValueEquals(property.Value.AsUnit(targetUnit).AsString(), listOption.Value)).Select(n => n.Id).ToList();
        }

        /// <summary>
        /// Needs exactly two separated values; any other count gives no ids. An id matches when its
        /// main column equals the first value and its additional column equals the second, both
        /// ignoring case. Example: "M8" and "Steel" match only ids that have both.
        /// </summary>
        private static IEnumerable<string> FilterCompositeValue(SelectionOption selectionOption, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, string toFilterPropertyKey, Unit targetUnit)
        {
            var additionalTableColumn = selectionOption["CompositeValueAdditionalTableColumn"] as string;
            var values = ((ListOption)selectionOption).SeperatedValues;

            if (values.Length != 2)
                return Enumerable.Empty<string>();

            var firstList = new List<string>();
            var secondList = new List<string>();

            firstList =
                filteredProperties.Where(
                    property =>
                    property.Key == toFilterPropertyKey &&
                    property.Value.ToString().ToUpper() == values[0].ToUpper()).Select(n => n.Id).ToList();
            secondList =
                filteredProperties.Where(
                    property =>
                    property.Key == additionalTableColumn &&
                    property.Value.ToString().ToUpper() == values[1].ToUpper()).Select(n => n.Id).ToList();

            return firstList.Intersect(secondList).ToList();
        }

        /// <summary>
        /// Needs exactly two separated values, min then max. An id passes when its min column is at
        /// most min and its max column is at least max. The max column is the additional composite
        /// column when that key exists, otherwise the same column. Example: min 10 and max 20, with
        /// min column 8 and max column 25, passes.
        /// </summary>
        private static IEnumerable<string> FilterOutsideRange(SelectionOption selectionOption, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, string toFilterPropertyKey)
        {
            var values = ((ListOption)selectionOption).SeperatedValues;

            if (values.Count() != 2)
                return Enumerable.Empty<string>();

            var filteredPropertiesList = filteredProperties.ToList();
            var min = values[0];
            var max = values[1];
            var minPropKey = toFilterPropertyKey;
            var maxPropKey = toFilterPropertyKey;
            if (selectionOption.ContainsKey("CompositeValueAdditionalTableColumn"))
            {
                maxPropKey = selectionOption["CompositeValueAdditionalTableColumn"] as string;
            }
            var firstList =
                filteredPropertiesList.Where(property =>
                                        property.Key == minPropKey &&
                                        AreValueEquals(property.Value.ToString(), min, "SmallerOrEqual"))
                    .Select(n => n.Id);

            var secondList =
                filteredPropertiesList.Where(property =>
                                        property.Key == maxPropKey &&
                                        AreValueEquals(property.Value.ToString(), max, "BiggerOrEqual"))
                    .Select(n => n.Id).ToList();
            return firstList.Intersect(secondList).ToList();
        }

        /// <summary>
        /// Keeps ids whose column value lies between the two separated values, both ends included,
        /// compared as numbers. With "10" and "20", the values 15 and 20 pass and 21 fails.
        /// Non-numeric values never pass, and any count of values other than two gives nothing.
        /// </summary>
        private static IEnumerable<string> FilterInRange(SelectionOption selectionOption, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, string toFilterPropertyKey)
        {
            var values = ((ListOption)selectionOption).SeperatedValues;

            if (values.Length != 2)
                return Enumerable.Empty<string>();

            var filteredPropertiesList = filteredProperties.ToList();
            var min = values[0];
            var max = values[1];
            var firstList = filteredPropertiesList.Where(property => property.Key == toFilterPropertyKey && AreValueEquals(property.Value.ToString(), min, "BiggerOrEqual")).Select(n => n.Id);
            var secondList = filteredPropertiesList.Where(property => property.Key == toFilterPropertyKey && AreValueEquals(property.Value.ToString(), max, "SmallerOrEqual")).Select(n => n.Id).ToList();
            return firstList.Intersect(secondList).ToList();
        }

        private static IEnumerable<string> FilterIsIn(ListOption selectionOption, IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> filteredProperties, string toFilterPropertyKey)
        {
            var values = selectionOption.SeperatedValues;

            // Membership is an exact, case-sensitive text comparison against the separated values,
            // with no number parsing.
            return filteredProperties.Where(property => property.Key == toFilterPropertyKey && values.Contains(property.Value.ToString())).Select(n => n.Id).ToList();
        }

        /// <summary>
        /// Collects the categories that have at least one valued option, each once. A search option
        /// always gives a category of type SearchOption. Other options count only when a node above
        /// their parent is a group of type "Filter", so choices in other group types do not narrow
        /// GetFilteredIdentifiables.
        /// </summary>
        private static IEnumerable<SelectionCategory> GetSelectedCategories(IGraph decisionGraph)
        {
            var result = new List<SelectionCategory>();
            foreach (var item in decisionGraph.Nodes.Where(n => SelectionOptionTypes.GetAllOptionTypes().Contains(n.Type) && n.ContainsKey(Value)).Select(n => n as SelectionOption))
            {
                // The option's first incoming node is taken as its parent category, and the nodes
                // above that parent are cast to SelectionGroup for the check.
                var hasFilterGroupParent = decisionGraph.GetNodesFromIncomingEdges(decisionGraph.GetNodesFromIncomingEdges(item).FirstOrDefault()).Any(g => ((SelectionGroup)g).SelectionGroupType == "Filter");
                SelectionCategory parentCategory = null;
                if ((item.Type != SearchOption) & hasFilterGroupParent)
                    parentCategory = (SelectionCategory)decisionGraph.GetNodesFromIncomingEdges(item).FirstOrDefault(node => node.Type == SelectionCategoryString);
                else if (item.Type == SearchOption)
                    parentCategory = new SelectionCategory(string.Empty, SearchOption, string.Empty);


                if (null != parentCategory && !result.Contains(parentCategory))
                    result.Add(parentCategory);
            }

            return result;
        }

        /// <summary>
        /// True only for one fixed family name; GetIdentifiables then supplies fixed type ids for
        /// that family.
        /// </summary>
        private static bool IsSpecialDeviceFamily(DeviceFamily currentDeviceFamily)
        {
            if ("IndustrialControls" == currentDeviceFamily.Name)
            {
                return true;
            }

            return false;
        }
    }
}
