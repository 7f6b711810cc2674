/*
 * Creates a fresh XML document with a UTF-8 declaration and a "sizer_export" root carrying the
 * project name and version attributes. It returns the nested "dimensioning" element rather than
 * the document, so callers append their content there and reach the whole document through that
 * element's OwnerDocument.
 */
using System.Xml;


namespace Desktop.Project.Infrastructure.ProjectExport
{
    public class ProjectExportFormatter : IProjectExportFormatter
    {
        public XmlElement Export(string projectName, string tstVersion)
        {
            var doc = new XmlDocument();

            // xml declaration is optional
            XmlDeclaration xmldecl;
            xmldecl = doc.CreateXmlDeclaration("1.0", null, null);
            xmldecl.Encoding = "UTF-8";
            // The document is new, so root is null; InsertBefore with a null reference appends,
            // which makes the declaration the first child.
            var root = doc.DocumentElement;
            doc.InsertBefore(xmldecl, root);

            // append xml root called "sizer_export"
            XmlElement exportElem = doc.CreateElement("sizer_export");
            exportElem.SetAttribute("project_name", projectName);
            exportElem.SetAttribute("version", tstVersion);
            doc.AppendChild(exportElem);

            // append the "dimensioning" part of "sizer_export"
            XmlElement xmlProject = doc.CreateElement("dimensioning");
            exportElem.AppendChild(xmlProject);

            // Each call builds a separate document, so repeated exports never share nodes.
            return xmlProject;
        }
    }
}
