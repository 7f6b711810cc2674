/*
 * Wraps one Function so a view can show its achieved and required performance level, its safety
 * integrity level and its Pfhd, all read live from the Function. A command shows a message for the
 * required level of the function's standard. Because these properties only forward values, a
 * caller must invoke Update after the function changes for bindings to refresh.
 */
using Cyravex.Base.Ui.Mvvm;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.Messages;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class LevelIndicatorViewModel : ViewModelBase
    {
        private readonly Function _function;
        private readonly IMessageViewer _messageViewer;

        public LevelIndicatorViewModel(IMessageViewer messageViewer, Function function)
        {
            _messageViewer = messageViewer;
            _function = function;
            ShowViolationsCommand = new DelegateCommand(ShowViolations);
        }

        public bool HasViolations => _function.HasViolations;
        public PerformanceLevel PerformanceLevel => _function.PerformanceLevel;
        /// <summary>
        /// Reading this requires the function's Pfhd to have a value, because Nullable.Value throws
        /// InvalidOperationException when it is null.
        /// </summary>
        public double Pfhd => _function.Pfhd!.Value;
        public PerformanceLevel RequiredPerformanceLevel => _function.RequiredPerformanceLevel;
        public SafetyIntegrityLevel RequiredSafetyIntegrityLevel => _function.RequiredSafetyIntegrityLevel;
        public SafetyIntegrityLevel SafetyIntegrityLevel => _function.SafetyIntegrityLevel;
        public DelegateCommand ShowViolationsCommand { get; }
        public SafetyStandard Standard => _function.Standard;

        private void ShowViolations()
        {
            // The two checks are independent, so a standard other than Iso138491 or Iec62061 shows
            // no message at all.
            if (_function.Standard == SafetyStandard.Iso138491)
            {
                _messageViewer.Show(new[] { new PerformanceLevelMessage(RequiredPerformanceLevel) });
            }

            if (_function.Standard == SafetyStandard.Iec62061)
            {
                _messageViewer.Show(new[] { new SafetyIntegrityLevelMessage(RequiredSafetyIntegrityLevel) });
            }
        }

        /// <summary>
        /// Only these three properties are re-announced, so bindings to PerformanceLevel,
        /// SafetyIntegrityLevel, Pfhd or Standard keep their old values after this call.
        /// </summary>
        public void Update()
        {
            OnPropertyChanged(nameof(RequiredPerformanceLevel));
            OnPropertyChanged(nameof(RequiredSafetyIntegrityLevel));
            OnPropertyChanged(nameof(HasViolations));
        }
    }
}
