/*
 * View model for one row of the converter dialog, wrapping a single ProductStatus. The constructor
 * builds the candidate list. For an "unknown" status the candidates come from
 * MlfbHelper.GetPossibleMlfbs over all MLFB strings; for any other status the status itself is the
 * only candidate. The first candidate is preselected, and GetCurrentRelation turns the selection
 * and the no-relation flag into the value the dialog reports. The flags "removed" and
 * "limitedReplace" force the no-relation flag on and disable its checkbox.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.MlfbConverter.ViewModels
{
    public class InvalidMlfbViewModel : ViewModelBase
    {
        #region Fields

        private readonly ICommercialService _commercialService;
        private readonly ILocaleAppComponent _localeAppComponent;
        private IEnumerable<string> _allMlfbs;
        private IEnumerable<ProductStatus> _comparableMlfbs;
        /// <summary>
        /// When true, GetCurrentRelation returns null whatever candidate is selected.
        /// </summary>
        private bool _explicitNoRelation;
        private ProductStatus _mlfbSubstitute;
        private bool _noRelationCheckBoxEnabled;
        private ProductStatus _selectedComparableMlfb;

        #endregion Fields

        #region Constructor

        public InvalidMlfbViewModel(ProductStatus mlfbSubstitute, IEnumerable<string> allMlfbs, ICommercialService commercialService, ILocaleAppComponent localeAppComponent)
        {
            this._mlfbSubstitute = mlfbSubstitute;
            this._allMlfbs = allMlfbs;
            this._commercialService = commercialService;
            this._localeAppComponent = localeAppComponent;
            SupportLinkClickCommand = new DelegateCommand(OnSupportLinkClickCommandExecute);

            // The field is always null at this point, so candidates are computed once in the
            // constructor. Refresh retries only when that run left the list unset.
            if (ComparableMlfbs is null)
                FindComparableMlfbs();
        }

        #endregion Constructor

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

        public bool ExplicittNoRelation
        {
            get => _explicitNoRelation;
            set
            {
                _explicitNoRelation = value;
                RaisePropertyChanged(nameof(ExplicittNoRelation));
            }
        }

        public DelegateCommand SupportLinkClickCommand { get; set; }

        public string InvalidMlfb => _mlfbSubstitute is not null
            ? _mlfbSubstitute.OriginalMlfb
            : string.Empty;

        /// <summary>
        /// Falls back to "unknown" when no status object is held, which is the same string
        /// FindComparableMlfbs tests for.
        /// </summary>
        public string MlfbStatus => _mlfbSubstitute is not null
            ? _mlfbSubstitute.Flag
            : "unknown";

        public bool NoRelationCheckBoxEnabled
        {
            get => _noRelationCheckBoxEnabled;
            set
            {
                _noRelationCheckBoxEnabled = value;
                RaisePropertyChanged(nameof(NoRelationCheckBoxEnabled));
            }
        }

        public ProductStatus SelectedComparableMlfb
        {
            get => _selectedComparableMlfb;
            set
            {
                _selectedComparableMlfb = value;
                RaisePropertyChanged(nameof(SelectedComparableMlfb));
            }
        }

        public string SubstituteMlfb => _mlfbSubstitute is not null
            ? _mlfbSubstitute.SubstituteMlfb
            : string.Empty;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Drops all held references after the base disposal. Afterwards InvalidMlfb and
        /// SubstituteMlfb return empty strings.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _comparableMlfbs = null;
            _selectedComparableMlfb = null;
            _mlfbSubstitute = null;
            _allMlfbs = null;
        }

        private void FindComparableMlfbs()
        {
            // With no MLFB strings at all, ComparableMlfbs stays null and the checkbox stays
            // disabled, so a later Refresh will try again.
            if (!_allMlfbs.Any())
                return;

            var m_listComp = new List<ProductStatus>();

            // MlfbStatus is the status Flag, so this branch is taken for the Flag string
            // "unknown".
            if (MlfbStatus is "unknown")
            {
                m_listComp = MlfbHelper.GetPossibleMlfbs(_mlfbSubstitute.OriginalMlfb, _allMlfbs).ToList();
                if (m_listComp.Any())
                {
                    // The no-relation checkbox is enabled only when at least one candidate was
                    // found.
                    NoRelationCheckBoxEnabled = true;
                }
            }
            else
            {
                // A status that is not unknown offers only itself as a candidate, so its
                // SubstituteMlfb becomes the relation.
                m_listComp.Add(_mlfbSubstitute);
                NoRelationCheckBoxEnabled = true;

                // For example, Flag "removed" sets ExplicittNoRelation and locks the checkbox, so
                // GetCurrentRelation returns null.
                if (MlfbStatus is "removed" or "limitedReplace")
                {
                    ExplicittNoRelation = true;
                    NoRelationCheckBoxEnabled = false;
                }
            }

            ComparableMlfbs = m_listComp;

            // Preselecting the first candidate means the row yields a relation without any user
            // choice.
            if (ComparableMlfbs is not null && ComparableMlfbs.Any())
                SelectedComparableMlfb = ComparableMlfbs.First();
        }

        /// <summary>
        /// Returns null when no relation is chosen explicitly or nothing is selected. Otherwise it
        /// returns the selected candidate's SubstituteMlfb, which itself may be null.
        /// </summary>
        public string GetCurrentRelation()
        {
            if (ExplicittNoRelation)
                return null;

            return SelectedComparableMlfb?.SubstituteMlfb;
        }

        /// <summary>
        /// Opens support for the selected candidate's SubstituteMlfb when it is set, otherwise for
        /// its OriginalMlfb. It does nothing when both are empty.
        /// </summary>
        private void OnSupportLinkClickCommandExecute()
        {
            if (!string.IsNullOrEmpty(this.SelectedComparableMlfb?.SubstituteMlfb))
            {
                this._commercialService.OpenSupportUrl(this.SelectedComparableMlfb.SubstituteMlfb, this._localeAppComponent.CurrentCulture);
            }
            else if (!string.IsNullOrEmpty(this.SelectedComparableMlfb?.OriginalMlfb))
            {
                this._commercialService.OpenSupportUrl(this.SelectedComparableMlfb.OriginalMlfb, this._localeAppComponent.CurrentCulture);
            }
        }

        /// <summary>
        /// Called by MasterViewModel when this row becomes selected. It recomputes only if no
        /// candidate list was ever set.
        /// </summary>
        public override void Refresh()
        {
            if (this.ComparableMlfbs is null)
                this.FindComparableMlfbs();
        }

        #endregion Methods
    }
}
