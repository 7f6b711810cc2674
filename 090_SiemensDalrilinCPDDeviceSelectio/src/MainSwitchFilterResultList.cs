/*
 * Result list for main switch filter tests. It extends the base result list with two flags that
 * record whether the result used any higher rated current or any higher short-circuit current.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class MainSwitchFilterResultList : BaseFilterResultList
    {
        public MainSwitchFilterResultList(BaseInputArgs inputArgs, System.Collections.Generic.IList<string> expectedResults, IFilterResult result, DeviceFilterLog filterLog) : base(inputArgs, expectedResults, result, filterLog)
        {
        }
        /// <summary>
        /// Copies the two flags only when the source is not null; for a null source they keep their
        /// default false.
        /// </summary>
        public MainSwitchFilterResultList(MainSwitchFilterResultList src) : base(src)
        {
            if (src != null)
            {
                ResultUsesAnyHigherRatedCurrent = src.ResultUsesAnyHigherRatedCurrent;
                ResultUsesAnyHigherShortCircuitCurrent = src.ResultUsesAnyHigherShortCircuitCurrent;
            }
        }

        public bool ResultUsesAnyHigherRatedCurrent { get; set; }

        public bool ResultUsesAnyHigherShortCircuitCurrent { get; set; }
    }
}
