/*
 * Prints a solution's properties page: its contacts, its revision history and, when requested,
 * author details. GetPrintData accepts only a Solution and asks CreatePrintObject for the page.
 * That iterator yields nothing when the page would be empty, and GetPrintData then returns null
 * instead of a PrintData. The template comes from the stored application configuration under
 * "SolutionPropertiesData", which is also the name given to the data set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.Printing.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Text;
using Cyravex.Base.Text;

namespace Cyravex.Talnedor.Product.ProjectDeviceProperties.Printing
{
    internal class SolutionPropertiesPrintProvider(ITextAppComponent textAppComponent, IConfiguration configuration) : ISingleContentPrintProvider
    {
        /// <summary>
        /// Needed because GetPrintData's ProviderConfiguration parameter, also named configuration,
        /// hides the constructor parameter inside it.
        /// </summary>
        private readonly IConfiguration _configuration = configuration;

        /// <inheritdoc />
        public string DefaultReportNameTextId { get; }

        /// <inheritdoc />
        public string ProviderId => "SolutionProperties";

        /// <inheritdoc />
        public int Sorting => 0;

        /// <inheritdoc />
        public bool CanPrint(IEnumerable<object> sources)
        {
            // True when at least one Solution is among the sources, and false for an empty source
            // set.
            return sources.OfType<Solution>().Any();
        }

        /// <inheritdoc />
        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            // Returns true for every source set, so the solution page starts out selected whenever
            // it is offered.
            return true;
        }

        /// <inheritdoc />
        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            // Any other target, null included, gives a completed task holding null.
            if (printTarget is not Solution solution)
            {
                return Task.FromResult<PrintData>(null);
            }

            // Copying into a list runs the iterator once, so it holds either no object or one
            // object.
            var printObjects = new List<SolutionPropertiesPrintObject>(CreatePrintObject(solution, configuration));
            if (!printObjects.Any())
            {
                return Task.FromResult<PrintData>(null);
            }

            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "SolutionPropertiesData");

            return Task.FromResult(new PrintData(printObjects, "SolutionPropertiesData", templatePath));
        }

        private IEnumerable<SolutionPropertiesPrintObject> CreatePrintObject(Solution solution, ProviderConfiguration configuration)
        {
            // Materialized once so that the emptiness test and the print object use the same
            // revision list.
            var history = solution.GetRevisionHistory().ToList();
            string customerContact = solution.CustomerContact;
            string editorContact = solution.EditorContact;

            // The page is skipped only when all four checks hold: author flag off, no revisions,
            // and both contacts null, empty or whitespace. For example, with the flag off, no
            // revisions and a customer contact of "A", the page is still printed, and it carries
            // IncludeAuthorProperties as false.
            if (!configuration.IncludeAuthorProperties
                && !history.Any()
                && string.IsNullOrWhiteSpace(customerContact)
                && string.IsNullOrWhiteSpace(editorContact))
            {
                yield break;
            }

            string description          = textAppComponent.GetText("DeviceOverview.Properties");
            // Read through GetProperty; a value that is not a string becomes null through the as
            // cast.
            string editor               = solution.GetProperty("Editor")                        as string;
            string notes                = solution.GetProperty("ItemNotes")                     as string;
            // The times are formatted even when the author flag is off; the flag itself is passed
            // along in the print object.
            string createTime           = solution.CreationTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            string lastWriteTime        = solution.LastWriteTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            string application          = solution.GetProperty("Application")                   as string;
            string applicationText      = textAppComponent.GetText("PDO.OV.Application");
            string createTimeText       = textAppComponent.GetText("PDO.OV.CreateTime");
            string lastWriteTimeText    = textAppComponent.GetText("PDO.OV.LastChangeTime");
            string notesText            = textAppComponent.GetText("PDO.OV.Note");
            // Yields exactly one object. Both SolutionName and ProjectName get the solution's
            // name, and each revision column gets its own localized label.
            yield return new SolutionPropertiesPrintObject
            {
                CustomerContact                = customerContact,
                EditorContact                  = editorContact,
                History                        = history,
                SolutionName                   = solution.Name,
                EditorDescription              = textAppComponent.GetText("PortView.Project.Editor"),
                CustomerDescription            = textAppComponent.GetText("PortView.Project.Customer"),
                HistoryDateDescription         = textAppComponent.GetText("PortView.Project.RevisionDate"),
                HistoryEditorDescription       = textAppComponent.GetText("PortView.Project.RevisionEditor"),
                HistoryNotesDescription        = textAppComponent.GetText("PortView.Project.RevisionNote"),
                HistoryStatusDescription       = textAppComponent.GetText("PortView.Project.RevisionStatus"),
                HistoryVersionDescription      = textAppComponent.GetText("PortView.Project.RevisionVersion"),
                HistoryDescription             = textAppComponent.GetText("PortView.Project.Revision"),
                IncludeAuthorProperties        = configuration.IncludeAuthorProperties,
                CreationTime                   = createTime,
                CreationTimeDescription        = createTimeText,
                Editor                         = editor,
                Application                    = application,
                ApplicationDescription         = applicationText,
                FeaturesDescription            = description,
                LastWriteTime                  = lastWriteTime,
                LastWriteTimeDescription       = lastWriteTimeText,
                Notes                          = notes,
                NotesDescription               = notesText,
                ProjectName                    = solution.Name,
            };
        }
    }
}
