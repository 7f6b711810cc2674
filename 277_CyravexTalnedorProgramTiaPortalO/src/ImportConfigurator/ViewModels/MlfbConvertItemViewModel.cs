/*
 * Holds one invalid MLFB from the imported project together with its candidate replacements. The
 * user's choice is recorded in the SelectedSubstituteMlfbs dictionary shared through the
 * ServiceWrapper, keyed by the original MLFB. Construction searches for candidates at once: an
 * unknown status asks MlfbHelper for possible matches among all MLFBs, while any other status
 * offers only the known substitute. Selecting a candidate or toggling ExplicittNoRelation rewrites
 * the dictionary entry, and a new selection also reruns the AccessoryValues action on the core
 * model. GetCurrentRelation reports the chosen substitute, or null when no relation is wanted.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions.AccessoryDisplayInspectors;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ImportConfigurator.ViewModels
{
    public class MlfbConvertItemViewModel : ViewModelBase
    {
        #region Fields

        private readonly IUserSelectionConfiguratorCore _core;
        private readonly ServiceWrapper _serviceWrapper;
        /// <summary>
        /// Catalog of MLFBs that the wrapper shares with all its items. An empty list makes
        /// FindComparableMlfbs return early and leave ComparableMlfbs null.
        /// </summary>
        private IEnumerable<string> _allMlfbs;

        private IEnumerable<ProductStatus> _comparableMlfbs;
        private bool _explicitNoRelation;
        private ProductStatus _selectedComparableMlfb;

        #endregion Fields

        #region Constructors

        public MlfbConvertItemViewModel(ProductStatus mlfbSubstitute, IEnumerable<string> allMlfbs, ServiceWrapper serviceWrapper, IUserSelectionConfiguratorCore core)
        {
            MlfbSubstitute = mlfbSubstitute;
            _allMlfbs = allMlfbs;
            _serviceWrapper = serviceWrapper;
            _core = core;

            // _comparableMlfbs is still null at this point, so the search always runs during
            // construction.
            if (ComparableMlfbs == null)
            {
                FindComparableMlfbs();
            }
        }

        #endregion Constructors

        #region Properties

        public IEnumerable<ProductStatus> ComparableMlfbs
        {
            get => _comparableMlfbs;
            set
            {
                _comparableMlfbs = value;
                RaisePropertyChanged(nameof(ComparableMlfbs));
            }
        }

        /// <summary>
        /// Changing the flag also rewrites this item's dictionary entry with the currently selected
        /// candidate, which may still be null.
        /// </summary>
        public bool ExplicittNoRelation
        {
            get=>_explicitNoRelation;
            set
            {
                _explicitNoRelation = value; 
                UpdateInvalidMlfb();
                RaisePropertyChanged(nameof(ExplicittNoRelation));
            }
        }
        /// <summary>
        /// Key of the shared dictionary. It is an empty string when there is no substitute record.
        /// </summary>
        public string InvalidMlfb => MlfbSubstitute != null ? MlfbSubstitute.OriginalMlfb : string.Empty;

        public string MlfbStatus => (MlfbSubstitute != null) ? MlfbSubstitute.Flag : "unknown";

        public ProductStatus MlfbSubstitute { get; private set; }

        public ProductStatus SelectedComparableMlfb
        {
            get => _selectedComparableMlfb;
            set
            {
                _selectedComparableMlfb = value;
                UpdateInvalidMlfb();
                RaisePropertyChanged(nameof(SelectedComparableMlfb));
                RefreshAccessoryValues();
            }
        }

        public string SubstituteMlfb => MlfbSubstitute != null ? MlfbSubstitute.SubstituteMlfb : string.Empty;

        #endregion Properties

        #region Methods

        private void FindComparableMlfbs()
        {
            if (!_allMlfbs.Any())
            {
                return;
            }

            var tempComparableMlfbs = new List<ProductStatus>();

            // For example, status unknown sends the original MLFB and the full catalog to
            // MlfbHelper. Status removed adds the known substitute as the only candidate and sets
            // ExplicittNoRelation.
            if (MlfbStatus == "unknown")
            {
                tempComparableMlfbs = MlfbHelper.GetPossibleMlfbs(MlfbSubstitute.OriginalMlfb, _allMlfbs).ToList();
            }
            else
            {
                tempComparableMlfbs.Add(MlfbSubstitute);
                if (MlfbStatus == "removed" || MlfbStatus == "limitedReplace")
                {
                    // This is set before any candidate is selected, so the dictionary entry is
                    // first written with null and then overwritten when the first candidate is
                    // selected below.
                    ExplicittNoRelation = true;
                }
            }

            ComparableMlfbs = tempComparableMlfbs;

            // Selecting the first candidate runs the setter, which stores it in the shared
            // dictionary and recomputes accessory values.
            if (ComparableMlfbs != null && ComparableMlfbs.Any())
            {
                SelectedComparableMlfb = ComparableMlfbs.First();
            }
        }

        public string GetCurrentRelation()
        {
            // For a removed MLFB this returns null even though its substitute is selected, because
            // the search set ExplicittNoRelation.
            return ExplicittNoRelation ? null : SelectedComparableMlfb?.SubstituteMlfb;
        }

        public override void Refresh()
        {
            // Searches only when no candidate list exists, so an item that has already searched
            // keeps its list and selection.
            if (ComparableMlfbs == null)
            {
                FindComparableMlfbs();
            }
        }

        private void RefreshAccessoryValues()
        {
            var connectionFactory = new ConnectionFactory(_serviceWrapper);

            var accessoryValueAction = new AccessoryValues(_serviceWrapper, connectionFactory);
            // Runs over the whole core model with an empty business-object list, so a single
            // selection change recomputes accessory values for the entire model.
            accessoryValueAction.Execute(_core.Model, Enumerable.Empty< UserSelectionConfiguratorBusinessObject>());
        }

        private void RemoveInvalidMlfb()
        {
            if (_serviceWrapper.SelectedSubstituteMlfbs.ContainsKey(InvalidMlfb))
            {
                _serviceWrapper.SelectedSubstituteMlfbs.Remove(InvalidMlfb);
            }
        }

        public override void Reset()
        {
            base.Reset();
            // The backing fields are written directly, so no setter runs: the shared dictionary
            // entry stays and these properties raise no change notifications.
            _comparableMlfbs = null;
            _selectedComparableMlfb = null;
            MlfbSubstitute = null;
            _allMlfbs = null;
        }

        /// <summary>
        /// Adds or replaces the entry. Two items with the same original MLFB share one key, so the
        /// later write wins.
        /// </summary>
        private void UpdateInvalidMlfb()
        {
            if (_serviceWrapper.SelectedSubstituteMlfbs.ContainsKey(InvalidMlfb))
            {
                _serviceWrapper.SelectedSubstituteMlfbs[InvalidMlfb] = SelectedComparableMlfb;
            }
            else
            {
                _serviceWrapper.SelectedSubstituteMlfbs.Add(InvalidMlfb, SelectedComparableMlfb);
            }
        }
        #endregion Methods
    }
}
