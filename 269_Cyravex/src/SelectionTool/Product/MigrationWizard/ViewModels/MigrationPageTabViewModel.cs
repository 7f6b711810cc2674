/*
 * Describes one wizard page tab: its label, its selection state, the page object it stands for,
 * and an automation id. The id is the label unless the internal constructor supplies one of its
 * own.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class MigrationPageTabViewModel : ViewModelBase
    {   
        private bool _isSelected;

        public MigrationPageTabViewModel(string label, object migrationArea)
        {
            Label          = label;
            // The value matches the field's default, so no change notification is raised here.
            IsSelected     = false;
            MigrationArea  = migrationArea;
            AutomationId = label;
        }

        internal MigrationPageTabViewModel(string automationId, string label, object migrationArea) : this(label, migrationArea)
        {
            // Runs after the chained constructor, so it replaces the label-based id.
            AutomationId   = automationId;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (value.Equals(_isSelected))
                    return;

                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public string AutomationId { get; }
        public string Label { get; set; }

        public object MigrationArea { get; set; }
    }
}
