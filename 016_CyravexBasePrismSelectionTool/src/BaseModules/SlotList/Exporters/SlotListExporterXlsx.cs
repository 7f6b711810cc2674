/*
 * Turns a slot list into a DataTable and then into an Excel stream. GetExportData stores the slot
 * list in a field, which later calls overwrite. CreateDataTable first sets each summary's Parents,
 * then sizes the leading level columns by the longest parent chain. It then writes one row per
 * summary in depth-first order, each parent before its children. Header and row building check the
 * same Visibilities flags in the same order, so cells line up with columns. GetExportStream hands
 * the table to the slot list's Excel service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.IO.Excel;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.Exporters;

public class SlotListExporterXlsx : ISlotListExporter {
    private const string ModuleString = "MDC.CO.Name";
    private const string RackString = "MDC.CO.Rack";
    private const string SlotString = "MDC.CO.Slot";
    private const string MlfbString = "MDC.CO.Mlfb";
    private const string EquipmentTag = "EquipmentIdentifier";
    private const string Level = "OrderListExport.CSV.Level";

    private const string ColorLenseString = "ColorLens";
    private const string LabelTextString = "LabelText";
    private const string LabelTypeString = "LabelType";
    private ValueObjects.SlotList _slotList;

    private DataTable CreateDataTable() {
        foreach (SlotSummary slotSummaryItem in _slotList.Summaries.DepthFlatten(item => item.Children)) {
            // Because 'and' binds tighter than 'or', this pattern reads Device or (Project and not
            // Solution).
            IEnumerable<Identifiable> allParents = _slotList.SolutionGraph.GetParents(slotSummaryItem.WrappedArticle)
                    .Where(item => item is Device or Project and not Solution);
            // Where and Reverse are deferred, so GetParents runs again each time Parents is
            // enumerated; level column 0 takes the first element of this reversed sequence.
            slotSummaryItem.Parents = allParents.Reverse();
        }
        // Max over all entries, nested ones included; Max throws on an empty list, so exporting needs at
        // least one summary.
        int maxDepthlevel = _slotList.Summaries.DepthFlatten(item => item.Children).Max(item => item.Parents.Count());
        DataTable slotListDataTable = CreateDataTableColumn(maxDepthlevel);
        // Only the list's Capacity is used, as the number of level columns, and the list itself
        // stays empty. If maxDepthlevel is 2, every row gets two level cells.
        CreateDataTableRows(slotListDataTable, _slotList.Summaries, new List<string>(maxDepthlevel));

        return slotListDataTable;
    }

    private DataTable CreateDataTableColumn(int maxDepth) {
        string depthRoot = _slotList.TextProvider.GetText(Level);
        DataTable dataTable = new DataTable();
        for (int i = 0; i < maxDepth; i++) {
            // Columns are numbered from zero: "<level text> 0", "<level text> 1", and so on.
            string columnName = $"{depthRoot} {i}";
            dataTable.Columns.Add(columnName, typeof(string));
        }

        // Column order here (module, optional rack, slot, MLFB, then the optional equipment, color
        // lens, label type and label text) must match the cell order in CreateRowArray.
        dataTable.Columns.Add(_slotList.TextProvider.GetText(ModuleString), typeof(string));
        if (_slotList.Visibilities.ShowRackName) {
            dataTable.Columns.Add(_slotList.TextProvider.GetText(RackString), typeof(string));
        }

        dataTable.Columns.Add(_slotList.TextProvider.GetText(SlotString), typeof(string));
        dataTable.Columns.Add(_slotList.TextProvider.GetText(MlfbString), typeof(string));

        if (_slotList.Visibilities.ShowEquipmentTag) {
            dataTable.Columns.Add(_slotList.TextProvider.GetText(EquipmentTag), typeof(string));
        }
        if (_slotList.Visibilities.ShowColorLens) {
            dataTable.Columns.Add(_slotList.TextProvider.GetText(ColorLenseString), typeof(string));
        }
        if (_slotList.Visibilities.ShowLabelType) {
            dataTable.Columns.Add(_slotList.TextProvider.GetText(LabelTypeString), typeof(string));
        }
        if (_slotList.Visibilities.ShowLabelText) {
            dataTable.Columns.Add(_slotList.TextProvider.GetText(LabelTextString), typeof(string));
        }

        return dataTable;
    }

    /// <summary>
    /// Recurses into children right after each parent row, and every call shares the same
    /// structureList, so all rows get the same number of level cells.
    /// </summary>
    private void CreateDataTableRows(DataTable dataTable, IEnumerable<SlotSummary> summaries, List<string> structureList) {
        foreach (SlotSummary slotSummaryItem in summaries) {
            DataRow row = dataTable.NewRow();
            row.ItemArray = CreateRowArray(slotSummaryItem, structureList);
            dataTable.Rows.Add(row);

            if (slotSummaryItem.Children.Any()) {
                CreateDataTableRows(dataTable, slotSummaryItem.Children, structureList);
            }
        }
    }

    private Stream CreateExcelStream(DataTable dataTable) {
        var settings = new WriteExcelSettings(FileType.Excel, dataTable) { AsNewExcel = true };
        _slotList.ExcelService.Write(settings);

        // The stream is read from the settings object after Write has run.
        return settings.ResultStream;
    }

    private object[] CreateRowArray(SlotSummary slotSummaryItem, List<string> depthStructureList) {
        List<object> start = new List<object>();

        // Pads with empty strings up to the depth count. With 3 level columns and one parent, the
        // cells are [parent name, "", ""].
        for (int i = 0; i < depthStructureList.Capacity; i++) {
            bool countBigger = slotSummaryItem.Parents.Count() > i;
            if (countBigger == true) {
                start.Add(slotSummaryItem.Parents.ElementAt(i).Name);
            } else {
                start.Add(string.Empty);
            }
        }

        // The module cell is fetched from the product service in the text provider's current
        // culture rather than taken from the summary's ArticleText.
        start.Add(this._slotList.ProductService.GetArticleText(slotSummaryItem.ArticleNumber,
                                                               this._slotList.TextProvider.CurrentCulture));
        if (_slotList.Visibilities.ShowRackName) {
            start.Add(slotSummaryItem.RackName);
        }
        start.Add(slotSummaryItem.SlotName);
        start.Add(slotSummaryItem.ArticleNumber);
        if (_slotList.Visibilities.ShowEquipmentTag) {
            start.Add(slotSummaryItem.EquipmentTag);
        }
        if (_slotList.Visibilities.ShowColorLens) {
            // A null key gives a null cell; any other key is translated through the text provider,
            // and the same applies to LabelType below.
            start.Add(slotSummaryItem.ColorLens != null
                              ? this._slotList.TextProvider.GetText(slotSummaryItem.ColorLens)
                              : null);
        }
        if (_slotList.Visibilities.ShowLabelType) {
            start.Add(slotSummaryItem.LabelType != null
                              ? this._slotList.TextProvider.GetText(slotSummaryItem.LabelType)
                              : null);
        }
        if (_slotList.Visibilities.ShowLabelText) {
            start.Add(slotSummaryItem.LabelText);
        }

        return start.ToArray();
    }

    /// <summary>
    /// Sets the shared field before building, and GetExportStream relies on this.
    /// </summary>
    public DataTable GetExportData(ValueObjects.SlotList slotList) {
        _slotList = slotList;
        return CreateDataTable();
    }

    public Stream GetExportStream(ValueObjects.SlotList slotList) {
        DataTable data = GetExportData(slotList);

        return CreateExcelStream(data);
    }
}
