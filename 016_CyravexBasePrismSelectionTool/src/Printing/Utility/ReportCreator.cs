/*
 * Loads a Stimulsoft report template, registers the logo data and the print content as business
 * objects, synchronizes the dictionary and renders the report. The rendered report is then
 * returned to the caller.
 */
using System;
using System.IO;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Constants;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows;
using Cyravex.Business.SelectionTool.Services.Editions;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Utility
{
    internal static class ReportCreator
    {
        public static StiReport Create(PrintData printData, IProductService productService,
            IGraphicService graphicService)
        {
            var templatePath = printData.TemplatePath;
            StiReport report;
            // A path ending in .dll, in any letter case, is loaded as a compiled report assembly.
            // Any other path, including one with no extension, is loaded as a report file.
            if (Path.GetExtension(templatePath)?.ToLowerInvariant() == ".dll")
            {
                report = StiReport.GetReportFromAssembly(templatePath);
            }
            else
            {
                report = new StiReport();
                report.Load(templatePath);
            }
            var logoPrintObject = PrintingHelper.CreateLogoPrintObject(productService, graphicService);
            // Both registrations happen before SynchronizeBusinessObjects so the dictionary
            // includes them.
            report.RegBusinessObject("LogoData", "LogoData", logoPrintObject);
            report.RegBusinessObject(printData.ContentName, printData.ContentName, printData.Content);
            report.Dictionary.SynchronizeBusinessObjects(5);

            // Render(false) renders without showing a progress window.
            report.Render(false);
            return report;
        }
    }
}
