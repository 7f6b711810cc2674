/*
 * Maps an export selection to the APC version whose exporter is used: V18 gives TiaPortalV18, and
 * both V19 and V20 give TiaPortalV19, so V20 output is written in the V19 format. Any other
 * selection throws ArgumentOutOfRangeException.
 */
using System;
using Cyravex.Aml.Apc.Common;

namespace Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects
{
    static class ExportSelectionExtensions
    {
        public static ApcVersion GetApcVersion(this ExportSelection selection)
        {
            switch (selection)
            {
                case ExportSelection.TiaPortalV18:
                    return ApcVersion.TiaPortalV18;
                case ExportSelection.TiaPortalV19:
                case ExportSelection.TiaPortalV20:
                    return ApcVersion.TiaPortalV19;
                default:
                    throw new ArgumentOutOfRangeException(nameof(selection), selection, null);
            }
        }
    }
}
