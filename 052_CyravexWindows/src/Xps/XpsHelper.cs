/*
 * Writes a FlowDocument as an XPS package into a caller-supplied stream, then rewinds that stream.
 * SaveXpsStreamToFile copies a stream from its current position into a file. Calling the
 * conversion first therefore writes the whole document.
 */
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;

namespace Cyravex.Windows.Xps
{
    using System;

    using Cyravex.Logging;

    public static class XpsHelper
    {
        public static void ConvertFromFlowDocument(FlowDocument flowDoc, Stream stream)
        {
            FlowDocument doc = flowDoc;

            // FileMode.Create with ReadWrite needs a stream that can be read, written and sought.
            using (var package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite))
            using (var xpsDoc = new XpsDocument(package, CompressionOption.Maximum))
            {
                // Create a DocumentPaginator for an XpsDocument.
                var policy = new XpsPackagingPolicy(xpsDoc);
                var serManager = new XpsSerializationManager(policy, false);
                DocumentPaginator paginator = ((IDocumentPaginatorSource)doc).DocumentPaginator;

                // Pages take their size from the document's own PageWidth and PageHeight.
                paginator.PageSize = new Size(doc.PageWidth, doc.PageHeight);

                serManager.SaveAsXaml(paginator);
                // Commit writes out the serialized pages before the package is disposed.
                serManager.Commit();
            }

            // Rewinding lets the next reader copy the package from the start.
            stream.Position = 0;
        }

        public static void SaveXpsStreamToFile(Stream stream, string  fileName)
        { 
            // try save the result ;)
            try
            {
                using (FileStream fileStream = File.Create(fileName))
                 stream.CopyTo(fileStream);
            }
            catch (Exception ex)
            {

                // Failures are only logged as warnings and never rethrown, so the caller gets no
                // error.
                GLog.Warning(ex);
            }
        }
    }
}
