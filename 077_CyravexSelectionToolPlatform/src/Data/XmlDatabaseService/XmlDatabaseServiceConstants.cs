// Missing from the first commit: the fixed lists XmlDatabaseService checks against: the catalog article type of each article type code (029's ArticleTypes A, M, R; the names 016 compares with) and the known text types (015's TextTypes).
using System;
using System.Collections.Generic;
using Cyravex.Base.Services;

namespace Cyravex.SelectionTool.Platform.Data.XmlDatabaseService;

internal static class XmlDatabaseServiceConstants
{
    public static readonly IReadOnlyDictionary<string, string> ArticleTypeToCatalogArticleType = new Dictionary<string, string>
    {
        ["A"] = "Accessory",
        ["M"] = "Module",
        ["R"] = "Rack"
    };

    public static readonly ISet<string> TextTypes = new HashSet<string>(Enum.GetNames<TextTypes>());
}
