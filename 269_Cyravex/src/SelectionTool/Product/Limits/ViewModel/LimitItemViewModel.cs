/*
 * Represents one limit for display: its name, its group, a table of properties, and an optional
 * details table whose rows decide whether a detailed view can be shown. Setters raise change
 * notifications only when the value actually changes. ShowDescriptionCommand opens a
 * DescriptionPopup that carries the limit name and the current description.
 */
using System.Data;
using Cyravex.SelectionTool.Product.Limits.View;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.SelectionTool.Product.Limits.ViewModel
{
    public class LimitItemViewModel : ViewModelBase
    {
        private readonly IPopupService _popupService;
        private string _description;
        private DataTable _detailsLimitsProperties;
        private string _groupName;
        private string _limitName;
        private DataTable _limitProperties;
        private bool _showDetailedLimits;

        public LimitItemViewModel(string limitName, DataTable limitsProperties, string topic, IPopupService popupService)
        {
            _popupService = popupService;
            LimitName = limitName;
            LimitProperties = limitsProperties;
            GroupName = topic;
            
            ShowDescriptionCommand = new DelegateCommand(OnShowDescriptionCommandExecute);
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (value == _description) return;
                _description = value;
                RaisePropertyChanged(nameof(Description));
            }
        }

        public DataTable DetailsLimitsProperties
        {
            get { return _detailsLimitsProperties; }
            set
            {
                // Besides its own notification, this also raises the two properties computed from
                // the details table, so bound views refresh both the DataView and the availability
                // flag.
                if (Equals(value, _detailsLimitsProperties)) return;
                _detailsLimitsProperties = value;
                RaisePropertyChanged(nameof(DetailsLimitsProperties));
                RaisePropertyChanged(nameof(DetailsLimitsPropertiesView));
                RaisePropertyChanged(nameof(HasDetailsProperties));
            }
        }

        public DataView DetailsLimitsPropertiesView => DetailsLimitsProperties?.DefaultView;

        public string GroupName
        {
            get { return _groupName; }
            private set
            {
                if (value == _groupName) return;
                _groupName = value;
                RaisePropertyChanged(nameof(GroupName));
            }
        }

        /// <summary>
        /// True only when there is more than one row. A null table gives null compared with 1,
        /// which is false, and a single row also gives false.
        /// </summary>
        public bool HasDetailsProperties => DetailsLimitsProperties?.Rows.Count > 1;

        public string LimitName {
            get { return _limitName; }
            set
            {
                if (value == _limitName) return;
                _limitName = value;
                RaisePropertyChanged(nameof(LimitName));
            }
        }

        public DataTable LimitProperties
        {
            get { return _limitProperties; }
            set
            {
                if (Equals(value, _limitProperties)) return;
                _limitProperties = value;
                RaisePropertyChanged(nameof(LimitProperties));
            }
        }

        public DelegateCommand ShowDescriptionCommand { get; } 

        public bool ShowDetailedLimits
        {
            get { return _showDetailedLimits; }
            set
            {
                if (Equals(value, _showDetailedLimits)) return;
                // The stored value is forced to false unless details exist. For example, setting
                // true with a one-row details table stores false. The early return compares the
                // requested value, not this computed result.
                _showDetailedLimits = HasDetailsProperties & value;
                RaisePropertyChanged(nameof(ShowDetailedLimits));
            }
        }

        public override void Reset()
        {
            // Disposes the details table, if there is one, before handing over to the base reset.
            DetailsLimitsProperties?.Dispose();
            base.Reset();
        }

        private void OnShowDescriptionCommandExecute()
        {
            // Description is read when the command runs, so the popup gets whatever was last
            // assigned, possibly null.
            _popupService.Show<DescriptionPopup>(new DescriptionViewModel(LimitName, Description));
        }
    }
}
