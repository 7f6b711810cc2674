/*
 * Exposes a project in the solution graph as a folder-like catalog entry, so that its subprojects
 * and devices can be browsed as a tree. Its text and identity come from the wrapped project. Its
 * children are built lazily from the graph, with subprojects first and then devices.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CatalogItem = Cyravex.Business.SelectionTool.Model.CatalogItem;

namespace Cyravex.SelectionTool.Platform.Product
{
    /// <summary>
    /// Most flags and informational properties keep their default values. The interface-specific
    /// ones are fixed to describe a plain folder.
    /// </summary>
    internal class ProjectCatalogItem : ICatalogItem
    {
        private readonly IProductService _productService;
        private readonly ISolutionGraph _solutionGraph;
        private readonly CultureInfo _culture;
        private readonly Project _project;

        public ProjectCatalogItem(IProductService productService, ISolutionGraph solutionGraph, CultureInfo culture, Project project, string position, ICatalogItem parent)
        {
            _productService = productService;
            _solutionGraph = solutionGraph;
            _culture = culture;
            _project = project;
            Position = position;
            ParentCatalogItem = parent;
            // The entry is disabled as soon as the graph lists at least one ExtensibleGroup among
            // the project's parents.
            IsEnabled = !solutionGraph
                .GetParents<ExtensibleGroup>(project)
                .Any();
            IsSearchable = false;
            Description = null;
            // Id and Text read from _project, so the project must be assigned above this line;
            // otherwise the model item would get null values.
            Item = new(Id, Text, null, CatalogItemType, parent, true);
        }

        public string AdditionalInfoUrl { get; }

        public string CatalogItemType => "Other";

        public string Description { get; }

        public CatalogItemImage Graphic => null;

        public string Id => _project.Id;

        public bool IsEnabled { get; }

        public bool IsSearchable { get; }

        public bool IsSmartSortAllowed { get; }

        public bool IsTopItem { get; }

        public CatalogItem Item { get; }

        /// <summary>
        /// Reuses the project name, the same value as Text.
        /// </summary>
        public string Mlfb => _project.Name;

        public ICatalogItem ParentCatalogItem { get; set; }

        public string Position { get; }

        public string SiosId { get; }

        public string Text => _project.Name;

        public bool IsFolder => true;

        public CatalogItemImage Thumbnail => null;

        public bool IsArticle => false;

        public bool IsCommand => false;

        public bool IsDeviceFamily => false;

        public bool IsDeviceType => false;

        public bool IsFilter => false;

        public bool IsGrouping => false;

        public IEnumerable<string> IsEnabledTextIds { get; set; }

        public string ArticleType => null;

        public string ColorStatus { get; set; }

        public string ColorStatusText { get; set; }

        public string ColorStatusToolTip { get; set; }

        public int ProposedOrderQuantity { get; set; }

        public CatalogItemMilestone Milestone { get; set; }

        /// <summary>
        /// Runs the library command with the given project as Target and this entry's project as
        /// its parameter.
        /// </summary>
        public void Create(Project target)
        {
            new Base.Prism.SelectionTool.Commands.Business.LibraryCreateInSolutionCommand { Target = target }.Execute(_project);
        }

        /// <summary>
        /// Subprojects and devices share one counter, so positions run without gaps across both
        /// kinds. For example, two subprojects and one device get "0", "1" and "2". Each
        /// enumeration creates new wrapper objects with this entry as their parent.
        /// </summary>
        public IEnumerable<ICatalogItem> GetChildren()
        {
            var projects = _solutionGraph.GetProjects(_project);
            var counter = 0;
            foreach (var project in projects)
            {
                yield return new ProjectCatalogItem(_productService, _solutionGraph, _culture, project, counter.ToString(), this);
                counter++;
            }

            var devices = _solutionGraph.GetDevices(_project);
            foreach (var device in devices)
            {
                yield return new DeviceCatalogItem(_productService, _solutionGraph, _culture, device, counter.ToString(), this);
                counter++;
            }
        }
    }
}
