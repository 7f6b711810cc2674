// S71500Et200Mp, S7400: accessory calculators of the S7-1500 / ET 200MP and S7-400 families: a module gets the
// accessories that the user already chose for the accessory types it belongs to (missing from the first commit;
// the factory creates them for these device types).
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Filters.Accessories
{
    /// <summary>Presets the accessories chosen before for an accessory type (group) that the article is a member of.</summary>
    internal abstract class SelectionReuseCalculator : IAccessoryCalculator
    {
        private readonly IGroupService _groupService;
        private List<string> _preSetAccessoryTypes = new();

        protected SelectionReuseCalculator(IGroupService groupService)
        {
            _groupService = groupService;
        }

        /// <summary>The accessory types that the last preset took its accessories from.</summary>
        public IEnumerable<string> PreSetAccessoryTypes => _preSetAccessoryTypes;

        public IEnumerable<string> PreSetAccessories(IDictionary<string, IEnumerable<string>> accessoriesSelections, string mlfb)
        {
            var groups = new HashSet<string>(_groupService.GetGroupNames(mlfb) ?? Enumerable.Empty<string>());
            _preSetAccessoryTypes = accessoriesSelections.Keys.Where(groups.Contains).ToList();
            return _preSetAccessoryTypes.SelectMany(type => accessoriesSelections[type] ?? Enumerable.Empty<string>()).ToList();
        }
    }

    internal sealed class S71500Et200Mp : SelectionReuseCalculator
    {
        public S71500Et200Mp(IGroupService groupService) : base(groupService)
        {
        }
    }

    internal sealed class S7400 : SelectionReuseCalculator
    {
        public S7400(IGroupService groupService) : base(groupService)
        {
        }
    }
}
