/*
 * Filters accessory options for controller articles by first running the memory card CPU filtering
 * of the base class, then, for articles in the "OpenController" article group only, hiding extra
 * options in the first accessory group. The option list of that group is read once and shared by
 * both hiding steps. Accessory article numbers pass through unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    /// <summary>
    /// Eigener Filter Typ für die incl. OpenController. Dieser bekommt eine entsprechende Regeln um Bustabülatoren im Zubehör
    /// auszublenden
    /// </summary>
    internal class OpenControllerEt200Sp : MemoryCardCpu
    {
        /// <summary>
        /// Compared by exact name with the options of the first accessory group.
        /// </summary>
        private const string RuntimeOptionsEnergySuite = "RuntimeOption_Simatic_EnergySuiteRt";

        /// <inheritdoc />
        /// <param name="productService"></param>
        /// <param name="kinPlusFilter"></param>
        /// <param name="motionInterpreterFilter"></param>
        /// <param name="memoryCardFilter"></param>
        public OpenControllerEt200Sp(IProductService productService, IKinPlusFilter kinPlusFilter, IMotionInterpreterFilter motionInterpreterFilter, IMemoryCardFilter memoryCardFilter) : base(productService, kinPlusFilter, motionInterpreterFilter, memoryCardFilter)
        {

        }

        public override void FilterItems(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Group> accessoryGroups, Device device, Slot slot, ISolutionGraph solutionGraph)
        {

            // Materialized once, so the base filter and the first-group lookup below work on the
            // same items without enumerating the input twice.
            var groups = accessoryGroups.ToList();
            base.FilterItems(accessoryTypeGraph, catalogMlfb, groups, device, slot, solutionGraph);

            // Articles outside this group get only the base filtering.
            if (!ProductService.IsMemberOfArticleGroup(catalogMlfb, "OpenController"))
                return;

            var topGroup = groups.FirstOrDefault();
            // With no accessory groups, nothing beyond the base filtering is hidden.
            if (topGroup == null)
                return;
            var options = accessoryTypeGraph.GetOptionsFromGroup(topGroup).ToList();

            var option = options.FirstOrDefault(p => p.Name == RuntimeOptionsEnergySuite);
            // Only the default visibility is cleared; if no option carries that name, nothing
            // changes.
            if (option != null)
                option.DefaultVisible = false;

            // Receives the same option list built above, so both steps act on the first group's
            // options.
            HideBusAdapter2XM12(accessoryTypeGraph, catalogMlfb, options);
        }

        public override IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            // Returns the input sequence as it is, with no mapping applied.
            return accessoryMlfbs;
        }
    }
}
