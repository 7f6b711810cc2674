/*
 * Chooses between the standard and the KinPlus motion-control accessories for a device. The
 * KinPlus path is taken only when the device has kinematics beyond 4D and the article can be
 * extended to support them. That single decision then drives a boolean KinPlus option and a pair
 * of memory-card article options, which are switched in opposite directions. All lookups read only
 * the first accessory group, and any option that is not found is skipped without error.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.MotionControl;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper
{
    internal sealed class KinPlusFilter : IKinPlusFilter
    {
        private readonly IProductService _productService;
        private readonly IMotionControlService _motionControlHelper;
        private const string S71500MotionControlKinPlus = "S71500MotionControlKinPlus";
        private const string MicroMemoryCardArticles = "MicroMemoryCard_ArticlesArticles";
        /// <summary>
        /// Name of the memory-card article option that replaces MicroMemoryCardArticles when
        /// KinPlus applies.
        /// </summary>
        private const string MotionControlKinPlusMemoryCards = "MicroMemoryCard_ArticlesArticles_KinPlus";

        public KinPlusFilter(IProductService productService, IMotionControlService motionControlHelper)
        {
            _productService = productService;
            _motionControlHelper = motionControlHelper;
        }

        public void SetMotionControlKinPlus(IProductDefinitionGraph accessoryTypeGraph, Device device, string mlfb, IEnumerable<Group> accessoryGroupArray)
        {
            // The && short-circuits, so the article capability is queried only when the device's
            // kinematics already exceed 4D.
            var shouldKinPlusOptionVisibleAndActive = _motionControlHelper.HasKinematicsMoreThan4D(device) &&
                                                      _motionControlHelper.IsArticleExtendedWithMoreThan4DCapable(_productService, mlfb);
            // Materialised once because both setters below enumerate the groups. This keeps a lazy
            // input sequence from being evaluated more than once.
            var accessoryGroups = accessoryGroupArray.ToList();

            SetKinPlusSoftware(accessoryTypeGraph,accessoryGroups, shouldKinPlusOptionVisibleAndActive);
            SetMotionControlMemoryCards(accessoryTypeGraph, accessoryGroups, shouldKinPlusOptionVisibleAndActive);
        }

        private static void SetKinPlusSoftware(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupArray, bool shouldKinPlusOptionVisibleAndActive)
        {
            var kinPlusOption = GetBoolOptionByName(accessoryTypeGraph, accessoryGroupArray, S71500MotionControlKinPlus);

            if (kinPlusOption is null)
                return;

            // Visibility and default value both follow the decision. Active is set to false in
            // either case.
            kinPlusOption.DefaultVisible = shouldKinPlusOptionVisibleAndActive;
            kinPlusOption.DefaultValue = shouldKinPlusOptionVisibleAndActive;
            kinPlusOption.Active = false;
        }

        private static void SetMotionControlMemoryCards(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupArray, bool shouldKinPlusOptionVisibleAndActive)
        {
            var accessoryGroups = accessoryGroupArray.ToList();
            var microMemoryCardOption = GetArticleOptionByName(accessoryTypeGraph, accessoryGroups, MicroMemoryCardArticles);
            var kinPlusMemoryCardOption = GetArticleOptionByName(accessoryTypeGraph, accessoryGroups, MotionControlKinPlusMemoryCards);

            if (microMemoryCardOption is not null)
            {
                // The two card options always get opposite settings. When the decision is true,
                // the standard cards are hidden and inactive and the KinPlus cards are shown and
                // active; when it is false, the reverse holds.
                microMemoryCardOption.DefaultActive = !shouldKinPlusOptionVisibleAndActive;
                microMemoryCardOption.DefaultVisible = !shouldKinPlusOptionVisibleAndActive;
            }
            
            if (kinPlusMemoryCardOption is not null)
            {
                kinPlusMemoryCardOption.DefaultActive = shouldKinPlusOptionVisibleAndActive;
                kinPlusMemoryCardOption.DefaultVisible = shouldKinPlusOptionVisibleAndActive;
            }
        }

        private static ArticleOption GetArticleOptionByName(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroupArray, string optionName)
        {
            // Only the first group is searched. An empty sequence yields null, and the caller then
            // changes nothing.
            var accessoryGroup = accessoryGroupArray.FirstOrDefault();

            if (accessoryGroup is null)
                return null;

            // Only ArticleOption entries are considered, and a name that is not present gives null
            // rather than an exception.
            return accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<ArticleOption>()
                                                .FirstOrDefault(articleOption => articleOption.Name == optionName);
        }

        private static OptionBool GetBoolOptionByName(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups, string optionName)
        {
            var accessoryGroup = accessoryGroups.FirstOrDefault();

            if (null == accessoryGroup)
                return null;

            // Same lookup as above, but restricted to boolean options.
            return accessoryTypeGraph.GetOptionsFromGroup(accessoryGroup).OfType<OptionBool>()
                                                .FirstOrDefault(articleOption => articleOption.Name == optionName);
        }
    }
}
