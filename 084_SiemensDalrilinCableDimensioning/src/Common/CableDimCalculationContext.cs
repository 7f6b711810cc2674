using System.Linq;

namespace Siemens.Dalrilin.CableDimensioning.Common
{
    /// <summary>
    /// Helper class describing methods and parameters that should be disabled during calculation
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("CalculationStepsSkipped = {CalculationStepsSkipped}")]
    public class CableDimCalculationStepSkipInfo
    {
        /// <summary>
        /// may be set to disable one or more calculation methods on calling CableDimCalculationControllerIec.Calculate() or CableDimCalculationControllerUl.Calculate()
        /// used in conjunction with logging to restrain the calculation om certain steps, when desired
        /// </summary>
        public System.Collections.Generic.List<StepSkip> SkippedCalculationSteps { get; set; } = new System.Collections.Generic.List<StepSkip>();
        /// <summary>
        /// True as soon as any step has been skipped, in any section.
        /// </summary>
        public bool CalculationStepsSkipped => SkippedCalculationSteps.Any();
        public void SkipCalculationStep(Section section, string stepname)
        {
            // A null step name is stored as empty, so consumers never see null StepName values.
            stepname ??= string.Empty;
            SkippedCalculationSteps.Add(new StepSkip(stepname, section));
        }
    }
    public class StepSkip
    {
        public string StepName { get; set; }
        public Section Section { get; set; }
        /// <summary>
        /// The parameterless constructor is protected, which keeps it from public code while
        /// leaving it for derived types and serializers.
        /// </summary>
        protected StepSkip() { }
        public StepSkip(string stepName, Section section)
        {
            StepName = stepName;
            Section = section;
        }
    }
}
