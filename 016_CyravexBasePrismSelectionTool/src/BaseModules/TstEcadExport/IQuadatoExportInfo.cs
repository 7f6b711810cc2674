/*
 * One export message, pairing a severity from QuadatoExportInfoType with its text.
 */
using System;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    public interface IQuadatoExportInfo
    {
        QuadatoExportInfoType Type { get; }
        string Message { get; }
    }
}
