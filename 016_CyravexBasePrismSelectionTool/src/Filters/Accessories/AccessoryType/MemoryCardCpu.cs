/*
 * Adjusts the accessory options offered for a CPU's memory-card accessory type. FilterItems first
 * sets the default visibility and value of the safe-kinematics runtime option from the catalog
 * article's properties and the device's Failsafe and SimaticSafeKinematics settings. It then
 * passes this type's option name to the injected memory card filter, and lets the KinPlus and
 * motion interpreter filters adjust their own options on the same graph. Two protected helpers can
 * reveal an article-specific PROFINET option or hide one bus adapter value, and accessory MLFBs
 * pass through unchanged.
 */
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.Helper;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType
{
    internal class MemoryCardCpu : IAccessoryTypeFilter
    {
        private const string MemoryCardOptionName = "MicroMemoryCard_ArticlesArticles";
        private const string RuntimeOptionSafeKinematicsOptionName = "RuntimeOption_SafeKinematics";
        private const string ProfiNetArticlesFor6Ag1 = "ProfiNetArticlesFor6AG1";
        private const string ProfiNetArticlesFor6Ag2 = "ProfiNetArticlesFor6AG2";
        private const string ProfiNetArticles = "ProfiNetArticles";
        private const string ArticleStartsWith6Ag1 = "6AG1";
        private const string ArticleStartsWith6Ag2 = "6AG2";
        /// <summary>
        /// Shared memory-card filter; FilterItems passes it MemoryCardOptionName so it acts on this
        /// type's option.
        /// </summary>
        private readonly IMemoryCardFilter _memoryCardFilter;

        protected IProductService ProductService { get; }
        protected IKinPlusFilter KinPlusFilter { get; }
        protected IMotionInterpreterFilter MotionInterpreterFilter { get; }

        public MemoryCardCpu(
            IProductService productService,
            IKinPlusFilter kinPlusFilter,
            IMotionInterpreterFilter motionInterpreterFilter,
            IMemoryCardFilter memoryCardFilter)
        {
            ProductService = productService;
            KinPlusFilter = kinPlusFilter;
            MotionInterpreterFilter = motionInterpreterFilter;
            _memoryCardFilter = memoryCardFilter;
        }

        public virtual void FilterItems(
            IProductDefinitionGraph accessoryTypeGraph,
            string catalogMlfb,
            IEnumerable<Group> accessoryGroups,
            Device device,
            Slot slot,
            ISolutionGraph solutionGraph)
        {
            // Enumerates the groups once into an array, reusing the sequence itself when it
            // already is one, so the helpers below can walk it again without re-running a deferred
            // query.
            var accessoryGroupsArray = accessoryGroups as Group[] ?? accessoryGroups.ToArray();

            // Runs in a fixed sequence on the same graph: safe kinematics, then the memory card
            // filter, then KinPlus, then the motion interpreter option.
            SetSafeKinematics(accessoryTypeGraph, device, accessoryGroupsArray, catalogMlfb);
            _memoryCardFilter.FilterItems(accessoryTypeGraph, catalogMlfb, accessoryGroups, device, slot, solutionGraph, MemoryCardOptionName);
            KinPlusFilter.SetMotionControlKinPlus(accessoryTypeGraph, device, catalogMlfb, accessoryGroupsArray);
            MotionInterpreterFilter.SetMotionInterpreterOption(accessoryTypeGraph, device, accessoryGroupsArray);
        }

        protected virtual void SetArticleDependentBuVisibility(string catalogMlfb, List<Option> accessoryOptions)
        {
            // The 6AG1 prefix is checked before 6AG2. The method only ever turns an option
            // visible, and leaves the options untouched when no prefix matches or the named option
            // is absent.
            if (catalogMlfb.StartsWith(ArticleStartsWith6Ag1))
            {
                var articleOption = accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag1);
                if (articleOption != null)
                {
                    articleOption.DefaultVisible = true;
                }
            }
            else if (catalogMlfb.StartsWith(ArticleStartsWith6Ag2))
            {
                var articleOption = accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticlesFor6Ag2);
                if (articleOption != null)
                {
                    articleOption.DefaultVisible = true;
                }
            }
        }

        protected void HideBusAdapter2XM12(IProductDefinitionGraph accessoryTypeGraph, string catalogMlfb, IEnumerable<Option> accessoryOptions)
        {
            // Acts only for catalog articles in the WithoutBA2xM12 article group; for every other
            // article all ProfiNetArticles values stay as they are.
            if (!ProductService.IsMemberOfArticleGroup(catalogMlfb, "WithoutBA2xM12"))
            {
                return;
            }

            var articleOption = accessoryOptions.FirstOrDefault(p => p.Name == ProfiNetArticles) as ArticleOption;
            if (articleOption == null)
            {
                return;
            }

            // Finds the first value whose article has exactly this MLFB; values whose article
            // lookup returns null are skipped by the null-conditional.
            var articleOptionValue = accessoryTypeGraph.GetOptionValues(articleOption).OfType<ArticleOptionValue>().ToList()
                                                       .FirstOrDefault(a => accessoryTypeGraph.GetArticle(a)?.Mlfb == "6ES7193-6AM00-0AA0");
            if (articleOptionValue == null)
            {
                return;
            }

            // Clearing all three flags hides the value and makes sure it is neither preselected
            // nor kept as a user choice.
            articleOptionValue.DefaultActive = false;
            articleOptionValue.DefaultVisible = false;
            articleOptionValue.UserSelected = false;
        }

        private void SetSafeKinematics(IProductDefinitionGraph accessoryTypeGraph, Device device, IEnumerable<Group> accessoryGroups, string mlfb)
        {
            var safeKinematicOption = GetSafeKinematicOption(accessoryTypeGraph, accessoryGroups);
            if (null == safeKinematicOption)
            {
                return;
            }

            // Example: a capable article with Failsafe off gives a hidden option, while a capable
            // article with Failsafe on shows it.
            safeKinematicOption.DefaultVisible = IsSafeKinematicsCapable(mlfb) && IsFailsafeActive(device);
            // The default is true only when the device's SimaticSafeKinematics key is true and
            // Failsafe is on, so switching Failsafe off also clears the default.
            safeKinematicOption.DefaultValue = IsSafeKinematicsEnabled(device);
        }

        private bool IsSafeKinematicsCapable(string mlfb)
        {
            // A null or empty MLFB counts as not capable without querying the product service.
            return !string.IsNullOrEmpty(mlfb) && ProductService.GetArticlePropertyValue(mlfb, "MotionControlSimaticSafeKinematics").AsBool();
        }

        private static bool IsFailsafeActive(Device device)
        {
            return device.Properties["Failsafe"].IsTruthy();
        }

        private static bool IsSafeKinematicsEnabled(Device device)
        {
            return device.GetKeyValueAsBool("SimaticSafeKinematics") && IsFailsafeActive(device);
        }

        private static OptionBool GetSafeKinematicOption(IProductDefinitionGraph accessoryTypeGraph, IEnumerable<Group> accessoryGroups)
        {
            // Only the first group is searched. An empty sequence, or a group without an
            // OptionBool of that name, yields null, and SetSafeKinematics then does nothing.
            var group = accessoryGroups.FirstOrDefault();
            if (null == group)
                return null;

            var safeKinematicOption =
                accessoryTypeGraph.GetOptionsFromGroup(group)
                                  .OfType<OptionBool>()
                                  .FirstOrDefault(articleOption => articleOption.Name == RuntimeOptionSafeKinematicsOptionName);
            return safeKinematicOption;
        }

        public bool HasAccessoriesType(string catalogMlfb, Slot slot, ISolutionGraph solutionGraph)
        {
            return true;
        }

        /// <summary>
        /// Returns the accessory MLFBs unchanged; the method is virtual so a derived filter can map
        /// them.
        /// </summary>
        public virtual IEnumerable<string> MapAccessoryMlfbs(string catalogMlfb, IEnumerable<string> accessoryMlfbs, Device device, Slot slot, ISolutionGraph solutionGraph)
        {
            return accessoryMlfbs;
        }
    }
}
