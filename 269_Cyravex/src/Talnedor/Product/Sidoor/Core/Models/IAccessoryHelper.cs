/*
 * Describes accessory handling for an article: whether an mlfb offers an accessory choice, the
 * selection graph path values for an article, and a property dictionary built from an mlfb and
 * such values. The output type of the second method matches the input type of the third.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;


namespace Cyravex.Talnedor.Product.Sidoor.Core.Models
{
    internal interface IAccessoryHelper
    {
        bool HasAccessoriesChoice(string mlfb);
        IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GetAccessoriesSelectionGraphPathValues(Cyravex.Business.SelectionTool.Model.Article article);
        Dictionary<string, object> GetSelectionProperties(string mlfb, IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> values);
    }
}
