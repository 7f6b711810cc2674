/*
 * Returns the article numbers that match the given regular expression.
 */
using Cyravex.Plugin;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.Common.Services;

public interface IMlfbProvider
{
    public IEnumerable<ArticleNumber> FindArticles(Regex searchPattern);
}
