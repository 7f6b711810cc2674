/*
 * Abstract base for nodes of a failsafe tree: each node has a name fixed at construction, a
 * collection of child nodes, and flags that mark it as a detection, evaluation or reaction group.
 * Subclasses set those group flags and supply the automation id, enabled state and icon. The views
 * then bind to these members through the change notifications inherited from ViewModelBase.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    public abstract class FailsafeTreeItemViewModel : ViewModelBase
    {
        private bool _visible;
        private bool _isReactionGroup;
        private bool _isEvaluationGroup;
        private bool _isDetectionGroup;

        /// <summary>
        /// The collection is created once per node and cannot be replaced, so views bound to it see
        /// every change made through Add and Remove.
        /// </summary>
        public ObservableCollection<FailsafeTreeItemViewModel> Children { get; } = new ObservableCollection<FailsafeTreeItemViewModel>();

        protected FailsafeTreeItemViewModel(string name)
        {
            Name = name;
        }

        public bool IsDetectionGroup
        {
            get => _isDetectionGroup;
            protected set
            {
                // Assigning the current value returns early, so bindings are notified only on a
                // real change.
                if (value == _isDetectionGroup)
                {
                    return;
                }

                _isDetectionGroup = value;
                OnPropertyChanged();
            }
        }

        public bool IsEvaluationGroup
        {
            get => _isEvaluationGroup;
            protected set
            {
                if (value == _isEvaluationGroup)
                {
                    return;
                }

                _isEvaluationGroup = value;
                OnPropertyChanged();
            }
        }

        public bool IsReactionGroup
        {
            get => _isReactionGroup;
            protected set
            {
                if (value == _isReactionGroup)
                {
                    return;
                }

                _isReactionGroup = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the group flags and Visible, this raises no change notification, so bindings do
        /// not refresh when it changes in code.
        /// </summary>
        public bool IsSelected { get; set; }
        public string Name { get; }

        public bool Visible
        {
            get => _visible;
            set
            {
                // Setting Visible raises a notification even when the value is unchanged, because
                // there is no equality guard here.
                _visible = value;
                OnPropertyChanged();
            }
        }

        public abstract string AutomationId { get; }
        public abstract bool Enabled { get; }
        public abstract TreeItemIcon Icon { get; }
    }
}
