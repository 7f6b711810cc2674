/*
 * Resolves Word template file paths for printing by appending a relative path to the configured
 * data folder. GetTemplateSelectionTool prefers a path supplied by the editions service and
 * otherwise falls back to the data-folder template for the requested orientation.
 */
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services.Editions;
using System;
using System.IO;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Printing.Template
{
    public static class TemplatePaths
    {
        /// <summary>
        /// Each property re-reads the configuration through the service locator on every access, so
        /// the current data folder is always used.
        /// </summary>
        private static String TemplateSelectionToolLandscape
        {
            get
            {
                // Plain concatenation inserts no separator, so DataFolderPath must end with one;
                // "C:\Data\" gives "C:\Data\printing\template.docx" on Windows.
                return ServiceLocator.Current.GetInstance<IConfiguration>().DataFolderPath + Path.Combine("printing", "template.docx");
            }
        }

        private static string TemplateSelectionToolPortrait
        {
            get
            {
                return ServiceLocator.Current.GetInstance<IConfiguration>().DataFolderPath + Path.Combine("printing", "templatePortrait.docx");
            }
        }

        public static string TemplatePromotionToolLandscape
        {
            get
            {
                return ServiceLocator.Current.GetInstance<IConfiguration>().DataFolderPath + "printing\\\\Templates\\\\IPC\\\\template.docx";
            }
        }

        public static string TemplatePromotionToolPortrait
        {
            get
            {
                return ServiceLocator.Current.GetInstance<IConfiguration>().DataFolderPath + "printing\\\\Templates\\\\IPC\\\\templatePortrait.docx";
            }
        }

        /// <summary>
        /// Landscape is the default orientation. Each orientation's override is checked
        /// independently, so an edition may replace only one of them.
        /// </summary>
        public static string GetTemplateSelectionTool(bool landscape = true)
        {
            var editionsService = ServiceLocator.Current.GetInstance<IEditionsService>();
            if (landscape)
            {
                // A null or empty override counts as unset, and the data-folder template is
                // returned.
                if (String.IsNullOrEmpty(editionsService.ExportTemplateFilePath))
                    return TemplateSelectionToolLandscape;
                else
                    return editionsService.ExportTemplateFilePath;
            }
            else
            {
                if (String.IsNullOrEmpty(editionsService.ExportPortraitTemplateFilePath))
                    return TemplateSelectionToolPortrait;
                else return editionsService.ExportPortraitTemplateFilePath;
            }
        }
    }
}
