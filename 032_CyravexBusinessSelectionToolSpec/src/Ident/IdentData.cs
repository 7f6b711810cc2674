/*
 * Loads ident lookup tables from the product service once, at construction, into two dictionaries.
 * ArticleGroups maps a group name to its articles, and SingleArticleMapping maps an article to
 * related articles. Rows are picked by the identifier in their first cell, the second cell is the
 * key, and the remaining non-empty cells are values. ArticleGroups must be built first, because
 * group-to-groups rows are expanded into articles through GetArticlesForGroup. Lookups of unknown
 * keys give empty sequences.
 */
using System.Data;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Business.SelectionTool.Specific.Ident;

public class IdentData
{
    /// <summary>
    /// Target groups in GroupToGroups rows that are named here are dropped and never expanded into
    /// articles.
    /// </summary>
    public static readonly string[] SpecialGroupsList =
    [
        SpecialGroups.Rs232Ascii,
        SpecialGroups.Rs232,
        SpecialGroups.ForeignIoLink,
        SpecialGroups.Rs232Rs422,
        SpecialGroups.Ethernet,
        SpecialGroups.DirectOrSwitch,
        SpecialGroups.Serial,
        SpecialGroups.Usb
    ];

    private readonly IProductService _productService;

    public IdentData(IProductService productService)
    {
        _productService = productService;
        // Must precede the next line, since building the single-article mappings reads
        // ArticleGroups.
        ArticleGroups = CreateArticleGroups();
        SingleArticleMapping = CreateSingleArticleMappings();
    }

    public Dictionary<string, ISet<string>> ArticleGroups { get; }

    public Dictionary<string, ISet<string>> SingleArticleMapping { get; }

    private void AddArticleToArticleMappings(IDictionary<string, ISet<string>> result)
    {
        // Only rows with at least two raw columns whose first cell is ArticleToArticles are read.
        var rows = GetRows(IdentDataTypes.MappingForSingleKey, RowIdentifiers.ArticleToArticles, 2);
        foreach (var row in rows)
        {
            // Get all collumns of the current data row
            var cells = GetCells(row, true).ToList();

            // Skip the first two entries as they contain the row identifier and the key value
            AddEntries(result, cells[1], cells.Skip(2));
        }
    }

    /// <summary>
    /// A key's set is created lazily on its first entry, so a key with no entries is never added.
    /// Duplicates collapse: key "A" with ["x","x","y"] yields {x,y}.
    /// </summary>
    public void AddEntries<T>(IDictionary<T, ISet<string>> target, T key, IEnumerable<string> newEntries)
    {
        foreach (var newEntry in newEntries)
        {
            if (!target.ContainsKey(key))
            {
                target.Add(key, new HashSet<string>());
            }

            target[key].Add(newEntry);
        }
    }

    /// <summary>
    /// Unlike the set overload, the list keeps duplicates and insertion order.
    /// </summary>
    public void AddEntries<T>(IDictionary<T, IList<string>> target, T key, IEnumerable<string> newEntries)
    {
        foreach (string newEntry in newEntries)
        {
            if (!target.ContainsKey(key))
            {
                target.Add(key, new List<string>());
            }

            target[key].Add(newEntry);
        }
    }

    private void AddGroupToGroupsMappings(IDictionary<string, ISet<string>> result)
    {
        var rows = GetRows(IdentDataTypes.MappingForSingleKey, RowIdentifiers.GroupToGroups, 2);
        foreach (var row in rows)
        {
            // Get all collumns of the current data row
            var cells = GetCells(row, true).ToList();

            // Skip the first two entries as they contain the row identifier and the key value
            IEnumerable<string> sourceArticles = GetArticlesForGroup(cells[1]);

            // Get articles of source groups and Non-special-Groups
            List<string> newEntries = cells
                .Skip(2)
                .Where(cell => !SpecialGroupsList.Contains(cell))
                .SelectMany(GetArticlesForGroup)
                .ToList();

            // Every article of the source group gets all articles of the non-special target
            // groups. For the row GroupToGroups, G1, G2, Usb, each article of G1 maps to the
            // articles of G2, and Usb is skipped. An unknown source group adds nothing.
            foreach (var sourceArticle in sourceArticles)
            {
                AddEntries(result, sourceArticle, newEntries);
            }
        }
    }

    private Dictionary<string, ISet<string>> CreateArticleGroups()
    {
        var result = new Dictionary<string, ISet<string>>();
        // Reads rows of the Groups data whose first cell is "Group".
        var rows = GetRows(IdentDataTypes.Groups, RowIdentifiers.Group, 2);
        foreach (var row in rows)
        {
            // Get all collumns of the current data row
            var cells = GetCells(row, true).ToList();

            // Skip the first two entries as they contain the row identifier and the group name
            AddEntries(result, cells[1], cells.Skip(2));
        }

        return result;
    }

    private Dictionary<string, ISet<string>> CreateSingleArticleMappings()
    {
        var result = new Dictionary<string, ISet<string>>();
        AddArticleToArticleMappings(result);
        // Both steps write into the same dictionary, so an article found in both kinds of row ends
        // up with the union of its targets.
        AddGroupToGroupsMappings(result);
        return result;
    }

    /// <summary>
    ///     Delivers an empty Enumeration if there is no data for the group. 
    /// </summary>
    public IEnumerable<string> GetArticlesForGroup(string groupName)
    {
        if (ArticleGroups.ContainsKey(groupName))
        {
            return ArticleGroups[groupName];
        }

        return Enumerable.Empty<string>();
    }

    public IEnumerable<string> GetArticlesForSingleArticle(string singleArticle)
    {
        if (!SingleArticleMapping.ContainsKey(singleArticle))
        {
            return Enumerable.Empty<string>();
        }

        // Sorted with the default string comparer, so callers get a stable order even though the
        // underlying set is unordered.
        IEnumerable<string> result = SingleArticleMapping[singleArticle].OrderBy(mlfb => mlfb);
        return result;

    }

    public IEnumerable<string> GetCells(DataRow row, bool removeEmptyCells)
    {
        // Each cell is trimmed and loses every inner space, so "A B 1" becomes "AB1". DBNull cells
        // turn into empty strings.
        var cells = row.ItemArray
            .Select(cell => cell.ToString().Trim().Replace(" ", string.Empty));

        if (!removeEmptyCells)
        {
            return cells;
        }

        // Dropping empty cells shifts later values left, so callers that index into the result see
        // compacted positions.
        return cells.Where(s => !string.IsNullOrEmpty(s));
    }

    public IEnumerable<string> GetCommunicationModuleMlfbs(string readerMlfb)
    {
        // Keeps only those related articles of the reader that belong to one of the three groups
        // checked in IsCommunicationModule.
        return GetArticlesForSingleArticle(readerMlfb).Where(IsCommunicationModule);
    }

    public IEnumerable<DataRow> GetRows(IdentDataTypes dataType, string rowIdentifier, int minLength)
    {
        // The identifier must match the first cell exactly. minLength counts raw columns before
        // any empty cells are removed.
        return _productService.GetIdentData(dataType).Rows.Cast<DataRow>()
            .Where(row => row.ItemArray.Length >= minLength && row[0].ToString() == rowIdentifier);
    }

    public bool IsCommunicationModule(string mlfb)
    {
        return IsMemberOfArticleGroup(mlfb, "CommunicationModule") ||
               IsMemberOfArticleGroup(mlfb, "IoLinkMaster") ||
               IsMemberOfArticleGroup(mlfb, "Rfid");
    }

    /// <summary>
    /// Membership is decided by the product service, not by the ArticleGroups dictionary built
    /// here.
    /// </summary>
    private bool IsMemberOfArticleGroup(string mlfb, string groupName)
    {
        return _productService.IsMemberOfArticleGroup(mlfb, groupName);
    }

    /// <summary>
    /// Of these identifiers, this class reads only Group, ArticleToArticles and GroupToGroups.
    /// </summary>
    public struct RowIdentifiers
    {
        public const string Group = "Group";
        public const string GroupsToGroups = "GroupsToGroups";
        public const string ArticleToTexts = "ArticleToTexts";
        public const string GroupsToTexts = "GroupsToTexts";
        public const string ArticleToArticles = "ArticleToArticles";
        public const string GroupToGroups = "GroupToGroups";
        public const string GroupsToAccessoryGroups = "GroupsToAccessoryGroups";
    }

    /// <summary>
    /// These are the names collected in SpecialGroupsList.
    /// </summary>
    public struct SpecialGroups
    {
        public const string Rs232Ascii = "Rs232Ascii";
        public const string Rs232 = "Rs232";
        public const string ForeignIoLink = "ForeignIoLink";
        public const string Rs232Rs422 = "Rs232Rs422";
        public const string Ethernet = "Ethernet";
        public const string DirectOrSwitch = "DirectOrSwitch";
        public const string Serial = "Serial";
        public const string Usb = "Usb";
    }
}
