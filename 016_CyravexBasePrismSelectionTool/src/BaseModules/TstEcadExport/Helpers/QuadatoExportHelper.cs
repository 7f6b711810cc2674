/*
 * Sorts the solution's articles into exportable and non-exportable. An article counts as
 * exportable when its Mlfb is a member of the "TstEcadExportable" group. It also counts as
 * exportable when it sits under a top-level project that both has a direct device with an
 * "ElectricalLoad" property and has a direct child project containing a "Contactor" device. The
 * group members, the article list and the non-exportable list are cached on first use for the
 * helper's lifetime, so later graph changes are not seen by those caches.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport.Helpers
{ 
    public class QuadatoExportHelper
    {
        private readonly IGroupService _groupService;
        private readonly ISolutionGraph _solutionGraph;
        private HashSet<string> _exportableMlfbs;
        private List<Article> _nonExportableArticles;
        private List<Article> _allArticles;

        /// <summary>
        /// Fetched from the group service once, on first access, and then reused.
        /// </summary>
        private HashSet<string> ExportableMlfbs => _exportableMlfbs ??= _groupService.GetGroupMembers("TstEcadExportable").ToHashSet();

        public QuadatoExportHelper(IGroupService groupService, ISolutionGraph solutionGraph)
        {
            _groupService = groupService;
            _solutionGraph = solutionGraph;
        }

        public IEnumerable<Article> GetNonExportableArticles()
        {
            // Cached after the first call, while GetExportableArticles re-filters on every call.
            // The two stay complementary only because they share the cached article list.
            return _nonExportableArticles ??= GetAllArticles().Where(x => IsExportable(x) == false).ToList();
        }

        public IEnumerable<Article> GetExportableArticles()
        {
            // Lazy: IsExportable runs per article each time the result is enumerated.
            return GetAllArticles().Where(IsExportable);
        }

        /// <summary>
        /// Looks only at direct child projects of the given project, and matches devices whose
        /// DeviceTypeId equals "Contactor".
        /// </summary>
        private static bool ContainsFolderWithDalrilinDevices(Project project, ISolutionGraph solutionGraph) => solutionGraph.GetDirectChildren<Project>(project).Any(f => solutionGraph.GetDevices(f).Any(d => d.DeviceTypeId == "Contactor"));

        private static bool ContainsElectricalLoad(Project project, ISolutionGraph solutionGraph) => solutionGraph.GetDirectChildren<Device>(project).ToList().Any(IsElectricalLoad);
        
        /// <summary>
        /// A device counts as an electrical load when its "ElectricalLoad" property is non-null.
        /// </summary>
        private static bool IsElectricalLoad(Device device) => device.GetProperty("ElectricalLoad") != null;

        /// <summary>
        /// Collects the articles of every device, drops those of Type "Rack" and removes duplicates
        /// through a HashSet using Article's own equality. The list is cached on first call.
        /// </summary>
        private List<Article> GetAllArticles() => _allArticles ??= _solutionGraph.GetDevices().SelectMany(device => device.GetArticlesAll<Article>(_solutionGraph)).Where(article => article.Type != "Rack").ToHashSet().ToList();

        private bool IsExportable(Article article) => ExportableMlfbs.Contains(article.Mlfb) || IsInLoadFeederFolder(article);

        /// <summary>
        /// Rebuilds the qualifying folder list for every article tested, then reports true if any
        /// folder's children include an article with the same Id.
        /// </summary>
        private bool IsInLoadFeederFolder(Article article)
        {
            var loadFeederFolders = GetLoadFeederFolders().ToList();
            
            if (loadFeederFolders.Any() == false) return false;

            bool isInFolder = false;
            
            foreach (var project in loadFeederFolders)
            {
                if (_solutionGraph.GetChildren<Article>(project).Any(x=> x.Id == article.Id))
                {
                    isInFolder = true;
                }
            }

            return isInFolder;
        }

        private IEnumerable<Project> GetLoadFeederFolders()
        {
            var solution =  _solutionGraph.GetSolution();
            // A top-level project qualifies only when both conditions hold; either one alone is
            // not enough.
            return _solutionGraph.GetChildren<Project>(solution).Where(f=> ContainsElectricalLoad(f, _solutionGraph) && ContainsFolderWithDalrilinDevices(f, _solutionGraph));
        }
    }
}
