/*
 * Holds the fixed descriptor list for the test-data product group and passes it to
 * PmdDescrCollectionBase.
 */
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.TestData;
using System.Collections.Generic;

namespace Siemens.Dalrilin.PmdDataLib.Pmds
{
    internal class PmdTestDataDescrCollection : PmdDescrCollectionBase
    {
        public PmdTestDataDescrCollection()
            : base(m_PmdDescrs) { }

        /// <summary>
        /// Five entries, F through J, taken from TestData.
        /// </summary>
        private static readonly IEnumerable<PmdDescr> m_PmdDescrs = new List<PmdDescr>
        {
           PMD_TESTDATA_F, PMD_TESTDATA_G, PMD_TESTDATA_H, PMD_TESTDATA_I, PMD_TESTDATA_J
        };
    }
}
