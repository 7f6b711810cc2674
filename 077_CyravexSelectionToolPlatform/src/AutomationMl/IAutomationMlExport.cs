// Missing from the first commit: the AutomationML export of one APC version (AutomationMlExportV130, AutomationMlExportV140), which writes the solution into the CAEX document.
using System.IO;
using Cyravex.Aml.Common.Serialization;
using Cyravex.SelectionTool.Platform.AutomationMl.ValueObjects;

namespace Cyravex.SelectionTool.Platform.AutomationMl;

internal interface IAutomationMlExport
{
    /// <summary>
    /// Fills the document of the wrapper from the settings' solution graph and returns the AutomationML file.
    /// </summary>
    Stream Export(CaexWrapper caexWrapper, AmlExportSettings settings);
}
