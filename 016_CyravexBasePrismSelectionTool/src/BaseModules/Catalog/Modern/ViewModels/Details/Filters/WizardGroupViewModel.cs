// WizardGroupViewModel: one group of the configuration wizard with its options and visible subgroups
// (missing from the first commit; written from ConfigurationWizardAssistantViewModel, its caller).
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ValueObjects;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details.Filters
{
    internal class WizardGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// The core is shared with every subgroup and option created below, so the whole tree reads
        /// from one wizard state.
        /// </summary>
        private readonly ConfigurationWizardCore _core;
        /// <summary>
        /// Null until Groups is first read; Dispose sets it back to null so the next read rebuilds
        /// it.
        /// </summary>
        private List<WizardGroupViewModel> _groups;
        private List<WizardOptionViewModel> _options;

        /// <summary>
        /// The constructor does no work; texts, states and children are fetched from the core only
        /// when read.
        /// </summary>
        public WizardGroupViewModel(IBusinessObject group, ConfigurationWizardCore core)
        {
            BusinessObject = group;
            _core = core;
        }

        public IBusinessObject BusinessObject { get; }

        /// <summary>
        /// Null when the business object is not a Group, in which case IsProductType is false.
        /// </summary>
        public Group Group => BusinessObject as Group;

        /// <summary>
        /// Read from the core on every access; nothing is cached.
        /// </summary>
        public string Text => _core.GetText(BusinessObject, TextTypes.Value);

        public bool IsVisible => ConfigurationWizardHelper.GetVisibleStatus(BusinessObject);

        /// <summary>A product-type group is the one whose devices the wizard creates.</summary>
        public bool IsProductType => Group?.ProductType ?? false;

        public string State => ConfigurationWizardHelper.GetStatus(BusinessObject);

        /// <summary>
        /// Built on first access and then reused. It asks for ReturnGroupTypes.All, so invisible
        /// subgroups are included, and callers can filter them with IsVisible.
        /// </summary>
        public IEnumerable<WizardGroupViewModel> Groups =>
            _groups ??= _core.GetGroups(BusinessObject, ReturnGroupTypes.All).Select(group => new WizardGroupViewModel(group, _core)).ToList();

        public IEnumerable<WizardOptionViewModel> Options =>
            _options ??= _core.GetOptions(BusinessObject).Select(option => new WizardOptionViewModel(option, _core)).ToList();

        /// <summary>
        /// Only children that were actually built are disposed. The caches are then cleared, so
        /// reading Groups or Options again creates fresh view models.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _groups?.ForEach(group => group.Dispose());
            _options?.ForEach(option => option.Dispose());
            _groups = null;
            _options = null;
        }
    }
}
