/*
 * Test base for main switch filters. Result lists pass through unchanged, and every result list
 * the test creates is a MainSwitchFilterResultList, so the main switch flags can be read on it.
 * Derived test classes supply the concrete filter and the input combinations.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class MainSwitchFilterTest : BaseFilterTest
    {
        protected override IList<BaseFilterResultList> CheckResultLists(IList<BaseFilterResultList> resultsList)
        {
            return resultsList;
        }
        protected override BaseFilterResultList CreateResultList(BaseInputArgs inputArgs, IList<string> expectedResults, IFilterResult result, DeviceFilterLog filterLog)
        {
            return new MainSwitchFilterResultList(inputArgs, expectedResults, result, filterLog);
        }
    }
}
