/*
 * Adds a string-to-string property dictionary to an Mlfb with accessories; unlike the base values,
 * Properties can be replaced after construction.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

public class ArticleWithProperties : ArticleWithAccessories
{
    public IDictionary<string, string> Properties { get; set; }

    public ArticleWithProperties(string mlfb, IDictionary<string, string> properties, IEnumerable<string> accessoryMlfbs) : base(mlfb, accessoryMlfbs)
    {
        Properties = properties;
    }
}
