/*
 * Builds a short debug label for an arrangement item id by finding the component it belongs to in
 * the project. An axis match is tried first across the whole project. Then each DC link is checked
 * in turn for a line module, braking module, clearance, control supply module and capacitor
 * module, and the first match ends the search. Labels join the component name with its
 * ArrangementItemType name in brackets, and a null, empty or unmatched id gives an empty string.
 */
using System.Linq;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Factories
{
    public sealed class ArrangementOrderDataDebugInfoFactory : IArrangementOrderDataDebugInfoFactory
    {
        private readonly IReadOnlyProject _project;

        public ArrangementOrderDataDebugInfoFactory(IReadOnlyProject project)
        {
            _project = project;
        }

        /// <summary>
        /// All five kinds are checked within one link before the next link, so an id matching a
        /// capacitor module in the first link wins over a line module match in a later link.
        /// </summary>
        public string Create(string itemId)
        {
            string orderDataDebugInfo = string.Empty;

            if (string.IsNullOrEmpty(itemId))
            {
                return orderDataDebugInfo;
            }

            if (TryCreateForAxis(itemId, out orderDataDebugInfo))
            {
                return orderDataDebugInfo;
            }

            foreach (var dcLink in _project.GetDCLinksInProject())
            {
                if (TryCreateForLineModule(itemId, dcLink, out orderDataDebugInfo))
                {
                    return orderDataDebugInfo;
                }

                if (TryCreateForBrakingModule(itemId, dcLink, out orderDataDebugInfo))
                {
                    return orderDataDebugInfo;
                }

                if (TryCreateForClearance(itemId, dcLink, out orderDataDebugInfo))
                {
                    return orderDataDebugInfo;
                }

                if (TryCreateForCsm(itemId, dcLink, out orderDataDebugInfo))
                {
                    return orderDataDebugInfo;
                }

                if (TryCreateForCapacitorModule(itemId, dcLink, out orderDataDebugInfo))
                {
                    return orderDataDebugInfo;
                }
            }


            return string.Empty;
        }

        /// <summary>
        /// Looks the id up directly in the project, so a frequency converter item resolves without
        /// walking the DC links; an axis named X1 gives "X1 [FrequencyConverter]".
        /// </summary>
        private bool TryCreateForAxis(string id, out string info)
        {
            var axis = _project.GetAxis(id);

            if (axis != null)
            {
                info = $"{axis.Name} [{ArrangementItemType.FrequencyConverter}]";
                return true;
            }

            info = string.Empty;
            return false;
        }

        /// <summary>
        /// Matches against the primary article container ids rather than the module id, so any of a
        /// module's containers resolves to that module.
        /// </summary>
        private bool TryCreateForLineModule(string id, IReadOnlyDCLink dcLink, out string info)
        {
            var lineModule = dcLink.GetLineModules()
                                   .FirstOrDefault(lm => lm.GetPrimaryArticleContainerIds()
                                                           .Contains(id));
            if (lineModule != null)
            {
                info = $"{lineModule.Name} [{ArrangementItemType.LineModule}]";
                return true;
            }

            info = string.Empty;
            return false;
        }

        /// <summary>
        /// Compares the id with the order numbers of the module's articles, not with a module id;
        /// this label and the capacitor label put a comma before the bracket.
        /// </summary>
        private static bool TryCreateForBrakingModule(string id, IReadOnlyDCLink dcLink, out string info)
        {
            var brakingModule = dcLink.GetBrakingModules()
                                      .FirstOrDefault(bm => bm.GetArticles()
                                          .Any(a => a.OrderNumber == id));
            if (brakingModule != null)
            {
                info = $"{brakingModule.GetName()}, [{ArrangementItemType.BrakingModule}]";
                return true;
            }

            info = string.Empty;
            return false;
        }
        /// <summary>
        /// Labels the module with its creation time rather than the positional number the input
        /// collector uses as its name.
        /// </summary>
        private static bool TryCreateForCapacitorModule(string id, IReadOnlyDCLink dcLink, out string info)
        {
            var capacitorModule = dcLink.GetCapacitorModules().FirstOrDefault(cm => cm.Id == id);
            if (capacitorModule != null)
            {
                info = $"Capacitor Module {capacitorModule.CreationTime}, [{ArrangementItemType.CapacitorModule}]";
                return true;
            }

            info = string.Empty;
            return false;
        }

        /// <summary>
        /// Compares the clearance id in its ToString form, matching the string id given to
        /// clearance items.
        /// </summary>
        private static bool TryCreateForClearance(string id, IReadOnlyDCLink dcLink, out string info)
        {
            var clearance = dcLink.GetClearances().FirstOrDefault(c => c.Id.ToString() == id);
            if (clearance != null)
            {
                info = $"{clearance.Name} [{ArrangementItemType.Clearance}]";
                return true;
            }

            info = string.Empty;
            return false;
        }

        /// <summary>
        /// A link with no control supply module group gives no match through the null-conditional
        /// call.
        /// </summary>
        private static bool TryCreateForCsm(string id, IReadOnlyDCLink dcLink, out string info)
        {
            var csm = dcLink.GetControlSupplyModuleGroup()?.GetControlSupplyModuleById(id);
            if (csm != null)
            {
                info = $"{csm.Name} [{ArrangementItemType.ControlSupplyModule}]";
                return true;
            }

            info = string.Empty;
            return false;

        }
    }
}
