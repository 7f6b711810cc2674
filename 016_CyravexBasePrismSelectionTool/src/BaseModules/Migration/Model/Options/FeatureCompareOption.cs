/*
 * An option that carries a feature comparison DataTable, set once in the constructor and read-only
 * afterwards, alongside the base option's id and text id.
 */
using Cyravex.Business.ProductDefinition.Model.Structure;
using System.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model.Options
{
    public class FeatureCompareOption : Option
    {
        public FeatureCompareOption(Ids id, string textId, DataTable compareDataTable) : base(id, textId)
        {
            CompareDataTable = compareDataTable;
        }

        public DataTable CompareDataTable { get; }
    }
}
