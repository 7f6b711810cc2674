// The export check results (info, warning, error) that the export handlers report, written from the handlers.
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport
{
    /// <summary>A result of the export checks with its level and message.</summary>
    public class QuadatoExportInfo : IQuadatoExportInfo
    {
        public QuadatoExportInfo(string message)
            : this(QuadatoExportInfoType.Info, message)
        {
        }

        protected QuadatoExportInfo(QuadatoExportInfoType type, string message)
        {
            Type = type;
            Message = message;
        }

        public QuadatoExportInfoType Type { get; }

        public string Message { get; }
    }

    /// <summary>A check result that allows the export but should be read.</summary>
    public class QuadatoExportWarning : QuadatoExportInfo
    {
        public QuadatoExportWarning(string message)
            : base(QuadatoExportInfoType.Warning, message)
        {
        }
    }

    /// <summary>A check result that blocks the export.</summary>
    public class QuadatoExportError : QuadatoExportInfo
    {
        public QuadatoExportError(string message)
            : base(QuadatoExportInfoType.Error, message)
        {
        }
    }
}
