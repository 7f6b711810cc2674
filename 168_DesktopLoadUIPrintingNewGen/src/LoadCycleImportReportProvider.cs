/*
 * Reuses the load cycle report for imported load cycles, changing only its dialog text, device
 * type and sort position (121, just after 120).
 */
using Desktop.Load.PlugIn.Types;
using System;

namespace Desktop.Load.UI.PrintingNewGen
{
  public class LoadCycleImportReportProvider : LoadCycleReportProvider
  {
    public override int Sorting => 121;

    public override string TextId => "ID_PrintDialog_LoadCycleImport";

    protected override Guid TypeId => LoadCycleImportDeviceType.SizerDeviceTypeId;
  }
}
