namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using Siemens.Dalrilin.CPD.Common;
    using Siemens.Dalrilin.CPD.Common.Services;
    using Siemens.Dalrilin.PmdDataLib.Common;

    /// <summary>
    /// Handler for defining and sorting device mlfb search spaces
    /// </summary>
    public class MlfbSearchSpaceHandler
    {
        /// <summary>
        /// Set only by the constructor or by Set; it may stay null, in which case InitSearchSpace
        /// leaves the search space empty unless a unit test or the command line flag is active.
        /// </summary>
        private IMlfbProvider m_MlfbProvider;

        /// <summary>
        /// Gets or sets the mlfb regex search space
        /// </summary>
        public IList<string> SearchSpace
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the device provider is called in a CPD unit test context.
        /// </summary>
        public bool DoUnitTest
        {
            get;
            set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MlfbSearchSpaceHandler"/> class.
        /// </summary>
        public MlfbSearchSpaceHandler()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MlfbSearchSpaceHandler"/> class.
        /// </summary>
        /// <param name="mlfbProvider">Mlfb from CD</param>
        public MlfbSearchSpaceHandler(IMlfbProvider mlfbProvider)
        {
            this.m_MlfbProvider = mlfbProvider;
        }

        /// <summary>
        /// Sets the mlfb search space and sorts it per the mlfb regex criteria
        /// </summary>
        /// <param name="mlfbRegex">Regex string for the MLFB searchspace</param>
        public void Create(string mlfbRegex)
        {
            // The order matters: the full list must be loaded first and the regex filter then
            // narrows and sorts it.
            this.InitSearchSpace(this.m_MlfbProvider, mlfbRegex);
            this.FilterAndSortSearchSpaceWithRegex(mlfbRegex);
        }

        /// <summary>
        /// Sets the mlfb search space and sorts it per the mlfb regex criteria
        /// </summary>
        /// <param name="mlfbProvider">Mlfb from CD</param>
        /// <param name="mlfbRegex">Regex string for the MLFB searchspace</param>
        public void Set(IMlfbProvider mlfbProvider, string mlfbRegex)
        {
            this.m_MlfbProvider = mlfbProvider;
            this.Create(mlfbRegex);
        }

        /// <summary>
        /// Sets the mlfb search space and sorts it per the mlfb regex criteria
        /// </summary>
        /// <param name="services">CPD backend service container</param>
        /// <param name="mlfbRegex">Mlfb regex </param>
        public void Set(ICpdBackendServiceContainer services, string mlfbRegex)
        {
            // With a null container the previously set provider is kept and used.
            if (null != services)
            {
                this.m_MlfbProvider = new TstMlfbProvider(services.TechnicalDataProvider);
            }

            this.Create(mlfbRegex);
        }

        /// <summary>
        /// Initializes the search space with all possible mlfbs
        /// </summary>
        /// <param name="mlfbProvider">Mlfb provider(CD)</param>
        /// <param name="mlfbRegex">Mlfb expression to be considered as search space</param>
        private void InitSearchSpace(IMlfbProvider mlfbProvider, string mlfbRegex)
        {
            // Reset first so that a null regex, or a case no branch handles, leaves an empty list
            // instead of the previous result.
            this.SearchSpace = [];

            if (null == mlfbRegex)
            {
                return;
            }

            bool useCpdPmdMlfb = Utility.HasCommandLineArg("-UseCpdPmdMlfbs", false, true);

            // The two export keys are not regexes; they select a precomputed list that the filter
            // step later leaves untouched.
            if (mlfbRegex == "Export_IEC" || mlfbRegex == "Export_UL")
            {
                this.SearchSpace = PmdHelper.GetPmdMlfbs(mlfbRegex, true).ToList();
            }
            else
            {
                if (null != mlfbProvider && !this.DoUnitTest && !useCpdPmdMlfb)
                {
                    // Define in which length the 3 MbfbPrefix should be divided
                    /// <summary>
                    /// If the mlfbRegex start with ^, the MlfbPrefix string is 1 char longer because of the ^.
                    /// Therefore the long must be 4, to divide the first 3 chars from the MlfbPrefix
                    /// If no ^ is included, the length must be 3, because the MlfbPrefix is not longer as 3 digits.
                    /// </summary>
                    int mlfbPrefixLength = mlfbRegex.StartsWith('^') ? 4 : 3;

                    // By default the whole regex is the prefix; it is cut only when longer than
                    // the prefix length. Example: "^3RT2..." becomes "^3RT", "3RT2..." becomes
                    // "3RT".
                    string mlfbPrefix = mlfbRegex.Substring(0);

                    // Just consider the first 3 Chars of the prefix, because MLFB is 12-Chars longs. 3 char before "-" + 1 (-) +3 char after + 1Char for series + 4 Chars for further infos (sometimes starts with -)
                    if (mlfbRegex.Length > mlfbPrefixLength)
                    {
                        mlfbPrefix = mlfbRegex.StartsWith('^') ? mlfbRegex.Substring(0, 4) : mlfbRegex.Substring(0, 3);
                    }

                    this.SearchSpace = DeviceProvider.FindArticlesForMlfbRegex(mlfbPrefix, mlfbProvider);
                }
                else if (this.DoUnitTest || useCpdPmdMlfb)
                {
                    this.SearchSpace = PmdHelper.GetPmdMlfbs(mlfbRegex).ToList();
                }
            }
        }

        /// <summary>
        /// Filters and sorts the searchspace with given mlfbRegex 
        /// </summary>
        /// <param name="mlfbRegex">Mlfb expression</param>
        private void FilterAndSortSearchSpaceWithRegex(string mlfbRegex)
        {
            if (null == mlfbRegex)
            {
                return;
            }

            // Any regex containing "Export" skips filtering, not just the two exact export keys.
            if (mlfbRegex.Contains("Export"))
            {
                ////If we are here, we are in an Export-PMD-Testcase. In this case, the searchspace hast been defined already 
                ////in method InitSearchSpace by the help of the method PmdHelper.GetPmdMlfbs(regex) and the export-mlfbs are
                ////allready sorted and cleaned up.
                return;
            }

            List<string> filteredSearchSpace = new List<string>();
            foreach (string mlfb in this.SearchSpace)
            {
                // Hyphens are removed before matching, so the regex must be written against the
                // hyphen-free form and the result list holds hyphen-free numbers.
                string cleanMlfb = mlfb.Replace("-", string.Empty, StringComparison.InvariantCulture);

                if (Regex.Match(cleanMlfb, mlfbRegex).Success)
                {
                    filteredSearchSpace.Add(cleanMlfb);
                }
            }

            // UnitTest stores the SearchSpace list in a file. The file must have the same order 
            // and therefore we need to sort the list.
            filteredSearchSpace.Sort();

            this.SearchSpace = filteredSearchSpace;
        }
    }
}
