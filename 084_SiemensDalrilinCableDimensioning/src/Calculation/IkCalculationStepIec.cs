/*
 * Check step that runs the IEC Ik calculation for the current candidate cross-sections. When the
 * result is invalid, it marks sections as failed, so the controller moves them to their next
 * candidate. IkResult keeps the result of the latest call, and CableDimensioningController reads
 * it after a successful search.
 */
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Logger;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class IkCalculationStepIec : ICableDimensioningCalculationStep
    {
        private readonly CableDimensioningArgsIec m_Args;

        /// <summary>
        /// Runtime type name; the controller logs it when this step fails a section.
        /// </summary>
        public string Name => GetType().Name;

        public IkResultIec IkResult { get; private set; } = new IkResultIec();

        public IkCalculationStepIec(CableDimensioningArgsIec cableDimensioningArgs)
        {
            m_Args = cableDimensioningArgs;
        }

        public void CheckCrossSection(CableDimIntermediateResults intermediateResults, ICableDimensioningLogger? logger = null)
        {
            // Built anew on each call from the stored arguments and the candidates under test; the
            // return line is always PEN.
            var ikArgs = new IkArgsIec()
            {
                SectionResults = intermediateResults?.SectionResults!,
                SectionsSpecificArgs = m_Args.SectionsSpecificArgs,
                CurrentReturnLine = CurrentReturnLine.PEN,                
                Voltage = m_Args.FeederRatedVoltage,                
                PoleCountOfLoad = m_Args.PoleCountOfLoad,                
                Frequency = m_Args.Frequency,                
                InfeedIk3max = m_Args.MaxProspectiveShortCircuitCurrent,
                ShortCircuitTripCurrent = m_Args.ShortCircuitTripCurrent
            };

            IkResult = IkIec.Calculate(ikArgs, logger);

            // Only one side is failed. If an Outside section exists, only it is marked; otherwise
            // both inside sections are marked, where present. Example: with Outside present, the
            // inside candidates stay and only the outside cross-section advances.
            if (!IkResult.Valid)
            {
                CableDimSectionResult? alreadyFoundOutside = intermediateResults != null ? CableUtility.GetSection(intermediateResults.SectionResults, Section.Outside) : null;
                if (alreadyFoundOutside != null)
                {
                    alreadyFoundOutside.SetSuccessToFalse();
                }
                else
                {
                    intermediateResults?.SectionResults.GetSection(Section.InsideBeforeContactor)?.SetSuccessToFalse();
                    intermediateResults?.SectionResults.GetSection(Section.InsideAfterContactor)?.SetSuccessToFalse();
                }
            }
        }
    }
}
