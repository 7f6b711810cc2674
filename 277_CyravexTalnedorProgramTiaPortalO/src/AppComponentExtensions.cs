// Missing from the first commit: the save-dialog filter of the engineering-portal exchange file that ExportViewModel asks the app component for.
using Cyravex.Base.Prism.SelectionTool.AppComponent;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness;

public static class AppComponentExtensions
{
    /// <summary>
    /// The file format of the portal exchange: an AutomationML file (the export dialog's default extension is "aml").
    /// </summary>
    public static string GetTiaFileFormat(this IAppComponent appComponent)
    {
        return "AutomationML (*.aml)|*.aml";
    }
}
