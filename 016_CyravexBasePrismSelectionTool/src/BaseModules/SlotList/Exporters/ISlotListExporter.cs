/*
 * Turns a slot list into an export stream or into a DataTable.
 */
using System.Data;
using System.IO;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.Exporters
{
    public interface ISlotListExporter
    {
        Stream GetExportStream(ValueObjects.SlotList slotList);

        DataTable GetExportData(ValueObjects.SlotList slotList);
    }
}
