/*
 * Produces a project's cover page of author details, but only when author properties are
 * requested. CanPrint accepts the sources only when they hold a Project that is not a Solution.
 * GetPrintData returns null for any other target or when the author flag is off. Otherwise
 * CreateProjectPrintObject fills one print object with localized labels and with the project's
 * editor, notes, application and times, and that object is paired with the template found through
 * the stored configuration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cyravex.Base;
using Cyravex.Base.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Product.Modules.ProjectDeviceProperties.Printing.ValueObjects;
using Cyravex.Base.Text;

namespace Cyravex.Talnedor.Product.ProjectDeviceProperties.Printing
{
    internal class ProjectPropertiesPrintProvider(ITextAppComponent textAppComponent, IConfiguration configuration)
        : ISingleContentPrintProvider
    {
        /// <summary>
        /// Needed because GetPrintData's ProviderConfiguration parameter, also named configuration,
        /// hides the constructor parameter.
        /// </summary>
        private readonly IConfiguration _configuration = configuration;

        /// <inheritdoc />
        public string DefaultReportNameTextId { get; }

        /// <inheritdoc />
        public string ProviderId => "ProjectProperties";

        /// <inheritdoc />
        public int Sorting => 1;

        /// <summary>
        /// Gives false when there are no projects. Otherwise it removes every project that is also
        /// a Solution, so sources holding only solutions give false, while one ordinary project
        /// among them gives true.
        /// </summary>
        public bool CanPrint(IEnumerable<object> sources)
        {
            var projects = sources.OfType<Project>().ToList();
            if (!projects.Any())
            {
                return false;
            }

            var solutions = projects.OfType<Solution>();

            return projects.Except(solutions).Any();
        }

        /// <inheritdoc />
        public Task<PrintData> GetPrintData(object printTarget, ProviderConfiguration configuration)
        {
            if (printTarget is not Project project)
            {
                return Task.FromResult<PrintData>(null);
            }

            // Unlike the device and solution providers, this whole page depends on the author
            // flag, so with the flag off nothing is printed for a project.
            if (!configuration.IncludeAuthorProperties)
            {
                return Task.FromResult<PrintData>(null);
            }

            // For example, the localized "CoverSheet" text, then ": " and the project name; this
            // becomes the ProjectName of the print object.
            var name = textAppComponent.GetText("CoverSheet") + ": " + project.Name;

            // The iterator yields exactly one object, so this list always has a single entry.
            var projectPropertiesPrintObject = new List<ProjectPropertiesPrintObject>(CreateProjectPrintObject(project, name));

            var templatePath = PrintingHelper.GetTemplatePath(_configuration, "ProjectPropertiesData");

            return Task.FromResult(new PrintData(projectPropertiesPrintObject, "ProjectPropertiesData", templatePath));
        }

        /// <inheritdoc />
        public bool IsDefaultSelected(IEnumerable<object> sources)
        {
            return true;
        }

        private IEnumerable<ProjectPropertiesPrintObject> CreateProjectPrintObject(Project project, string projectText)
        {
            string description      = textAppComponent.GetText("DeviceOverview.Properties");
            // The cast requires the project to be a KeyValueContainer<string, object>. Non-string
            // values for editor, notes or application come out as null.
            string editor           = ((KeyValueContainer<string, object>)project)["Editor"] as string;
            string notes            = ((KeyValueContainer<string, object>)project)["ItemNotes"] as string;
            // The times are formatted with the DateTimeFormat of the text component's current
            // culture.
            string createTime       = project.CreationTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            string lastWriteTime    = project.LastWriteTime.ToString(textAppComponent.CurrentCulture.DateTimeFormat);
            string editorText       = textAppComponent.GetText("PDO.OV.User");
            string application      = ((KeyValueContainer<string, object>)project)["Application"] as string;
            string applicationText  = textAppComponent.GetText("PDO.OV.Application");
            string createTimeText   = textAppComponent.GetText("PDO.OV.CreateTime");
            string lastWriteTimeText= textAppComponent.GetText("PDO.OV.LastChangeTime");
            string notesText        = textAppComponent.GetText("PDO.OV.Note");

            var projectPropertiesPrintObject = new ProjectPropertiesPrintObject
            {
                CreationTime = createTime,
                CreationTimeDescription = createTimeText,
                Editor = editor,
                EditorDescription = editorText,
                Application = application,
                ApplicationDescription = applicationText,
                FeaturesDescription = description,
                LastWriteTime = lastWriteTime,
                LastWriteTimeDescription = lastWriteTimeText,
                Notes = notes,
                NotesDescription = notesText,
                ProjectName = projectText
            };

            yield return projectPropertiesPrintObject;
        }
    }
}
