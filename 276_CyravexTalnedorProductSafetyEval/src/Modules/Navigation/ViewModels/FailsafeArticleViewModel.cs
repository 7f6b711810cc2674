/*
 * Tree item for an article in the failsafe tree, recording which subsystem roles (detection,
 * evaluation, reaction) the article can fill. Roles come either from IVdmaCollection lookups by
 * the article's Mlfb or from the subsystems of its safety values. Each role flag is reported as
 * enabled only when it has been set and the article has that role, and Enabled is true when any of
 * the three is.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Calculation = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Navigation.ViewModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    public class FailsafeArticleViewModel : FailsafeTreeItemViewModel
    {
        private bool _enabledForDetection;
        private bool _enabledForEvaluation;
        private bool _enabledForReaction;

        public FailsafeArticleViewModel(string name, IReadOnlyArticle article, IVdmaCollection vdmaCollection) : base(name)
        {
            Article = article;
            // A null article gives a null Mlfb, which is still passed to all three lookups.
            string mlfb = Article?.Mlfb;

            IsReactionGroup = vdmaCollection.IsReactionGroup(mlfb);
            IsDetectionGroup = vdmaCollection.IsDetectionGroup(mlfb);
            IsEvaluationGroup = vdmaCollection.IsEvaluationGroup(mlfb);
        }
        
        public FailsafeArticleViewModel(string name, IReadOnlyArticle article, ICollection<Calculation.SafetyValues> safetyValues) : base(name)
        {
            Article = article;
            UpdateSafetyValues(safetyValues);
        }

        /// <summary>
        /// Recomputes the three roles from the given values; an empty collection clears all of
        /// them. It raises no property change, so bound views refresh only on a later notification.
        /// </summary>
        public void UpdateSafetyValues(ICollection<Calculation.SafetyValues> safetyValues)
        {
            IsReactionGroup = safetyValues.Any(s => s.Subsystem == SubsystemType.Reaction);
            IsEvaluationGroup = safetyValues.Any(s => s.Subsystem == SubsystemType.Evaluation);
            IsDetectionGroup = safetyValues.Any(s => s.Subsystem == SubsystemType.Detection);
        }

        public IReadOnlyArticle Article { get; }

        /// <inheritdoc />
        public override string AutomationId => GetAutomationId();
        
        /// <inheritdoc />
        public override bool Enabled => EnabledForDetection || EnabledForEvaluation || EnabledForReaction;

        public bool EnabledForDetection
        {
            // The setter stores the raw value even for an article without the detection role, but
            // the getter masks it. The value therefore appears only if the role is later added
            // through UpdateSafetyValues.
            get => IsDetectionGroup && _enabledForDetection;
            set
            {
                _enabledForDetection = value;
                OnPropertyChanged(nameof(EnabledForDetection));
                // Enabled depends on all three role flags, so it is notified alongside each one.
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool EnabledForEvaluation
        {
            get => IsEvaluationGroup && _enabledForEvaluation;
            set
            {
                _enabledForEvaluation = value;
                OnPropertyChanged(nameof(EnabledForEvaluation));
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool EnabledForReaction
        {
            get => IsReactionGroup && _enabledForReaction;
            set
            {
                _enabledForReaction = value;
                OnPropertyChanged(nameof(EnabledForReaction));
                OnPropertyChanged(nameof(Enabled));
            }
        }

        /// <inheritdoc />
        public override TreeItemIcon Icon => GetIcon();

        /// <summary>
        /// Encodes the roles as three digits before the name; an article with detection and
        /// reaction only, named "X", gives "101_X".
        /// </summary>
        private string GetAutomationId()
        {
            int hasDetection = IsDetectionGroup ? 1 : 0;
            int hasEvaluation = IsEvaluationGroup ? 1 : 0;
            int hasReaction = IsReactionGroup ? 1 : 0;
            
            return $"{hasDetection}{hasEvaluation}{hasReaction}_{Name}";
        }

        /// <summary>
        /// When an article has several roles, detection takes priority over evaluation and
        /// evaluation over reaction.
        /// </summary>
        private TreeItemIcon GetIcon()
        {
            if (IsDetectionGroup)
                return TreeItemIcon.Detection;
            if (IsEvaluationGroup)
                return TreeItemIcon.Evaluation;
            if (IsReactionGroup)
                return TreeItemIcon.Reaction;

            return TreeItemIcon.None;
        }
    }
}
