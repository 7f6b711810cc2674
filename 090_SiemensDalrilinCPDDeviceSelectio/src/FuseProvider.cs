using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Services;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Provider for the 3NA and 3NE fuse families; size data comes from the injected IEC fuse
    /// selector.
    /// </summary>
    public class FuseProvider : DeviceProvider
    {
        private readonly IIecFuseSelector m_IecFuseSelector;

        /// <summary>
        /// Initialises a new instance of the <see cref="FuseProvider"/> class.
        /// </summary>
        /// <param name="mlfbRegex">Regex to find similar mlfbs.</param>
        /// <param name="services">The backendservices for this device provider.</param>
        /// <param name="iecFuseSelector">Selector for IEC Fuse properties</param>
        public FuseProvider(string mlfbRegex, ICpdBackendServiceContainer services, IIecFuseSelector iecFuseSelector)
            : base(mlfbRegex, services)
        {
            m_IecFuseSelector = iecFuseSelector;
        }

        /// <summary>
        /// Creates a list of all possible MLFBs, formatted for UI list control, convenient to give to a table
        /// </summary>
        /// <returns>A list of all possible MLFbs</returns>
        public override IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs inputArgs)
        {
           
            // Null when no regex is set or no TechnicalDataProvider is available, in which case
            // Count throws.
            IList<string> mlfbs = ArticlesForMlfbRegex;

            if (mlfbs.Count == 0)
            {
                //process MlfbRegex with terminal code
                Mlfb mlfbReg = new Mlfb(MlfbRegex);
                // Retries once with the formatted form of the regex carrying the terminal code;
                // the setter keeps the old regex if the formatted string is empty.
                MlfbRegex = mlfbReg.FormattedString;

                mlfbs = ArticlesForMlfbRegex;
            }
            // Without input arguments the temperature check runs against 0 °C.
            int temperatureInPanel = 0;
            if (inputArgs != null)
            {
                temperatureInPanel = inputArgs.TemperatureInsidePanel;
            }

            // Articles is the shared list, so earlier results are discarded and callers holding
            // the returned reference see it refilled.
            Articles.Clear();
            foreach (string fixedMlfb in mlfbs)
            {

                if (!CheckAmbientTemperature(fixedMlfb, temperatureInPanel))
                {
                    //current MLFB doesn't have correct ambient temperature
                    continue;
                }

                IFuseDetails fuseDetails = m_IecFuseSelector.GetFuseDetails(fixedMlfb);
                // Without fuse details the article is still listed, with a null device size.
                DeviceSize deviceSize = fuseDetails != null ? DeviceSize.ForFuse(fuseDetails.Size) : null;
                ComplementedMlfb newMlfb = new ComplementedMlfb(MlfbRegex, fixedMlfb, DeviceType.DalrilinHrcFuseSystems3Na, deviceSize);
                Articles.Add(newMlfb);
            }

            SortArticles();

            return Articles;
        }

        /// <summary>
        /// Determines a list of Regular expressions, where every expression matches a single member in this device family
        /// </summary>
        /// <param name="mlfbRegex">The mlfb-regex to search for.</param>
        /// <param name="doUnitTest">Indicates test data should be used.</param>
        /// <param name="useCpdPmdMlfbs">Indicates whether PMD mlfbs should be used instead of the TechnicalDataProvider.</param>
        /// <returns>The regular expressions for which we want to find similar devices, empty list if no type of current exists for this device</returns>
        public override IList<MlfbRegex> GetSimilarDevicesWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, bool useCpdPmdMlfbs)
        {
            if (mlfbRegex == null)
            {
                throw new System.ArgumentNullException(nameof(mlfbRegex));
            }

            // Only the dashed form with an anchored "^3NA" start is widened; other fuses fall back
            // to the base behaviour.
            if (mlfbRegex.DashedWithTerminals.StartsWith("^3NA"))
            {
                return GetSimilar3NAsWithAnyCurrent(mlfbRegex, doUnitTest, useCpdPmdMlfbs);
            }

            return base.GetSimilarDevicesWithAnyCurrent(mlfbRegex, doUnitTest, useCpdPmdMlfbs);
        }
        
        /// <summary>
        /// Determines a list of Regular expressions, where every expression matches 3NA devices with different current ratings
        /// </summary>
        private IList<MlfbRegex> GetSimilar3NAsWithAnyCurrent(MlfbRegex mlfbRegex, bool doUnitTest, bool useCpdPmdMlfbs)
        {
            StringBuilder builder = new StringBuilder(mlfbRegex.DashedWithTerminals);
            // Replaces characters 6 and 7 of the dashed regex with wildcards so that articles
            // differing only there are matched; the regex needs at least 8 characters or the
            // indexer throws.
            builder[6] = '.';
            builder[7] = '.';

            MlfbRegex mlfbRegex3NA = new MlfbRegex(builder.ToString());

            IList<MlfbRegex> rtn = new List<MlfbRegex>();
            // Each found article becomes its own MlfbRegex, so each entry matches a single device.
            foreach (var article in FindArticlesForMlfbRegex(mlfbRegex3NA, doUnitTest, useCpdPmdMlfbs, Services))
            {
                rtn.Add(article);
            }

            return rtn;
        }
    }
}
