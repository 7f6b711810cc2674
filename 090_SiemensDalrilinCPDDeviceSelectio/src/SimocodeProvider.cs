/*
 * Builds Simocode device combinations for the device selector. ComplementMlfb narrows the catalog
 * articles matching the provider's MLFB pattern to IM and current-measure modules and picks one of
 * them. It then pairs that module with every base unit whose PMD control-voltage data and panel
 * temperature fit the input, collecting the results in the inherited Articles list.
 * GetPmdValuesForBaseUnit turns the PMD keys below into a connection type and a voltage
 * capability, and the static helpers classify or adjust MLFB strings. Articles is cleared at the
 * start of each ComplementMlfb call, so a previous call's results do not survive the next one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class SimocodeProvider : DeviceProvider
    {
        /// <summary>
        /// PMD attribute keys, read through the inherited GetPmd* lookups in
        /// GetPmdValuesForBaseUnit and GetPmdValuesForIM.
        /// </summary>
        public static readonly string PmdKey3UF7ConnectionTypeMainCircuit = "PMD_AAD322_001_000";//Connection type main circuit
        public static readonly string PmdKey3UF7ConnectionTypeControlCircuit = "PMD_AAB508_001_000";//Connection type control circuit

        public static readonly string PmdKey3UF7ControlVoltageType = "PMD_AAE082_001_000";//Control voltage type USpAdapter
        public static readonly string PmdKey3UF7ControlVoltageDC1 = "PMD_AAG727_001_000";//Standard value DC 1 for controlUpper/lower
        public static readonly string PmdKey3UF7ControlVoltageDC2 = "PMD_AAE901_001_000";//Standard value DC 2 for controlUpper/lower
        public static readonly string PmdKey3UF7ControlVoltageDCMin = "PMD_AAG711_001_000";//Min. control supply voltage Upper for control upper/DC
        public static readonly string PmdKey3UF7ControlVoltageDCMax = "PMD_AAH319_001_000";//Max. control supply voltage Upper for control upper/DC
        public static readonly string PmdKey3UF7ControlVoltageAC50Min = "PMD_AAH974_001_000";//Min. control supply voltage lower for control lower/AC 50/60Hz
        public static readonly string PmdKey3UF7ControlVoltageAC50Max = "PMD_AAH731_001_000";//Max. control supply voltage lower for control lower/AC 50/60Hz

        public static readonly string PmdKey3UF7ControlVoltageAC60Min = "PMD_AAH724_001_000";//Min. control supply voltage Upper for control upper/AC60
        public static readonly string PmdKey3UF7ControlVoltageAC60Max = "PMD_AAH797_001_000";//Max. control supply voltage Upper for control upper/AC60


        /// <summary>
        /// The regex handed to the base becomes MlfbRegex, which ComplementMlfb uses as the search
        /// pattern for candidate modules.
        /// </summary>
        public SimocodeProvider(string mlfbRegex, ICpdBackendServiceContainer services) : base(mlfbRegex, services)
        {
        }

        public override IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs inputArgs)
        {
            if (inputArgs == null)
            {
                throw new ArgumentNullException(nameof(inputArgs));
            }

            // SimocodeProV is folded into SimocodePro, so no later comparison ever sees
            // SimocodeProV.
            var overloadProtection = inputArgs.OverloadProtection == CpdOverloadProtection.SimocodeProV
                ? CpdOverloadProtection.SimocodePro
                : inputArgs.OverloadProtection;
            var controlVoltageType = inputArgs.ControlCircuitVoltageType;
            var controlVoltage = inputArgs.ControlCircuitVoltage;
            var frequency = inputArgs.Frequency;
            var connectionType = inputArgs.ConnectionType;
            var temperatureInsidePanel = inputArgs.TemperatureInsidePanel;

            Articles.Clear();
            var mlfbTemplate = new StringBuilder(MlfbRegex);
            var articleIsCmRegexes = FindArticlesForMlfbRegex(mlfbTemplate.ToString());
            var keptImArticles = new List<string>();
            // Runs backwards so that RemoveAt(i) only shifts entries that have already been
            // visited.
            for (var i = articleIsCmRegexes.Count - 1; i >= 0; i--)
            {
                if (Regex.IsMatch(articleIsCmRegexes[i], Constants.SimocodeProIMRegex))
                {
                    var articleIma = articleIsCmRegexes[i];
                    // Every IM article leaves the list here; the accepted ones are re-added after
                    // the loop.
                    articleIsCmRegexes.RemoveAt(i);

                    // A kept IM article must also pass the current-measure check below.
                    if (CheckAmbientTemperature(articleIma, temperatureInsidePanel)
                        && (overloadProtection != CpdOverloadProtection.SimocodePro || IsOldCurrentMeasureModule(articleIma)))
                    {
                        keptImArticles.Add(articleIma);
                    }

                    continue;
                }

                // A non-IM entry survives only if it matches the current-measure regex and, under
                // SimocodePro, also the old current-measure regex.
                if (!IsCurrentMeasureModule(articleIsCmRegexes[i])
                    || ((overloadProtection == CpdOverloadProtection.SimocodePro)
                        && !IsOldCurrentMeasureModule(articleIsCmRegexes[i])))
                {
                    articleIsCmRegexes.RemoveAt(i);
                }
            }

            // Each kept IM is inserted at index 0, which undoes the reversed collection order. IMs
            // found at indices 5 then 2 give [5, 2], and inserting both yields [2, 5, ...], their
            // original order, ahead of the CM modules.
            foreach (var keptIm in keptImArticles)
            {
                articleIsCmRegexes.Insert(0, keptIm);
            }

            if (articleIsCmRegexes.Count > 0)
            {
                // If no candidate has 'A' at index 9, this first entry (a kept IM if there is one)
                // remains the selection.
                var selectedCmIma = articleIsCmRegexes[0];

                foreach (var articleIsCmRegex in articleIsCmRegexes)
                {
                    // SimocodePro CM/IMA article is if 10th char is 'A'
                    if (articleIsCmRegex[9] == 'A')
                    {
                        // no current measure module in selected article is,
                        // id suitable article is if found
                        // current measure simocode is always unique (1 amp or 12 amp)
                        // => no comparision with max current needed
                        if (selectedCmIma[9] != 'A' || articleIsCmRegex[12] > selectedCmIma[12])
                        {
                            selectedCmIma = articleIsCmRegex;
                        }
                    }
                }

                var articleIsBaseRegexes = Constants.SimocodeProSBaseUnitRegex;
                var deviceType = DeviceType.SimocodeProS;
                if (overloadProtection == CpdOverloadProtection.SimocodeProS)
                {
                    articleIsBaseRegexes = Constants.SimocodeProVBaseUnitRegex;
                    deviceType = DeviceType.SimocodeProV;
                }

                // Every base unit is tested independently, so one CM/IM selection can produce
                // several results.
                var articles = FindArticlesForMlfbRegex(articleIsBaseRegexes);
                foreach (var mlfbArticle in articles)
                {
                    GetPmdValuesForBaseUnit(mlfbArticle, out var articleConnectionTypeControl, out var articleControlVoltage);
                    if (articleControlVoltage.IsCapable(controlVoltageType, controlVoltage, frequency)
                        && CheckAmbientTemperature(mlfbArticle, temperatureInsidePanel))
                    {
                        // Each result bundles the chosen CM/IM with the base unit and a fixed
                        // extra article. The main-circuit connection type is None and the size is
                        // none.
                        var complementedMlfb = new ComplementedMlfb(MlfbRegex, selectedCmIma, [mlfbArticle, "3UF79320AA000"], controlVoltageType, controlVoltage, frequency, connectionType, deviceType, articleControlVoltage, ConnectionType.None, articleConnectionTypeControl, DalrilinDeviceSize.none);
                        Articles.Add(complementedMlfb);
                    }
                }

                // Sorting runs once, after all candidates have been added.
                SortArticles();
            }

            // Returns the empty, just-cleared list when no CM/IM candidate survived the filtering.
            return Articles;
        }

        /// <summary>
        /// Reads one base unit's PMD data into a control connection type and a
        /// ControlVoltageCapability with DC, AC 50 Hz and AC 60 Hz ranges.
        /// </summary>
        public void GetPmdValuesForBaseUnit(string mlfb, out ConnectionType articleConnectionTypeControl, out ControlVoltageCapability articleControlVoltage)
        {
            articleConnectionTypeControl = GetPmdConnectionType(mlfb, PmdKey3UF7ConnectionTypeControlCircuit);
            // An article without a control-circuit connection entry is treated as screw terminal.
            articleConnectionTypeControl = articleConnectionTypeControl == ConnectionType.None ? ConnectionType.ScrewTerminal : articleConnectionTypeControl;
            articleControlVoltage = new ControlVoltageCapability();
            articleControlVoltage.ControlSupplyVoltageType = GetPmdControlVoltageType(mlfb, PmdKey3UF7ControlVoltageType);

            // The DC nominal value is looked up under both standard-value keys. The AC ranges
            // below get 0 in that slot and rely only on their min/max keys.
            var valueUpper = GetPmdDoubleValue(mlfb, new[] { PmdKey3UF7ControlVoltageDC1, PmdKey3UF7ControlVoltageDC2 });
            var valueLower = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageDCMin);
            var valueUpperPmd = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageDCMax);
            articleControlVoltage.SetVoltageDC(valueUpper, valueLower, valueUpperPmd);

            valueLower = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageAC50Min);
            valueUpperPmd = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageAC50Max);
            articleControlVoltage.SetVoltageAC50(0, valueLower, valueUpperPmd);

            valueLower = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageAC60Min);
            valueUpperPmd = GetPmdDoubleValue(mlfb, PmdKey3UF7ControlVoltageAC60Max);
            articleControlVoltage.SetVoltageAC60(0, valueLower, valueUpperPmd);

            // Runs only after all three ranges have been set, so it sees the complete capability.
            articleControlVoltage.FixVoltageType(mlfb);
        }

        public void GetPmdValuesForIM(string mlfb, out ConnectionType articleConnectionTypeMain)
        {
            articleConnectionTypeMain = GetPmdConnectionType(mlfb, PmdKey3UF7ConnectionTypeMainCircuit);
        }

        /// <summary>
        /// Accepts both plain MLFBs and regex patterns that start with '^'. The input is
        /// upper-cased before the comparison.
        /// </summary>
        public static bool IsSimocodePro(string mlfb)
        {
            return !string.IsNullOrEmpty(mlfb)
                && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.SimocodeProMlfbStart, StringComparison.InvariantCulture)
                || mlfb.ToUpperInvariant().StartsWith(Constants.SimocodeProMlfbStart, StringComparison.InvariantCulture));
        }

        public static bool IsCurrentMeasureModule(string mlfb)
        {
            var result = false;
            // The null/empty guard returns false before Regex.IsMatch, which would throw on null.
            if (!string.IsNullOrEmpty(mlfb) && Regex.IsMatch(mlfb, Constants.SimocodeProCurrentMeasureRegex))
            {
                result = true;
            }

            return result;
        }

        public static bool IsOldCurrentMeasureModule(string mlfb)
        {
            var result = false;
            if (!string.IsNullOrEmpty(mlfb) && Regex.IsMatch(mlfb, Constants.SimocodeProOldCurrentMeasureRegex))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Inserts a one-character marker, chosen from the overload upper current, at index 13 of a
        /// Simocode MLFB. The returned string is one character longer than the input.
        /// </summary>
        public static string CorrectSimocodeMlfbDueToCurrent(string mlfb, double overloadUpperCurrent)
        {
            if (IsSimocodePro(mlfb))
            {
                // 12 004.800 115 A
                // 12 004.8001 115 A
                var tenthChar = '.';
                // The cast truncates, so 115.9 counts as 115 and gives '1'. Currents outside the
                // six listed values keep '.'.
                switch ((int)overloadUpperCurrent)
                {
                    case 3:
                    case 25:
                    case 100:
                        tenthChar = '0';
                        break;
                    case 4:
                    case 40:
                    case 115:
                        tenthChar = '1';
                        break;
                }

                var articleStartBuilder = new StringBuilder(mlfb);
                articleStartBuilder[7] = 'x';

                var articleStartBuilder2 = new StringBuilder(mlfb);
                // StringBuilder.Insert at 13 needs the MLFB to be at least 13 characters long,
                // otherwise it throws ArgumentOutOfRangeException.
                articleStartBuilder2.Insert(13, tenthChar);

                mlfb = articleStartBuilder2.ToString();
            }

            // An MLFB that IsSimocodePro rejects, including null or empty, comes back unchanged.
            return mlfb;
        }
    }
}
