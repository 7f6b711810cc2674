using System.Collections.Generic;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter.Utils
{
    /// <summary>The label types an article of the given article groups can be given.</summary>
    public interface ILabelTypePossibleValuesGenerator
    {
        IEnumerable<PossibleValueItem> GetPossibleValuesFor(ICollection<string> articleGroups);
    }
}
