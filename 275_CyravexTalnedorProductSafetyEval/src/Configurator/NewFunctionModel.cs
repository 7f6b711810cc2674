/*
 * Collects input for a new function within an area. The area's standard decides whether a safety
 * integrity level or a performance level is required, and IsValid checks that only the required
 * kind is set. ToFunction then builds a Function with a fresh Guid and binds it to the root and
 * the safety values service. Name falls back to a localized default whenever it is set empty.
 */
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator
{
    public class NewFunctionModel
    {
        private readonly string _defaultName;
        private readonly Root _root;
        private readonly SafetyValuesService _safetyValuesService;
        private string _name;

        /// <summary>
        /// _defaultName must be assigned before Name, because the Name setter falls back to it;
        /// reversing those two lines would store null.
        /// </summary>
        public NewFunctionModel(Area currentArea, Root root, SafetyValuesService safetyValuesService)
        {
            _root = root;
            _safetyValuesService = safetyValuesService;
            var standard = currentArea.Standard;
            _defaultName = new ProgramText("SafetyEvaluation.NewFunction.DefaultFunctionName").Text;
            Name = _defaultName;
            // For any standard other than these two, both flags are false and IsValid accepts
            // every combination of levels.
            SafetyIntegrationLevelRequired = standard == SafetyStandard.Iec62061;
            PerformanceLevelRequired = standard == SafetyStandard.Iso138491;
            PerformanceLevels = DefaultValues.GetPerformanceLevels().ToList();
            SafetyIntegrityLevels = DefaultValues.GetSafetyIntegrityLevels().ToList();
            PerformanceLevel = PerformanceLevel.NotApplicable;
            SafetyIntegrityLevel = SafetyIntegrityLevel.NotApplicable;
            // Where is deferred, so Areas reflects the contents of root.Areas each time it is
            // enumerated, not as they were at construction.
            Areas = root.Areas.Where(a => a.Standard == standard);
        }

        public IEnumerable<Area> Areas { get; }

        public string Description { get; set; }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                if (string.IsNullOrEmpty(_name))
                {
                    _name = _defaultName;
                }
            }
        }

        public PerformanceLevel PerformanceLevel { get; set; }

        /// <summary>
        /// The constructor does not assign this property, so it stays null until a caller sets it,
        /// and ToFunction passes it on as it is.
        /// </summary>
        public EvaluatePerformanceLevelModel PerformanceLevelEvaluationValues { get; set; }

        public bool PerformanceLevelRequired { get; }

        public IEnumerable<PerformanceLevel> PerformanceLevels { get; }

        public bool SafetyIntegrationLevelRequired { get; }

        public SafetyIntegrityLevel SafetyIntegrityLevel { get; set; }

        public EvaluateSafetyIntegrityLevelModel SafetyIntegrityLevelEvaluationValues { get; set; }

        public IEnumerable<SafetyIntegrityLevel> SafetyIntegrityLevels { get; }

        /// <summary>
        /// Example: in an Iec62061 area with SafetyIntegrityLevel set to Sil2 and PerformanceLevel
        /// left NotApplicable, the result is true; setting any PerformanceLevel makes it false.
        /// </summary>
        public bool IsValid()
        {
            if (SafetyIntegrationLevelRequired)
            {
                if (PerformanceLevel != PerformanceLevel.NotApplicable || SafetyIntegrityLevel == SafetyIntegrityLevel.NotApplicable)
                {
                    return false;
                }
            }

            if (PerformanceLevelRequired)
            {
                if (SafetyIntegrityLevel != SafetyIntegrityLevel.NotApplicable || PerformanceLevel == PerformanceLevel.NotApplicable)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does not call IsValid. Each call creates a new Id, so two calls produce two distinct
        /// functions. SetContext runs only after every property has been copied in.
        /// </summary>
        public Function ToFunction()
        {
            var result = new Function
            {
                Name = Name,
                RequiredPerformanceLevel = PerformanceLevel,
                RequiredSafetyIntegrityLevel = SafetyIntegrityLevel,
                Description = Description,
                Id = Guid.NewGuid(),
                SafetyIntegrityLevelEvaluationLevels = SafetyIntegrityLevelEvaluationValues,
                PerformanceLevelEvaluationLevels = PerformanceLevelEvaluationValues
            };

            result.SetContext(_root, _safetyValuesService);

            return result;
        }
    }
}
