/*
 * Base view model for editing a group that holds the explorer, the navigation view model and a
 * culture provider passed in by subclasses, and exposes commands for removing and editing.
 * Subclasses decide through the abstract members whether each edit is allowed and what it does.
 * Removal is handled here by running the navigation's delete command and then telling the explorer
 * it was updated. LevelIndicator raises a change notification when set, while SafetyLayout and
 * SafetyLevel can only be set by subclasses.
 */
using System.Globalization;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    /// <summary>
    /// Wraps a <see cref="Group"/> to address some especial behavior regarding
    /// the UI representation. <br />
    /// Also it is ensured, that this VM represents only a distinct model instance.
    /// </summary>
    internal abstract class BaseGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// Kept only to resolve Culture, which asks the provider again on every read rather than
        /// caching a value.
        /// </summary>
        private readonly ICultureProvider _cultureProvider;
        private LevelIndicatorViewModel _levelIndicator;

        protected BaseGroupViewModel(
            ISafetyEvaluationExplorer explorer,
            NavigationViewModel navigation,
            ICultureProvider cultureProvider)
        {
            Explorer = explorer;
            Navigation = navigation;
            _cultureProvider = cultureProvider;

            // Same as MenuCommands in the Navigation-Module.
            RemoveCommand = new DelegateCommand(Remove, CanRemove);

            // Both edit commands pair an abstract action with an abstract guard, so availability
            // and behaviour come entirely from the subclass.
            EditSafetyValuesCommand = new DelegateCommand(EditSafetyValues, CanEditSafetyValues);
            EditSpecialValueCommand = new DelegateCommand(
                EditHierarchyLevelAndSafetyValues,
                CanEditHierarchyLevelAndSafetyValues
            );
        }

        protected CultureInfo Culture => _cultureProvider.GetCurrentCulture();

        public ICommand EditSafetyValuesCommand { get; }
        public ICommand EditSpecialValueCommand { get; }

        protected ISafetyEvaluationExplorer Explorer { get; }

        public LevelIndicatorViewModel LevelIndicator
        {
            get => _levelIndicator;
            set
            {
                _levelIndicator = value;
                // The notification is raised on every set, also when the same instance is assigned
                // again.
                OnPropertyChanged(nameof(LevelIndicator));
            }
        }

        protected NavigationViewModel Navigation { get; }

        public ICommand RemoveCommand { get; }
        public SafetyLayoutViewModel SafetyLayout { get; protected set; }
        public string SafetyLevel { get; protected set; }

        /// <summary>
        /// Removal is allowed by default, and subclasses override this to restrict it.
        /// </summary>
        protected virtual bool CanRemove()
        {
            return true;
        }

        protected abstract bool CanEditSafetyValues();

        internal abstract bool CanEditHierarchyLevelAndSafetyValues();

        protected abstract void EditSafetyValues();

        protected abstract void EditHierarchyLevelAndSafetyValues();

        /// <summary>
        /// Explorer.Updated runs after the navigation's delete command, so it reports the model as
        /// it is after the removal.
        /// </summary>
        private void Remove()
        {
            Navigation.DeleteCommand.Execute();
            Explorer.Updated();
        }
    }
}
