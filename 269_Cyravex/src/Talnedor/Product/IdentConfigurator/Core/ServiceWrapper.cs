/*
 * Builds the lookup tables behind a product configurator that picks a reader, its communication
 * module or a connection type without a module, and then the cables, plugs, accessories, antennas,
 * transponders and info texts that fit that choice. The constructor reads the product data once
 * into dictionaries: article to groups, ordered group pairs to target groups, article and group
 * pairs to texts, and reader to connection types. It also reads a transponder matrix into tag
 * data, reader tuples and matrix entries. Public queries turn an article into its groups, look up
 * group pairs and expand the resulting groups back into articles, often filtering by article group
 * or properties through the product service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Ident;
using Cyravex.ComponentModel;
using Cyravex.Data;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Data;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;
using Cyravex.Windows.Extensions.ComponentOne;
using Cyravex.Windows.Prism.Popup;
using Newtonsoft.Json;
using CoreServiceWrapperBase = Cyravex.Talnedor.Base.UserSelection.Engine.Core.ServiceWrapperBase;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Core
{
    internal class ServiceWrapper : CoreServiceWrapperBase
    {
        /// <summary>
        /// Inverse of the article groups in _data: each article maps to every group that lists it,
        /// so pair lookups can start from article numbers.
        /// </summary>
        private readonly Dictionary<string, ISet<string>> _articleToArticleGroups;

        private readonly IdentData _data;

        /// <summary>
        /// Info texts per single article, read from the ArticleToTexts rows.
        /// </summary>
        private readonly Dictionary<string, IList<string>> _infoTextsForArticle;
        /// <summary>
        /// Info texts per pair of groups; keys always come from CreateGroupTuple, so the order of
        /// the two groups does not matter.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, IList<string>> _infoTextsForGroups;
        /// <summary>
        /// Reader article to the keys of _nonModuleConnectionTypeToSpecialGroupMapping that the
        /// reader supports.
        /// </summary>
        private readonly Dictionary<string, ISet<string>> _nonModuleConnectionTypesForReader;
        /// <summary>
        /// Maps each non-module connection type key, as handed to callers, to the special group
        /// name used as the second group in pair lookups. Keys not in this table make the
        /// non-module queries return nothing.
        /// </summary>
        private readonly Dictionary<string, string> _nonModuleConnectionTypeToSpecialGroupMapping = new Dictionary<string, string>
        {
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232Rs422", "Rs232Rs422"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232", "Rs232"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Rs232Ascii", "Rs232Ascii"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster", "ForeignIoLink"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Ethernet", "Ethernet"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.DirectOrSwitch", "DirectOrSwitch"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Serial", "Serial"},
            {"RfidConfigurator.CommunicationPage.NonModuleConnection.Usb", "Usb"}
        };

        /// <summary>
        /// Per-transponder tag values, kept only for transponders whose five read, write and memory
        /// values are all nonzero.
        /// </summary>
        private readonly IEnumerable<TagData> _tagData;
        private readonly IEnumerable<TransponderReaderMatrixEntry> _transponderReaderMatrixEntries;
        private readonly IEnumerable<TransponderReaderTuple> _transponderReaderTuples;

        /// <summary>
        /// Group pair to accessory groups, read from the GroupsToAccessoryGroups rows.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, ISet<string>> _twoGroupsToListOfAccessoryGroupsMapping;
        /// <summary>
        /// Group pair to related groups, read from the GroupsToGroups rows; most pair queries read
        /// this table.
        /// </summary>
        private readonly Dictionary<Tuple<string, string>, ISet<string>> _twoGroupsToListOfGroupsMapping;
        /// <summary>
        /// Static, so the matrix is read from the product service once and then shared by every
        /// instance, whichever product service those later instances get.
        /// </summary>
        private static IReadOnlyList<IdentDataRaw> _dataMatrix;

        public ServiceWrapper(IProductService productService, ILocaleAppComponent localeAppComponent,
            ITextAppComponent textAppComponent, IPopupService popupService, ISolutionGraph solutionGraph,
            Device device, IChangeTrackingService changeTrackingService, ICommercialService commercialService,
            IInfoWaitingPopUpService waitingPopUpService, IDialogService dialogService,
            IUserSelectionService userSelectionService, IAccessoryTypeService accessoryTypeService,
            IXmlResourceService xmlResourceService)
        {
            // ProductService must be assigned before GetDataMatrix and the Create methods run,
            // because they read through it.
            ProductService = productService;
            LocaleAppComponent = localeAppComponent;
            TextAppComponent = textAppComponent;
            PopupService = popupService;
            GlobalSolutionGraph = solutionGraph;
            CurrentDevice = device;
            ChangeTrackingService = changeTrackingService;
            CommercialService = commercialService;
            WaitingPopUpService = waitingPopUpService;
            DialogService = dialogService;
            UserSelectionService = userSelectionService;
            AccessoryTypeService = accessoryTypeService;
            // _data must exist first: every table built below reads its rows and article groups.
            _data = new IdentData(productService);
            // Uses GetArticlesForGroup, which reads _data. It can run here because the connection
            // type mapping is a field initializer and is already filled.
            _nonModuleConnectionTypesForReader = CreateNonModuleConnectionTypesMappings();
            _articleToArticleGroups = CreateArticlesToArticleGroups();
            _twoGroupsToListOfGroupsMapping = CreateTwoGroupsToListOfGroupsMapping("GroupsToGroups");
            _infoTextsForArticle = CreateInfoTextsForArticle();
            _infoTextsForGroups = CreateInfoTextsForGroups();
            // Built with the same method as the groups table, but from the GroupsToAccessoryGroups
            // rows.
            _twoGroupsToListOfAccessoryGroupsMapping = CreateTwoGroupsToListOfGroupsMapping("GroupsToAccessoryGroups");
            var dataMatrix = GetDataMatrix();
            // Each result is materialized with ToList so that the lazy iterators, including the
            // JSON parsing in GetTransponderData, run once here and not on every query.
            _transponderReaderTuples = GetTransponderReaderTuples(dataMatrix).ToList();
            _transponderReaderMatrixEntries = GetTransponderReaderMatrixEntries(dataMatrix).ToList();
            _tagData = CreateTagData(dataMatrix).ToList();
            ContextSpecificMapping = new ContextSpecificMapping(xmlResourceService, productService);
        }

        /// <summary>
        /// Returns the cached matrix if present. Otherwise it concatenates the RF200/RF300 matrix
        /// and the RF600 matrix, in that order, and caches the result.
        /// </summary>
        private IReadOnlyList<IdentDataRaw> GetDataMatrix()
        {
            if (_dataMatrix != null)
            {
                return _dataMatrix;
            }

            var transponderData =
                GetTransponderData(ProductService.GetIdentData(IdentDataTypes.MatrixRf200Rf300));
            var ultraHighFrequencyTransponderData =
                GetTransponderData(ProductService.GetIdentData(IdentDataTypes.MatrixRf600));

            var result = new List<IdentDataRaw>();
            result.AddRange(transponderData);
            result.AddRange(ultraHighFrequencyTransponderData);
            _dataMatrix = result;
            return _dataMatrix;
        }

        public IAccessoryTypeService AccessoryTypeService { get; set; }

        public IChangeTrackingService ChangeTrackingService { get; set; }

        public ICommercialService CommercialService { get; set; }

        /// <summary>
        /// Set only in the constructor; it supplies context-based cable articles for
        /// HasConnectionCableSelection.
        /// </summary>
        public ContextSpecificMapping ContextSpecificMapping { get; }

        public Device CurrentDevice { get; set; }

        public IDialogService DialogService { get; set; }

        public IUserSelectionService UserSelectionService { get; set; }

        public IInfoWaitingPopUpService WaitingPopUpService { get; set; }

        /// <summary>
        /// Walks each group's article list and adds the group to that article's set. An article
        /// listed by two groups, say A and B, ends up mapped to {A, B}, and duplicates within a
        /// group collapse in the HashSet.
        /// </summary>
        private Dictionary<string, ISet<string>> CreateArticlesToArticleGroups()
        {
            var articlesToArticleGroups = new Dictionary<string, ISet<string>>();
            foreach (var articleGroup in _data.ArticleGroups)
            {
                foreach (var mlfb in articleGroup.Value)
                {
                    if (!articlesToArticleGroups.ContainsKey(mlfb))
                    {
                        articlesToArticleGroups.Add(mlfb, new HashSet<string>());
                    }

                    articlesToArticleGroups[mlfb].Add(articleGroup.Key);
                }
            }

            return articlesToArticleGroups;
        }

        /// <summary>
        /// Sorts the two names so both orders give the same key. ("Usb", "GroupA") and ("GroupA",
        /// "Usb") both become ("GroupA", "Usb"), the way the tables are built and queried.
        /// </summary>
        private static Tuple<string, string> CreateGroupTuple(string group1, string group2) {
	        var orderedGroups = new [] {group1, group2}.OrderBy(m => m).ToArray();
            return Tuple.Create(orderedGroups[0], orderedGroups[1]);
        }

        /// <summary>
        /// Each row holds the article in cell 1 and its texts from cell 3 onward. AddEntries files
        /// them under that article.
        /// </summary>
        private Dictionary<string, IList<string>> CreateInfoTextsForArticle()
        {
            var infoTextsForArticle = new Dictionary<string, IList<string>>();
            foreach (var dataRow in _data.GetRows(IdentDataTypes.MappingForSingleKey, "ArticleToTexts", 2))
            {
                var cells = _data.GetCells(dataRow, true).ToList();
                var mlfb = cells[1];
                _data.AddEntries(infoTextsForArticle, mlfb, cells.Skip(2));
            }

            return infoTextsForArticle;
        }

        /// <summary>
        /// Cells 1 and 2 hold the two groups, normalized into one key, and the texts follow from
        /// cell 3 onward.
        /// </summary>
        private Dictionary<Tuple<string, string>, IList<string>> CreateInfoTextsForGroups()
        {
            var infoTextsForGroups = new Dictionary<Tuple<string, string>, IList<string>>();
            foreach (var dataRow in _data.GetRows(IdentDataTypes.MappingForTwoKeys, "GroupsToTexts", 3))
            {
                var cells = _data.GetCells(dataRow, true).ToList();
                var group1 = cells[1];
                var group2 = cells[2];
                var groups = CreateGroupTuple(group1, group2);
                _data.AddEntries(infoTextsForGroups, groups, cells.Skip(3));
            }

            return infoTextsForGroups;
        }

        /// <summary>
        /// For each GroupToGroups row, cell 1 names a group. The later cells that appear in
        /// IdentData.SpecialGroupsList are turned back into connection type keys through the
        /// mapping table, and those keys are added to every article of the group.
        /// </summary>
        private Dictionary<string, ISet<string>> CreateNonModuleConnectionTypesMappings()
        {
            var articledsToAvailableNonModuleConnectionType = new Dictionary<string, ISet<string>>();
            foreach (var dataRow in _data.GetRows(IdentDataTypes.MappingForSingleKey, "GroupToGroups", 2))
            {
                var cells = _data.GetCells(dataRow, true).ToList();
                var articles = GetArticlesForGroup(cells[1]);
                // Keeps only the cells that are special groups. Other group names in the row do
                // not produce connection types.
                var specialGroups = cells.Skip(2).Where(cell => IdentData.SpecialGroupsList.Contains(cell)).ToList();
                // Reverse lookup by value. A row listing "Ethernet" and "Usb" yields the Ethernet
                // and Usb connection keys; a special group with no entry in the table yields
                // nothing.
                var valueSpecialGroups = 
                    _nonModuleConnectionTypeToSpecialGroupMapping.Where(pair => specialGroups.Contains(pair.Value))
                        .Select(pair => pair.Key).ToList();
                foreach (var article in articles)
                {
                    _data.AddEntries(articledsToAvailableNonModuleConnectionType, article, valueSpecialGroups);
                }
            }

            return articledsToAvailableNonModuleConnectionType;
        }

        /// <summary>
        /// Lazy iterator that emits one TagData per complete transponder entry of each matrix row,
        /// carrying the row's reader and antenna articles and the transponder article from the
        /// dictionary key.
        /// </summary>
        private static IEnumerable<TagData> CreateTagData(IEnumerable<IdentDataRaw> identDatas)
        {
            foreach (var identData in identDatas)
            {
                foreach (var keyValuePair in identData.TransponderDict.Where(TransponderHasCompleteValues))
                {
                    yield return new TagData(keyValuePair.Value.Krd, 
                        keyValuePair.Value.TbyteRd, keyValuePair.Value.Kwr,
                        keyValuePair.Value.TbyteWr, 
                        keyValuePair.Value.MemSize, identData.ReaderMlfb,
                        identData.AntennaMlfb, keyValuePair.Key);
                }
            }
        }

        /// <summary>
        /// An entry counts as complete only when Krd, TbyteRd, Kwr, TbyteWr and MemSize are all
        /// nonzero. An entry with MemSize 0, for example when the memory property is missing,
        /// yields no TagData.
        /// </summary>
        private static bool TransponderHasCompleteValues(KeyValuePair<string, TransponderData> transponderData)
        {
            var krdComplete = transponderData.Value.Krd != 0;
            var tByteRdComplete = transponderData.Value.TbyteRd != 0;
            var tKwrComplete = transponderData.Value.Kwr != 0;
            var tByteWrComplete = transponderData.Value.TbyteWr != 0;
            var memSizeComplete = transponderData.Value.MemSize != 0;
            return krdComplete && tByteRdComplete && tKwrComplete && tByteWrComplete && memSizeComplete;
        }

        /// <summary>
        /// Shared by both group pair tables: cells 1 and 2 form the normalized key and every later
        /// cell is added as a target group.
        /// </summary>
        private Dictionary<Tuple<string, string>, ISet<string>> CreateTwoGroupsToListOfGroupsMapping(
            string rowIdentifier)
        {
            var twoGroupsToListOfGroupsMapping = new Dictionary<Tuple<string, string>, ISet<string>>();
            foreach (var dataRow in _data.GetRows(IdentDataTypes.MappingForTwoKeys, rowIdentifier, 3))
            {
                var cells = _data.GetCells(dataRow, true).ToList();
                var groups = CreateGroupTuple(cells[1], cells[2]);
                _data.AddEntries(twoGroupsToListOfGroupsMapping, groups, cells.Skip(3));
            }

            return twoGroupsToListOfGroupsMapping;
        }

        /// <summary>
        /// Articles linked to this article that are also members of IdentAccessory.
        /// </summary>
        public IEnumerable<string> GetAccessories(string mlfb)
        {
            return GetArticlesOfArticleGroupForSingleArticle(mlfb, "IdentAccessory");
        }

        /// <summary>
        /// Union of the connection types of all readers, with duplicates removed.
        /// </summary>
        public IEnumerable<string> GetAllNonModuleConnectionTypes()
        {
            return _nonModuleConnectionTypesForReader.Values.SelectMany(item => item).Distinct();
        }

        /// <summary>
        /// Readers come from the tuples list, so only transponder entries with a nonzero SaMin or
        /// SaMax contribute antennas, and rows without an antenna are skipped.
        /// </summary>
        public IEnumerable<string> GetAntennasForReader(string readerMlfb)
        {
            return _transponderReaderTuples.Where(t => t.ReaderMlfb == readerMlfb && t.AntennaMlfb != null).Select(t => t.AntennaMlfb).Distinct();
        }

        public IEnumerable<string> GetArticleGroupMembers(string deviceType, string groupName)
        {
            return ProductService.GetArticleGroupMembers(deviceType, EditionsFilterMode.Use, groupName);
        }

        public IEnumerable<string> GetArticlesForGroup(string groupName)
        {
            return _data.GetArticlesForGroup(groupName);
        }

        public IEnumerable<string> GetArticlesForSingleArticle(string singleArticle)
        {
            return _data.GetArticlesForSingleArticle(singleArticle);
        }

        /// <summary>
        /// Returns nothing unless both articles belong to at least one group. Otherwise it tries
        /// every pairing of their groups: with the first in {A, B} and the second in {C}, it looks
        /// up (A, C) and (B, C) in the given table and merges the articles without duplicates.
        /// </summary>
        private IEnumerable<string> GetArticlesForTwoArticles(string mlfb1, string mlfb2,
            Dictionary<Tuple<string, string>, ISet<string>> twoGroupMapping)
        {
            if (!_articleToArticleGroups.ContainsKey(mlfb1) || !_articleToArticleGroups.ContainsKey(mlfb2))
            {
                return Enumerable.Empty<string>();
            }

            var firstGroups = _articleToArticleGroups[mlfb1];
            var secondGroups = _articleToArticleGroups[mlfb2];
            return firstGroups.SelectMany(group1 => secondGroups.Select(group2 => (Group1: group1, Group2: group2))).
                SelectMany(groupPair => GetArticlesForTwoGroups(twoGroupMapping, groupPair.Group1, groupPair.Group2)).Distinct();
        }

        /// <summary>
        /// Gathers the target groups of every pair in the groups table that contains any group of
        /// this article, whatever the other group is, and then expands them to articles. Articles
        /// are not deduplicated, so one that sits in two target groups is returned twice.
        /// </summary>
        public IEnumerable<string> GetArticlesForOneArticleAndAnyOther(string mlfb)
        {
            if (!_articleToArticleGroups.ContainsKey(mlfb))
            {
                return Enumerable.Empty<string>();
            }

            var firstGroups = _articleToArticleGroups[mlfb];
            var secondGroupsSet = new HashSet<string>();
            foreach (var firstGroup in firstGroups)
            {
                foreach (var keyValuePair in _twoGroupsToListOfGroupsMapping)
                {
                    if (keyValuePair.Key.Item1 == firstGroup || keyValuePair.Key.Item2 == firstGroup)
                    {
                        secondGroupsSet.UnionWith(keyValuePair.Value);
                    }
                }
            }

            return secondGroupsSet.Where(g => _data.ArticleGroups.ContainsKey(g))
                                  .SelectMany(g => _data.ArticleGroups[g]);
        }

        /// <summary>
        /// Lazy. Target groups absent from _data.ArticleGroups are skipped silently, and a pair
        /// with no entry yields an empty sequence.
        /// </summary>
        private IEnumerable<string> GetArticlesForTwoGroups(Dictionary<Tuple<string, string>, ISet<string>> mapping,
            string group1, string group2)
        {
            var groups = CreateGroupTuple(group1, group2);
            if (!mapping.ContainsKey(groups))
            {
                yield break;
            }

            var listOfGroups = mapping[groups];
            foreach (var group in listOfGroups)
            {
                if (_data.ArticleGroups.ContainsKey(group))
                {
                    foreach (var articleInGroup in _data.ArticleGroups[group])
                    {
                        yield return articleInGroup;
                    }
                }
            }
        }

        /// <summary>
        /// Filters the single-article relations from _data down to one article group, each check a
        /// product service call.
        /// </summary>
        public IEnumerable<string> GetArticlesOfArticleGroupForSingleArticle(string mlfb, string articleGroup)
        {
            return GetArticlesForSingleArticle(mlfb).Where(article => IsMemberOfArticleGroup(article, articleGroup));
        }

        public bool GetBoolPropertyValue(string mlfb, string propertyName)
        {
            return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsBool();
        }

        /// <summary>
        /// Keeps cables whose Preassambled property equals the flag, so false returns the
        /// unassembled ones.
        /// </summary>
        public IEnumerable<string> GetCablesForArticle(string mlfb, string cableArticleGroup, bool preassembled)
        {
            return GetArticlesOfArticleGroupForSingleArticle(mlfb, cableArticleGroup)
                .Where(cableMlfb => GetBoolPropertyValue(cableMlfb, "Preassambled") == preassembled);
        }

        public IEnumerable<string> GetCommunicationModuleMlfbs(string readerMlfb)
        {
            return _data.GetCommunicationModuleMlfbs(readerMlfb);
        }

        public IEnumerable<string> GetConnectionBlocks(string communicationModuleMlfb)
        {
            return GetArticlesForSingleArticle(communicationModuleMlfb).Where(IsConnectionBlock);
        }

        /// <summary>
        /// Candidates come from the reader/module group pairs in the groups table, restricted to
        /// the CommunicationCableAccessory group.
        /// </summary>
        public IEnumerable<string> GetConnectionCableAccessories(string readerMlfb, string communicationMlfb)
        {
            return GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationMlfb, "CommunicationCableAccessory");
        }

        /// <summary>
        /// Candidates come from the reader/module group pairs, restricted to CommunicationPlug, and
        /// CableFilters can remove them.
        /// </summary>
        public IEnumerable<string> GetConnectionCablePlugs(string readerMlfb, string communicationMlfb)
        {
            return GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationMlfb, "CommunicationPlug")
                .Where(
                    mlfb => !CableFilters.IsNotAllowedAsConnectionCablePlug(ProductService, communicationMlfb));
        }

        public double GetDoublePropertyValue(string mlfb, string propertyName)
        {
            return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsDouble();
        }

        /// <summary>
        /// The catalog has one root node, so a single synthetic root item starts the walk.
        /// </summary>
        private IEnumerable<string> GetFlatCatalog(string deviceType)
        {
            var catalogItem = new CatalogItem("IdentificationSystems", string.Empty, null,
                                              null, null, true)
                {Position = "0"}; //The IdentConfigurator has only one root node
            return GetFlatCatalog(deviceType, catalogItem);
        }

        /// <summary>
        /// Depth-first walk: the articles at each level come before the contents of its folders, in
        /// catalog order. Folder recursion runs lazily when the result is enumerated.
        /// </summary>
        private IEnumerable<string> GetFlatCatalog(string deviceType, CatalogItem parentCatalogItem)
        {
            var children = ProductService.GetCatalog(deviceType, parentCatalogItem).ToList();
            var ownArticles = children.Where(catalogItem => catalogItem.IsArticle)
                                      .Select(catalogItem => catalogItem.Id);
            var folders = children.Where(catalogItem => !catalogItem.IsArticle).SelectMany(
                folder => GetFlatCatalog(deviceType, folder));
            return ownArticles.Concat(folders);
        }

        /// <summary>
        /// Returns the article's group set, or an empty sequence for an unknown article.
        /// </summary>
        private IEnumerable<string> GetGroupsForArticle(string mlfb)
        {
            if (_articleToArticleGroups.ContainsKey(mlfb))
            {
                var groups = _articleToArticleGroups[mlfb];
                return groups;
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Lazy. It yields the reader's texts, then the module's texts, then the texts of every
        /// pair of reader group and module group. Texts are not deduplicated, so one text reached
        /// in two ways appears twice.
        /// </summary>
        public IEnumerable<string> GetInfoTextsWithCommunicationModule(string readerMlfb, string communicationModuleMlfb)
        {
            foreach (var text in GetTextsForSingleArticle(readerMlfb))
            {
                yield return text;
            }

            foreach (var text in GetTextsForSingleArticle(communicationModuleMlfb))
            {
                yield return text;
            }

            var readerGroups = GetGroupsForArticle(readerMlfb);
            var communicationGroups = GetGroupsForArticle(communicationModuleMlfb);
            var allGroupPairs = readerGroups.SelectMany(readerGroup => communicationGroups.Select(
                communicationGroup => new { readerGroup, communicationGroup }));
            foreach (var text in allGroupPairs.SelectMany(pair => GetTextsForTwoGroups(pair.readerGroup, pair.communicationGroup)))
            {
                yield return text;
            }
        }

        /// <summary>
        /// The reader's own texts are always yielded first. The group texts for the connection type
        /// follow only when the type has a special group; an unknown type stops after the reader
        /// texts.
        /// </summary>
        public IEnumerable<string> GetInfoTextsWithoutCommunicationModule(string readerMlfb,
                                                                          string nonModuleConnectionType)
        {
            foreach (var text in GetTextsForSingleArticle(readerMlfb))
            {
                yield return text;
            }

            var readerGroups = GetGroupsForArticle(readerMlfb);
            if (!_nonModuleConnectionTypeToSpecialGroupMapping.TryGetValue(nonModuleConnectionType,
                                                                           out var specialGroup))
            {
                yield break;
            }

            foreach (var text in readerGroups.SelectMany(readerGroup => GetTextsForTwoGroups(readerGroup, specialGroup)))
            {
                yield return text;
            }
        }

        public int GetIntPropertyValue(string mlfb, string propertyName)
        {
            return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsInt();
        }

        public IEnumerable<string> GetMembersOfArticleGroup(string deviceType, string groupName)
        {
            return ProductService.GetArticleGroupMembers(deviceType, EditionsFilterMode.Use, groupName);
        }


        /// <summary>
        /// Pairs every reader group with the connection type's special group in the groups table,
        /// then returns distinct articles sorted by string order. Unknown connection types give an
        /// empty result.
        /// </summary>
        public IEnumerable<string> GetNonModuleArticles(string readerMlfb, string nonModuleConnectionType)
        {
            if (!_nonModuleConnectionTypeToSpecialGroupMapping.TryGetValue(nonModuleConnectionType,
                                                                           out var specialGroup))
            {
                return Enumerable.Empty<string>();
            }

            var readerGroups = GetGroupsForArticle(readerMlfb);

            return readerGroups.SelectMany(
                                   readerGroup =>
                                       GetArticlesForTwoGroups(_twoGroupsToListOfGroupsMapping, readerGroup, specialGroup))
                               .Distinct().OrderBy(mlfb => mlfb);
        }

        /// <summary>
        /// A null or empty reader returns the connection types of all readers without removing
        /// duplicates, unlike GetAllNonModuleConnectionTypes. An unknown reader returns an empty
        /// sequence.
        /// </summary>
        public IEnumerable<string> GetNonModuleConnectionTypes(string readerMlfb)
        {
            if (string.IsNullOrEmpty(readerMlfb))
            {
                return _nonModuleConnectionTypesForReader.Values.SelectMany(item => item);
            }

            if (_nonModuleConnectionTypesForReader.ContainsKey(readerMlfb))
            {
                var result = _nonModuleConnectionTypesForReader[readerMlfb];
                return result;
            }

            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Cables from the reader/module group pairs in the CommunicationCable group that have
        /// Preassambled set, minus those CableFilters rejects.
        /// </summary>
        public IEnumerable<string> GetPreassembledConnectionCables(string readerMlfb, string communicationMlfb)
        {
            return
                GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationMlfb, "CommunicationCable")
                    .Where(mlfb => GetBoolPropertyValue(mlfb, "Preassambled")).Where(
                        mlfb =>
                            !CableFilters.IsNotAllowedAsConnectionCable(ProductService, mlfb,
                                                                        communicationMlfb));
        }

        /// <summary>
        /// The same pair expansion as the cable queries, but using the accessory groups table.
        /// </summary>
        public IEnumerable<string> GetReaderAccessoriesForCommunicationModule(string readerMlfb,
            string communicationMlfb)
        {
            return GetArticlesForTwoArticles(readerMlfb, communicationMlfb, _twoGroupsToListOfAccessoryGroupsMapping);
        }

        /// <summary>
        /// Pairs every reader group with the connection type's special group in the accessory
        /// groups table. Unknown types return nothing.
        /// </summary>
        public IEnumerable<string> GetReaderAccessoriesForNonModuleConnection(string readerMlfb,
                                                                              string nonModuleConnectionType)
        {
            if (!_nonModuleConnectionTypeToSpecialGroupMapping.TryGetValue(nonModuleConnectionType,
                                                                           out var specialGroup))
            {
                return Enumerable.Empty<string>();
            }

            var readerGroups = GetGroupsForArticle(readerMlfb);
            return
                readerGroups.SelectMany(
                                readerGroup =>
                                    GetArticlesForTwoGroups(_twoGroupsToListOfAccessoryGroupsMapping, readerGroup,
                                                            specialGroup))
                            .Distinct();
        }

        public string GetStringPropertyValue(string mlfb, string propertyName)
        {
            return ProductService.GetArticlePropertyValue(mlfb, propertyName).AsString();
        }

        /// <summary>
        /// Linear search for an exact reader, antenna and transponder triple. It returns the
        /// default value when no complete tag entry matches, for example when the antenna differs
        /// or is null on one side only.
        /// </summary>
        public TagData GetTagData(string readerMlfb, string antennaMlfb, string transponderMlfb)
        {
            return _tagData.FirstOrDefault(td =>
                td.ReaderMlfb == readerMlfb && td.AntennaMlfb == antennaMlfb && td.TransponderMlfb == transponderMlfb);
        }

        /// <summary>
        /// Returns the stored text list, or an empty sequence for an article without texts.
        /// </summary>
        private IEnumerable<string> GetTextsForSingleArticle(string singleArticle)
        {
            if (!_infoTextsForArticle.ContainsKey(singleArticle))
            {
                return Enumerable.Empty<string>();
            }

            var result = _infoTextsForArticle[singleArticle];
            return result;
        }

        /// <summary>
        /// Normalizes the pair first, since the texts table was filled with normalized keys.
        /// </summary>
        private IEnumerable<string> GetTextsForTwoGroups(string group1, string group2)
        {
            var groups = CreateGroupTuple(group1, group2);
            if (!_infoTextsForGroups.ContainsKey(groups))
            {
                yield break;
            }

            foreach (var text in _infoTextsForGroups[groups])
            {
                yield return text;
            }
        }

        /// <summary>
        /// Skips the table's first row. In each other row, cells 0 and 1 feed IdentDataRaw, with a
        /// blank cell 1 passed as null, and every later cell is a JSON transponder record.
        /// </summary>
        private IEnumerable<IdentDataRaw> GetTransponderData(DataTable table)
        {
            foreach (var row in table.Rows.ToList().Skip(1))
            {
                var transponderName = row.ItemArray[0].ToString();
                var tag = row.ItemArray[1].ToString();
                var entry = new IdentDataRaw(transponderName, string.IsNullOrWhiteSpace(tag) ? null : tag);
                foreach (var transponderDataJson in row.ItemArray.ToList().Skip(2))
                {
                    // A cell that deserializes to null is ignored. Each kept record gets its
                    // memory size from a product property, which TransponderHasCompleteValues then
                    // requires to be nonzero.
                    var transponderData = JsonConvert.DeserializeObject<TransponderData>((string)transponderDataJson);
                    if (transponderData != null)
                    {
                        transponderData.MemSize = ProductService.GetPropertyValueById(transponderData.Mlfb, "PMD_ABV966_001_000", true)
                            .AsInt();

                        entry.TransponderDict.Add(transponderData.Mlfb, transponderData);
                    }
                }

                yield return entry;
            }
        }

        public IEnumerable<TransponderReaderMatrixEntry> GetTransponderReaderMatrix()
        {
            return _transponderReaderMatrixEntries;
        }

        /// <summary>
        /// Emits one matrix entry per transponder whose Lx is nonzero, carrying its Sg and Lx
        /// values. Entries with Lx 0 are left out of the matrix.
        /// </summary>
        private static IEnumerable<TransponderReaderMatrixEntry> GetTransponderReaderMatrixEntries(
            IEnumerable<IdentDataRaw> identDatas)
        {
            foreach (var identData in identDatas)
            {
                foreach (var td in identData.TransponderDict.Where(td => td.Value.Lx != 0))
                {
                    yield return new TransponderReaderMatrixEntry(identData.ReaderMlfb!, identData.AntennaMlfb,
                        td.Key) {Sg = td.Value.Sg, Lx = td.Value.Lx};
                }
            }
        }

        public IEnumerable<TransponderReaderTuple> GetTransponderReaderTuples()
        {
            return _transponderReaderTuples;
        }

        /// <summary>
        /// Emits a tuple for each transponder with a nonzero SaMin or SaMax. Both values pass
        /// through an int cast.
        /// </summary>
        private static IEnumerable<TransponderReaderTuple> GetTransponderReaderTuples(IEnumerable<IdentDataRaw> identDatas)
        {
            foreach (var identData in identDatas)
            {
                foreach (var td in identData.TransponderDict.Where(td => td.Value.SaMin != 0 || td.Value.SaMax != 0))
                {
                    yield return new TransponderReaderTuple(td.Key, identData.ReaderMlfb!, identData.AntennaMlfb,
                        (int)td.Value.SaMin, (int)td.Value.SaMax);
                }
            }
        }

        /// <summary>
        /// Expands the two articles through the groups table and keeps only members of the named
        /// group, each check a product service call.
        /// </summary>
        public IEnumerable<string> GetTwoArticleAccessoriesOfArticleGroup(string mlfb1, string mlfb2, string groupName)
        {
            return GetArticlesForTwoArticles(mlfb1, mlfb2, _twoGroupsToListOfGroupsMapping).Where(
                mlfb => IsMemberOfArticleGroup(mlfb, groupName));
        }

        /// <summary>
        /// Same as GetPreassembledConnectionCables but keeps the cables whose Preassambled property
        /// is false.
        /// </summary>
        public IEnumerable<string> GetUnassembledConnectionCables(string readerMlfb, string communicationMlfb)
        {
            return
                GetTwoArticleAccessoriesOfArticleGroup(readerMlfb, communicationMlfb, "CommunicationCable")
                    .Where(mlfb => !GetBoolPropertyValue(mlfb, "Preassambled")).Where(
                        mlfb =>
                            !CableFilters.IsNotAllowedAsConnectionCable(ProductService, mlfb,
                                                                        communicationMlfb));
        }

        /// <summary>
        /// True for members of the ReaderRf680, ReaderRf685, ReaderMv420 or ReaderMv440 groups.
        /// </summary>
        public bool HasAlternativeSelection(string readerMlfb)
        {
            return IsMemberOfArticleGroup(readerMlfb, "ReaderRf680") || IsMemberOfArticleGroup(readerMlfb, "ReaderRf685")
                || IsMemberOfArticleGroup(readerMlfb, "ReaderMv420") || IsMemberOfArticleGroup(readerMlfb, "ReaderMv440");
        }
        
        /// <summary>
        /// True if any article linked to this one is a communication cable, cable accessory or
        /// plug.
        /// </summary>
        public bool HasCommunicationCableSelection(string mlfb)
        {
	        return GetArticlesForSingleArticle(mlfb).Any(IsCommunicationCableSelectionArticle);
        }

        /// <summary>
        /// The group-pair lookup is checked first. The context-specific mapping is consulted only
        /// when it finds no cable article.
        /// </summary>
        public bool HasConnectionCableSelection(string readerMlfb, string communicationModuleMlfb, ISolutionGraph solutionGraph, IGraph model)
        {
	        return GetArticlesForTwoArticles(readerMlfb, communicationModuleMlfb, _twoGroupsToListOfGroupsMapping).Any(IsCommunicationCableSelectionArticle)
		        || HasContextSpecificConnectionCableArticles(solutionGraph, model);
        }

        /// <summary>
        /// Asks the context mapping for three keys: unassembled cables, unassembled plugs and
        /// preassembled cables. Any non-empty result is enough.
        /// </summary>
        private bool HasContextSpecificConnectionCableArticles(ISolutionGraph solutionGraph, IGraph model)
        {
	        var contextSpecificUnassembledCablesMlfbs = ContextSpecificMapping.GetAvailableMlfbs(solutionGraph,
		        model, "ConnectionCable.Unassembled.Cable");
	        var contextSpecificUnassembledPlugMlfbs = ContextSpecificMapping.GetAvailableMlfbs(solutionGraph,
		        model, "ConnectionCable.Unassembled.Plug");
	        var contextSpecificPreassembledCablesMlfbs = ContextSpecificMapping.GetAvailableMlfbs(solutionGraph,
		        model, "ConnectionCable.Preassembled.Cable");
	        return contextSpecificUnassembledCablesMlfbs.Any() || contextSpecificUnassembledPlugMlfbs.Any() 
	                                                      || contextSpecificPreassembledCablesMlfbs.Any();
        }

        public bool HasHybridCableSelection(string mlfb)
        {
            return GetArticlesForSingleArticle(mlfb).Any(IsHybridCableSelectionArticle);
        }

        public bool HasPowerCableSelection(string mlfb)
        {
	        return GetArticlesForSingleArticle(mlfb).Any(IsPowerCableSelectionArticle);
        }

        private bool IsCommunicationCableSelectionArticle(string mlfb)
        {
	        return (IsMemberOfArticleGroup(mlfb, "CommunicationCable") ||
	                IsMemberOfArticleGroup(mlfb, "CommunicationCableAccessory") ||
	                IsMemberOfArticleGroup(mlfb, "CommunicationPlug"));
        }

        public bool IsCommunicationModule(string mlfb)
        {
            return _data.IsCommunicationModule(mlfb);
        }

        private bool IsConnectionBlock(string mlfb)
        {
            // Terminal blocks and terminal modules both count as connection blocks.
            return IsMemberOfArticleGroup(mlfb, "Terminalblock") || IsMemberOfArticleGroup(mlfb, "Terminalmodule");
        }

        private bool IsHybridCableSelectionArticle(string mlfb)
        {
            return (IsMemberOfArticleGroup(mlfb, "HybridCable") ||
                    IsMemberOfArticleGroup(mlfb, "HybridCableAccessory") ||
                    IsMemberOfArticleGroup(mlfb, "HybridPlug"));
        }

        public bool IsMemberOfArticleGroup(string mlfb, string groupName)
        {
            return ProductService.IsMemberOfArticleGroup(mlfb, groupName);
        }

        private bool IsPowerCableSelectionArticle(string mlfb)
        {
	        return (IsMemberOfArticleGroup(mlfb, "PowerCable") ||
	                IsMemberOfArticleGroup(mlfb, "PowerCableAccessory") ||
	                IsMemberOfArticleGroup(mlfb, "PowerPlug"));
        }

        /// <summary>
        /// Orders the articles by their position in the flattened catalog. List.IndexOf gives -1
        /// for an article not in the catalog, so those come first, and OrderBy keeps their input
        /// order. Each key costs a linear search of the catalog.
        /// </summary>
        public IEnumerable<string> OrderByCatalog(IEnumerable<string> mlfbs, string deviceType)
        {
            var catalog = GetFlatCatalog(deviceType).ToList();
            return mlfbs.OrderBy(catalog.IndexOf);
        }
    }
}
