using System.Collections.Generic;
using Cyravex.IO.Excel.Styles;

namespace Cyravex.IO.Excel
{
    /// <summary>
    /// The named styles a writer adds to the workbook and the columns and cells they are given to.
    /// </summary>
    public partial class WriteExcelSettings
    {
        public List<AdditionalCellStyle> AdditionalCellStyles { get; set; } = new List<AdditionalCellStyle>();

        public List<AdditionalColumnStyle> AdditionalColumnStyles { get; set; } = new List<AdditionalColumnStyle>();

        public List<CellStyleAssociation> CellStyleAssociations { get; set; } = new List<CellStyleAssociation>();

        public List<ColumnStyleAssociation> ColumnStyleAssociations { get; set; } = new List<ColumnStyleAssociation>();
    }
}
