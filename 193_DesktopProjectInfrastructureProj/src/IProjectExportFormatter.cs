/*
 * Builds the empty XML export skeleton and returns its content element.
 */
using System.Xml;


namespace Desktop.Project.Infrastructure.ProjectExport
{
    public interface IProjectExportFormatter
    {
        XmlElement Export(string projectName, string tstVersion);
    }
}
