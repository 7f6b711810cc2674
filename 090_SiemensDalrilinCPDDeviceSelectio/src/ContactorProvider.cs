/*
 * Selects contactor articles that suit a requested control supply voltage, frequency, start type
 * and panel temperature. It also fills the wildcard positions of a contactor order-number pattern
 * to form a concrete number. The instance ComplementMlfb clears the shared Articles list and sorts
 * each article from ArticlesForMlfbRegex into one of three families by prefix. It reads each
 * article's connection types and control-voltage capability through the matching GetPmdValuesFor
 * method, keeps the articles that pass every check, tags them with match criteria and sorts the
 * list. The static ComplementMlfb instead writes coil, voltage, auxiliary switch and terminal
 * characters at fixed indexes of a 3RT20 or 3RT10 pattern, using GetDeviceSize and the voltage
 * tables, and accepts the result only if it still matches the pattern.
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
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public partial class ContactorProvider : DeviceProvider
    {
        /// <summary>
        /// Upper length limit for the IsShortMlfb flag in AddContactorMatchCriterias. A
        /// 13-character article counts as short; a 14-character one does not.
        /// </summary>
        private const int SHORT_MLFB_LEN = 13;

        /// <summary>
        /// Terminal characters for index 8 of a 3RT2 number in sizes S00 and S0. The static
        /// ComplementMlfb writes them when index 8 is still a wildcard, and compares against them
        /// when it is already fixed.
        /// </summary>
        private const char MLFB_3RT2_S0_CONNECTIONTYPE_SCREW = '1';
        private const char MLFB_3RT2_S0_CONNECTIONTYPE_SPRING = '2';

        /// <summary>
        /// Terminal characters for index 8 in sizes S2 and S3. The screw character equals the S0
        /// one, so the single screw comparison in ComplementMlfb covers all four sizes.
        /// </summary>
        private const char MLFB_3RT2_S2_CONNECTIONTYPE_SCREW = '1';
        private const char MLFB_3RT2_S2_CONNECTIONTYPE_SPRING = '3';

        /// <summary>
        /// Coil type character written to index 9 of a 3RT20 pattern: the DC one when DC is
        /// requested, the AC one for every other supply type.
        /// </summary>
        private const char MLFB_3RT2_COILTYPE_AC_STD = 'A';
        private const char MLFB_3RT2_COILTYPE_DC_STD = 'B';

        /// <summary>
        /// Index of the auxiliary switch character in a 3RT2 number. IsNcContactor reads the same
        /// index for any article it is given.
        /// </summary>
        private const int MLFB_3RT2_AUXILARYSWITCH_POSITION = 12;

        /// <summary>
        /// Auxiliary switch codes. The static ComplementMlfb writes the 1NO code for S00 and the
        /// 1NO+1NC code for every other size. IsNcContactor looks for the public NC code.
        /// </summary>
        private const char MLFB_3RT2_AUXILARYSWITCH_1NO_1NC_INT_S0_S3 = '0';
        private const char MLFB_3RT2_AUXILARYSWITCH_1NO_S00 = '1';
        public const char MLFB_AUXILARYSWITCH_NC_S00 = '2';

        /// <summary>
        /// Terminal characters written to index 8 of a 3RT10 pattern, only for sizes S6 and S10.
        /// </summary>
        private const char MLFB_3RT1_S6_CONNECTIONTYPE_SCREW = '6';
        private const char MLFB_3RT1_S6_CONNECTIONTYPE_SPRING = '2';

        /// <summary>
        /// In AddContactorMatchCriterias, a 3RT1 article with this character at index 12 is counted
        /// as having an auxiliary switch.
        /// </summary>
        private const int MLFB_3RT1_AUXILARYSWITCH_POSITION = 12;

        private const char MLFB_3RT1_AUXILARYSWITCH_NONE = '0';

        /// <summary>
        /// Index of the size digit that GetDeviceSize maps to a device size, for example '1' to S00
        /// and '2' to S0.
        /// </summary>
        private const int MLFB_3RT_SIZE_POSITION = 5;

        /// <summary>
        /// Property keys read for 3RT articles. Both control circuit keys are passed together to
        /// GetPmdConnectionType, per the notes on the next two lines.
        /// </summary>
        public static readonly string PmdKey3RTConnectionTypeMainCircuit = Contactor3RT.ConnectionTypeMainCircuit.Key;
        public static readonly string PmdKey3RTConnectionTypeControlCircuit1 = Contactor3RT.ConnectionTypeControlCircuit.Key;   //2RT: ST3Q (spring), SQ8Q (screw)
        public static readonly string PmdKey3RTConnectionTypeControlCircuit2 = Contactor3RT.ConnectionTypeControlCircuitOld.Key; //1RT: ST3F (spring), SQ8F (screw)
        /// <summary>
        /// These voltage and size keys hold the same strings as the 3TF set below, so both families
        /// read identical properties.
        /// </summary>
        public static readonly string PmdKey3RTControlVoltageType = "PMD_AAE082_001_000";
        public static readonly string PmdKey3RTControlVoltageDC = "PMD_AAE901_001_000";
        public static readonly string PmdKey3RTControlVoltageDCMin = "PMD_AAG711_001_000";
        public static readonly string PmdKey3RTControlVoltageDCMax = "PMD_AAH319_001_000";
        public static readonly string PmdKey3RTControlVoltageAC50 = "PMD_ABX887_001_000";
        public static readonly string PmdKey3RTControlVoltageAC50Min = "PMD_AAH974_001_000";
        public static readonly string PmdKey3RTControlVoltageAC50Max = "PMD_AAH731_001_000";
        public static readonly string PmdKey3RTControlVoltageAC60 = "PMD_ABX888_001_000";
        public static readonly string PmdKey3RTControlVoltageAC60Min = "PMD_AAH724_001_000";
        public static readonly string PmdKey3RTControlVoltageAC60Max = "PMD_AAH797_001_000";
        public static readonly string PmdKey3RTDeviceSize = "PMD_AAB109_001_000";

        /// <summary>
        /// Property keys read by GetPmdValuesFor3TF. They share their voltage key strings with the
        /// 3RT set.
        /// </summary>
        public static readonly string PmdKey3TFConnectionTypeMainCircuit = Contactor3TF.ConnectionTypeMainCircuit.Key;
        public static readonly string PmdKey3TFConnectionTypeControlCircuit = Contactor3TF.ConnectionTypeControlCircuit.Key;
        public static readonly string PmdKey3TFControlVoltageType = "PMD_AAE082_001_000";
        public static readonly string PmdKey3TFControlVoltageDC = "PMD_AAE901_001_000";
        public static readonly string PmdKey3TFControlVoltageDCMin = "PMD_AAG711_001_000";
        public static readonly string PmdKey3TFControlVoltageDCMax = "PMD_AAH319_001_000";
        public static readonly string PmdKey3TFControlVoltageAC50 = "PMD_ABX887_001_000";
        public static readonly string PmdKey3TFControlVoltageAC50Min = "PMD_AAH974_001_000";
        public static readonly string PmdKey3TFControlVoltageAC50Max = "PMD_AAH731_001_000";
        public static readonly string PmdKey3TFControlVoltageAC60 = "PMD_ABX888_001_000";
        public static readonly string PmdKey3TFControlVoltageAC60Min = "PMD_AAH724_001_000";
        public static readonly string PmdKey3TFControlVoltageAC60Max = "PMD_AAH797_001_000";
        public static readonly string PmdKey3TFDeviceSize = "PMD_AAB109_001_000";

        /// <summary>
        /// Property keys read by GetPmdValuesFor3RF. Unlike the 3RT and 3TF sets, its voltage keys
        /// use different strings.
        /// </summary>
        public static readonly string PmdKey3RF3ConnectionTypeMainCircuit = "PMD_AAD322_001_000";
        public static readonly string PmdKey3RF3ConnectionTypeControlCircuit = "PMD_AAB508_001_000";
        public static readonly string PmdKey3RF3ControlVoltageType = "PMD_AAE082_001_000";
        public static readonly string PmdKey3RF3ControlVoltageDC = "PMD_AAG727_001_000";     //Control voltage value for article of control voltage type 'DC'
        public static readonly string PmdKey3RF3ControlVoltageDCMin = "PMD_AAG803_001_000";  //Minimum control voltage for articles with variable control voltage value of control voltage type 'DC'
        public static readonly string PmdKey3RF3ControlVoltageDCMax = "PMD_AAG858_001_000";  //Maximum control voltage for articles with variable control voltage value of control voltage type 'DC'
        public static readonly string PmdKey3RF3ControlVoltageAC50 = "PMD_AAH923_001_000";   //Control voltage value for articles with fixed control voltage value of control voltage type 'AC 50/60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageAC50Min = "PMD_AAH693_001_000";//Minimum control voltage for articles with variable control voltage value of control voltage type 'AC 50/60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageAC50Max = "PMD_AAH812_001_000";//Maximum control voltage for articles with variable control voltage value of control voltage type 'AC 50/60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageAC60 = "PMD_AAH838_001_000";   //Control voltage value for article of control voltage type 'AC 60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageAC60Min = "PMD_AAH928_001_000"; //Minimum control voltage for articles with variable control voltage value of control voltage type 'AC 50/60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageAC60Max = "PMD_AAH694_001_000"; //Maximum control voltage for articles with variable control voltage value of control voltage type 'AC 50/60 Hz'
        public static readonly string PmdKey3RF3ControlVoltageFrequency1 = "PMD_ABN716_001_000"; //Nominal frequency value 1
        public static readonly string PmdKey3RF3ControlVoltageFrequency2 = "PMD_ABN717_001_000"; //Nominal frequency value 2

        /// <summary>
        /// The regex passed here becomes MlfbRegex. The instance ComplementMlfb requires it to
        /// contain a contactor pattern.
        /// </summary>
        public ContactorProvider(string mlfbRegex, ICpdBackendServiceContainer services) : base(mlfbRegex, services) { }

        /// <summary>
        /// Returns the shared Articles list itself, refilled with the articles that can serve the
        /// requested control circuit. A later call clears and rewrites the same list.
        /// </summary>
        public override IList<ComplementedMlfb> ComplementMlfb(IDeviceSelectorInputArgs inputArgs)
        {
            // Can Only handle contactor style MLFB numbers
            if (!GetContactorMlfbRegex().Match(MlfbRegex).Success)
            {
                // GetContactorMlfbRegex is not anchored, so the provider's regex passes if a 3TF
                // or 3RF/3RT fragment appears anywhere in it. For example, "^3RT2015-1..." matches
                // through "3RT2015".
                throw new NotSupportedException();
            }

            // Get input parameter.
            var controlSupplyVoltageType = ControlSupplyVoltageType.None;
            // These defaults stand when inputArgs is null: no supply type, 0 V, 0 Hz, no
            // connection type and 0 degrees.
            var controlCircuitVoltage = 0.0;
            var frequency = 0;
            var connectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType.None;
            int temperatureInsidePanel = 0;
            if (null != inputArgs)
            {
                controlSupplyVoltageType = inputArgs.ControlCircuitVoltageType;
                controlCircuitVoltage = inputArgs.ControlCircuitVoltage;
                frequency = inputArgs.Frequency;
                connectionType = inputArgs.ConnectionType;
                temperatureInsidePanel = inputArgs.TemperatureInsidePanel;
            }

            // Clear the list.
            Articles.Clear();

            // Each article is read from its properties independently, and the checks below decide
            // whether it is kept.
            foreach (var articleMlfb in ArticlesForMlfbRegex)
            {
                ConnectionType articleConnectionTypeMain;
                ConnectionType articleConnectionTypeControl;
                ControlVoltageCapability articleControlVoltage;
                // Only the 3RT and 3RF readers set a size, and the 3RF reader always returns
                // unknown. A vacuum contactor therefore keeps unknown here.
                var articleDeviceSize = DalrilinDeviceSize.unknown;
                // Prefixes are tested in this order: contactor, then semiconductor, then vacuum.
                // An article matching none of them throws, leaving Articles holding only the
                // articles added before it.
                if (IsContactor(articleMlfb))
                {
                    GetPmdValuesFor3RT(articleMlfb, out articleConnectionTypeMain,
                                       out articleConnectionTypeControl, out articleControlVoltage, out articleDeviceSize);
                }
                else if (IsSemiconductorContactor(articleMlfb))
                {
                    GetPmdValuesFor3RF(articleMlfb, out articleConnectionTypeMain,
                                       out articleConnectionTypeControl, out articleControlVoltage, out articleDeviceSize);
                }
                else if (IsVacuumContactor(articleMlfb))
                {
                    GetPmdValuesFor3TF(articleMlfb, out articleConnectionTypeMain,
                                        out articleConnectionTypeControl, out articleControlVoltage);
                }
                else
                {
                    throw new NotSupportedException();
                }

                // Check if control voltage and frequency can be complemented by this contactor.
                // Article will be added only if the article can handle the given control supply type, voltage and frequency.
                if (articleControlVoltage.ControlSupplyVoltageType != ControlSupplyVoltageType.None
                    && articleControlVoltage.IsCapable(controlSupplyVoltageType, controlCircuitVoltage, frequency)
                    && (IsNcContactsForReversing(inputArgs, articleDeviceSize, articleMlfb))
                    && CheckAmbientTemperature(articleMlfb, temperatureInsidePanel))
                {
                    // An article reaches this point only if every condition holds. Its read
                    // voltage type must not be None, and IsCapable must accept the requested type,
                    // voltage and frequency. It must pass the reversing NC rule and
                    // CheckAmbientTemperature; with && each later check runs only when the earlier
                    // ones held. The record then stores the requested values next to the article's
                    // own values.
                    var article = new ComplementedMlfb(MlfbRegex, articleMlfb, null,
                                                       controlSupplyVoltageType, controlCircuitVoltage, frequency, connectionType,
                                                       DeviceType.DalrilinContactor, articleControlVoltage,
                                                       articleConnectionTypeMain, articleConnectionTypeControl, articleDeviceSize);
                    // The flags are OR-ed in, so any criteria already on the new record are kept.
                    article.MatchCriterias |= AddContactorMatchCriterias(articleMlfb, inputArgs, articleControlVoltage);

                    Articles.Add(article);
                }
            }

            // Sorting runs once, after every article has been filtered and flagged.
            SortArticles();

            return Articles;
        }

        /// <summary>
        /// Rejects an article only when a reversing start is requested, the article is size S00 and
        /// it is not the NC variant. For example, reversing with S00 and auxiliary code '1' gives
        /// false, while reversing with S0 gives true. A null inputArgs matches the "is not"
        /// pattern, so it always gives true.
        /// </summary>
        public static bool IsNcContactsForReversing(IDeviceSelectorInputArgs? inputArgs, DalrilinDeviceSize articleDeviceSize, string articleMlfb)
        {
            return inputArgs is not { StartType: StartType.Reversing } ||
                   articleDeviceSize != DalrilinDeviceSize.S00 ||
                   IsNcContactor(articleMlfb);
        }

        /// <summary>
        /// A null mlfb gives false. Otherwise index 12 is read directly, so a string of 12
        /// characters or fewer throws IndexOutOfRangeException.
        /// </summary>
        public static bool IsNcContactor(string mlfb)
        {
            return mlfb != null && mlfb[MLFB_3RT2_AUXILARYSWITCH_POSITION] == MLFB_AUXILARYSWITCH_NC_S00;
        }

        /// <summary>
        /// Get all PMD values for specific contactor mlfb which are needed to determine if contactor is capable for specific input voltage and frequenzies.
        /// </summary>
        public void GetPmdValuesFor3RT(string mlfb, out ConnectionType articleConnectionTypeMain, out ConnectionType articleConnectionTypeControl,
                                       out ControlVoltageCapability articleControlVoltage, out DalrilinDeviceSize articleDeviceSize)
        {
            // Main and control connection types come first, then the supply type, then three
            // (fixed value, min, max) triples for DC, AC 50 Hz and AC 60 Hz. FixVoltageType runs
            // last, after all three triples are stored, and the device size is read from a
            // property rather than parsed from the number.
            articleConnectionTypeMain = GetPmdConnectionType(mlfb, PmdKey3RTConnectionTypeMainCircuit);
            articleConnectionTypeControl = GetPmdConnectionType(mlfb, PmdKey3RTConnectionTypeControlCircuit1, PmdKey3RTConnectionTypeControlCircuit2);
            articleControlVoltage = new ControlVoltageCapability();
            articleControlVoltage.ControlSupplyVoltageType = GetPmdControlVoltageType(mlfb, PmdKey3RTControlVoltageType);

            // DC voltage values
            var value = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageDC);
            var min = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageDCMin);
            var max = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageDCMax);
            // The fixed value and the range are handed over together. ControlVoltageCapability
            // decides how they combine when IsCapable is called later.
            articleControlVoltage.SetVoltageDC(value, min, max);

            // AC 50 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC50);
            min = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC50Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC50Max);
            articleControlVoltage.SetVoltageAC50(value, min, max);

            // AC 60 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC60);
            min = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC60Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3RTControlVoltageAC60Max);
            articleControlVoltage.SetVoltageAC60(value, min, max);

            // Adjust control voltage type due to fixed control voltages
            articleControlVoltage.FixVoltageType(mlfb);

            // Device size.
            articleDeviceSize = GetPmdDalrilinDeviceSize(mlfb, PmdKey3RTDeviceSize);
        }

        /// <summary>
        /// Get all PMD values for specific vacuum contactor mlfb which are needed to determine if vacuum contactor is capable for specific input voltage and frequenzies.
        /// </summary>
        public void GetPmdValuesFor3TF(string mlfb, out ConnectionType articleConnectionTypeMain, out ConnectionType articleConnectionTypeControl,
                                       out ControlVoltageCapability articleControlVoltage)
        {
            // Follows the same sequence as the 3RT reader but reads no device size, which is why
            // the caller's size stays unknown for vacuum contactors.
            articleConnectionTypeMain = GetPmdConnectionType(mlfb, PmdKey3TFConnectionTypeMainCircuit);
            articleConnectionTypeControl = GetPmdConnectionType(mlfb, PmdKey3TFConnectionTypeControlCircuit);
            articleControlVoltage = new ControlVoltageCapability();
            articleControlVoltage.ControlSupplyVoltageType = GetPmdControlVoltageType(mlfb, PmdKey3TFControlVoltageType);

            // DC voltage values
            var value = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageDC);
            var min = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageDCMin);
            var max = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageDCMax);
            articleControlVoltage.SetVoltageDC(value, min, max);

            // AC 50 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC50);
            min = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC50Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC50Max);
            articleControlVoltage.SetVoltageAC50(value, min, max);

            // AC 60 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC60);
            min = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC60Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3TFControlVoltageAC60Max);
            articleControlVoltage.SetVoltageAC60(value, min, max);

            // Adjust control voltage type due to fixed control voltages
            articleControlVoltage.FixVoltageType(mlfb);
        }

        /// <summary>
        /// Get all PMD values for specific semiconductor contactor mlfb which are needed to determine if contactor is capable for specific input voltage and frequenzies.
        /// </summary>
        public void GetPmdValuesFor3RF(string mlfb, out ConnectionType articleConnectionTypeMain, out ConnectionType articleConnectionTypeControl,
                                       out ControlVoltageCapability articleControlVoltage, out DalrilinDeviceSize articleDeviceSize)
        {
            // Follows the same sequence with its own keys. The size is always unknown, so the S00
            // reversing rule in IsNcContactsForReversing never rejects a semiconductor contactor.
            articleConnectionTypeMain = GetPmdConnectionType(mlfb, PmdKey3RF3ConnectionTypeMainCircuit);
            articleConnectionTypeControl = GetPmdConnectionType(mlfb, PmdKey3RF3ConnectionTypeControlCircuit);
            articleControlVoltage = new ControlVoltageCapability();
            articleControlVoltage.ControlSupplyVoltageType = GetPmdControlVoltageType(mlfb, PmdKey3RF3ControlVoltageType);

            // DC voltage values
            var value = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageDC);
            var min = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageDCMin);
            var max = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageDCMax);
            articleControlVoltage.SetVoltageDC(value, min, max);

            // AC 50 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC50);
            min = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC50Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC50Max);
            articleControlVoltage.SetVoltageAC50(value, min, max);

            // AC 60 Hz voltage values
            value = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC60);
            min = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC60Min);
            max = GetPmdDoubleValue(mlfb, PmdKey3RF3ControlVoltageAC60Max);
            articleControlVoltage.SetVoltageAC60(value, min, max);

            // Adjust control voltage type due to fixed control voltages
            articleControlVoltage.FixVoltageType(mlfb);

            // UNKNOWN BY DEFAULT ...
            articleDeviceSize = DalrilinDeviceSize.unknown;
        }

        /// <summary>
        /// Null or empty gives false. The input is upper-cased and compared with and without a
        /// leading "^", so both article numbers and regex text are recognised. The comparison can
        /// only succeed if the prefix constant is itself upper case.
        /// </summary>
        public static bool IsContactor(string mlfb)
        {
            return string.IsNullOrEmpty(mlfb) is false && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.ContactorMlfbStart, StringComparison.InvariantCulture) ||
                                                           mlfb.ToUpperInvariant().StartsWith(Constants.ContactorMlfbStart, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Same test as IsContactor, using the semiconductor prefix.
        /// </summary>
        public static bool IsSemiconductorContactor(string mlfb)
        {
            return string.IsNullOrEmpty(mlfb) is false && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.SemiconductorContactorMlfbStart, StringComparison.InvariantCulture) ||
                                                           mlfb.ToUpperInvariant().StartsWith(Constants.SemiconductorContactorMlfbStart, StringComparison.InvariantCulture));
        }

        /// <summary>
        /// Same test as IsContactor, using the vacuum contactor prefix.
        /// </summary>
        public static bool IsVacuumContactor(string mlfb)
        {
            return string.IsNullOrEmpty(mlfb) is false && (mlfb.ToUpperInvariant().StartsWith("^" + Constants.VacuumContactorMlfb, StringComparison.InvariantCulture) ||
                                                           mlfb.ToUpperInvariant().StartsWith(Constants.VacuumContactorMlfb, StringComparison.InvariantCulture));
        }
        /// <summary>
        /// Builds three independent flags: auxiliary switch present, preferred frequency coil and
        /// short number. An article may receive any combination, including none. The inputArgs
        /// argument is read directly here.
        /// </summary>
        private ArticleMatchCriterias AddContactorMatchCriterias(string articleMlfb, IDeviceSelectorInputArgs inputArgs, ControlVoltageCapability articleControlVoltage)
        {
            var articleMatchCriterias = ArticleMatchCriterias.None;

            var articleHasAuxiliarySwitch = false;
            // For generation 2, auxiliary code '1' or '0' at index 12 counts as a switch. For
            // generation 1, only its own '0' code counts. Any other prefix never gets the flag.
            // Both reads need at least 13 characters.
            if (articleMlfb.StartsWith(Constants.ContactorGen2MlfbStart, StringComparison.OrdinalIgnoreCase))
            {
                articleHasAuxiliarySwitch = articleMlfb[MLFB_3RT2_AUXILARYSWITCH_POSITION] == MLFB_3RT2_AUXILARYSWITCH_1NO_S00
                                            || articleMlfb[MLFB_3RT2_AUXILARYSWITCH_POSITION] == MLFB_3RT2_AUXILARYSWITCH_1NO_1NC_INT_S0_S3;
            }
            else if (articleMlfb.StartsWith(Constants.ContactorGen1MlfbStart, StringComparison.OrdinalIgnoreCase))
            {
                articleHasAuxiliarySwitch = articleMlfb[MLFB_3RT1_AUXILARYSWITCH_POSITION] == MLFB_3RT1_AUXILARYSWITCH_NONE;
            }

            if (articleHasAuxiliarySwitch)
            {
                articleMatchCriterias |= ArticleMatchCriterias.AuxillarySwitch;
            }

            // Only AC input can earn the coil flag. For example, a 50 Hz request with an article
            // capable of 50 Hz only is flagged. An article capable of both frequencies, or DC
            // input, is not.
            if (inputArgs.ControlCircuitVoltageType == ControlSupplyVoltageType.AC)
            {
                // When the control supply voltage is AC and the article's coil is made for the system frequency only
                // (and not for the other one), the article is marked as having the preferred frequency coil.
                if ((inputArgs.Frequency == 50 && articleControlVoltage.IsAC50Capable && !articleControlVoltage.IsAC60Capable)
                    || (inputArgs.Frequency == 60 && !articleControlVoltage.IsAC50Capable && articleControlVoltage.IsAC60Capable))
                {
                    articleMatchCriterias |= ArticleMatchCriterias.HasPreferredFrequencyCoil;
                }
            }

            // Example: "3RT2015-1AP01" has 13 characters and is flagged; adding a suffix such as
            // "-0KA0" lifts the length past the limit.
            if (articleMlfb.Length <= SHORT_MLFB_LEN)
            {
                articleMatchCriterias |= ArticleMatchCriterias.IsShortMlfb;
            }

            return articleMatchCriterias;
        }

        /// <summary>
        /// Completes given contactor regex into a valid MLFB number.
        /// </summary>
        /// <param name="regex">Given contactor regex.</param>
        /// <param name="controlCircuitVoltage">Voltage for control circuit in volts.</param>
        /// <param name="controlSupplyVoltageType">Type of control supply voltage AC or DC.</param>
        /// <param name="connectionType">Connection type of contactor / Terminal type for contactor outcomes.</param>
        /// <param name="mlfb">Complemented mlfb.</param>
        public static ComplementMlfbResults ComplementMlfb(string regex, double controlCircuitVoltage, ControlSupplyVoltageType controlSupplyVoltageType, ConnectionType connectionType,
                                                           out string mlfb)
        {
            // The status starts as Ok. Alternative connection warnings are OR-ed into it, but
            // every Error assignment replaces the whole value. The mlfb out value starts as the
            // trimmed pattern and is used as the pattern in the final match.
            var tmpRes = ComplementMlfbResults.Ok;
            var trmRegex = TrimRegex(regex);
            var tmpSb = new StringBuilder(trmRegex);

            mlfb = trmRegex;
            // The size comes from the digit at index 5 of the trimmed pattern, for example '2' in
            // "3RT2026" gives S0. It drives the auxiliary, table and terminal choices below.
            var deviceSize = GetDeviceSize(trmRegex);
            // The 3RT20 test ignores case. The 3RT10 test below uses a culture-sensitive
            // comparison that does not.
            if (mlfb != null && mlfb.StartsWith("3RT20", StringComparison.OrdinalIgnoreCase))
            {
                // Trim optional suffix and prefix out.
                tmpSb.Replace("-.....(|-....)", "-.....");

                // ... "-F...." means something is counted, so it can not be modified.
                tmpSb.Replace("-1....(|-....)", "-1....");
                // Only these three literal forms of the optional suffix group are collapsed. This
                // keeps indexes 8 to 12 pointing into the first block and removes the alternative
                // from the pattern.
                tmpSb.Replace("-2....(|-....)", "-2....");

                // All four positions 9 to 12 must still be wildcards. Any fixed character there
                // ends with Error and leaves those positions untouched. A pattern shorter than 13
                // characters throws here.
                if (tmpSb[9] != Definitions.WILDCARD_ANY_CHAR || tmpSb[10] != Definitions.WILDCARD_ANY_CHAR || tmpSb[11] != Definitions.WILDCARD_ANY_CHAR ||
                    tmpSb[12] != Definitions.WILDCARD_ANY_CHAR)
                {
                    // Control consumption is already counted for Complementing isn't possible.
                    tmpRes = ComplementMlfbResults.Error;
                }
                else
                {
                    // Modify Auxillary switch depending on the device size of the contactor.
                    if (deviceSize == DalrilinDeviceSize.S00)
                    {
                        // Device size S00 contactors get one NO auxiliary switch.
                        tmpSb[12] = MLFB_3RT2_AUXILARYSWITCH_1NO_S00;
                    }
                    else
                    {
                        // All other device sizes get 1NO + 1NC auxiliary switches.
                        tmpSb[12] = MLFB_3RT2_AUXILARYSWITCH_1NO_1NC_INT_S0_S3;
                    }

                    // ... Control voltage contactor type.
                    if (controlSupplyVoltageType == ControlSupplyVoltageType.DC)
                    {
                        // Set the DC control voltage type.
                        tmpSb[9] = MLFB_3RT2_COILTYPE_DC_STD;
                    }
                    else
                    {
                        // Set the AD control voltage type.
                        tmpSb[9] = MLFB_3RT2_COILTYPE_AC_STD;
                    }

                    // ... Control circuit voltage
                    ControlVoltageContactor controlVoltagesContactorRes = null;
                    // Table choice: DC uses only the DC table. AC for S00 uses the S00 table, then
                    // the 60 Hz table. Other AC sizes use the 50/60 Hz table, then the 60 Hz
                    // table. The requested frequency plays no part, and a None supply type takes
                    // the AC path.
                    ControlVoltageContactor[][] controlVoltagesContactors;
                    if (controlSupplyVoltageType == ControlSupplyVoltageType.DC)
                    {
                        controlVoltagesContactors = new[] { ControlVoltagesContactorDC };
                    }
                    else if (deviceSize == DalrilinDeviceSize.S00)
                    {
                        controlVoltagesContactors = new[] { ControlVoltagesContactorAC50Hz_60HzS00, ControlVoltagesContactorAC60HzUSA };
                    }
                    else
                    {
                        controlVoltagesContactors = new[] { ControlVoltagesContactorAC50Hz_60Hz, ControlVoltagesContactorAC60HzUSA };
                    }

                    // Tables are searched in order, and within a table the first entry with Lower
                    // <= voltage <= Upper wins. For example, 230 V AC for size S0 hits the 200–240
                    // entry "M7" before the exact 230 entry. At 277 V nothing in the 50/60 Hz
                    // table fits, so "U6" from the second table is taken.
                    foreach (var cvca in controlVoltagesContactors)
                    {
                        if (controlVoltagesContactorRes != null)
                        {
                            break;
                        }

                        foreach (var cv in cvca)
                        {
                            if (cv.Lower <= controlCircuitVoltage && cv.Upper >= controlCircuitVoltage)
                            {
                                controlVoltagesContactorRes = cv;
                                break;
                            }
                        }
                    }

                    // If no entry matched, positions 10 and 11 keep what the pattern had, and the
                    // status is not changed here.
                    if (controlVoltagesContactorRes != null)
                    {
                        tmpSb[10] = controlVoltagesContactorRes.SubMlfb[0];
                        tmpSb[11] = controlVoltagesContactorRes.SubMlfb[1];
                    }

                    // .. physical connection type of control circuit / connection type of terminal type (screw & spring)
                    if (tmpSb[8] != Definitions.WILDCARD_ANY_CHAR)
                    {
                        // Index 8 is already fixed, so it is only checked. A spring request
                        // against a character that is neither spring code sets the alternative
                        // flag. Any other request, including None, against a non-screw character
                        // also sets it. The flag is OR-ed in, so the result can be Ok plus a
                        // warning.
                        if (connectionType == ConnectionType.SpringTypeTerminal)
                        {
                            if (tmpSb[8] != MLFB_3RT2_S0_CONNECTIONTYPE_SPRING && tmpSb[8] != MLFB_3RT2_S2_CONNECTIONTYPE_SPRING)
                            {
                                //there is no spring version but screw - so an alternative connection type is present - hence the corresponding warning in the UI
                                tmpRes |= ComplementMlfbResults.AlternativeConnectionTypeMain;
                            }
                        }
                        else if (tmpSb[8] != MLFB_3RT2_S0_CONNECTIONTYPE_SCREW)
                        {
                            //there is no screw version but spring - so an alternative connection type is present - hence the corresponding warning in the UI
                            tmpRes |= ComplementMlfbResults.AlternativeConnectionTypeMain;
                        }
                    }
                    else
                    {
                        // Index 8 is a wildcard, so it is written from the size: the S0 codes for
                        // S00 and S0, the S2 codes for S2 and S3. Any other size, including
                        // unknown, or a connection type that is neither screw nor spring gives
                        // Error.
                        if (connectionType == ConnectionType.ScrewTerminal)
                        {
                            if (deviceSize == DalrilinDeviceSize.S0 || deviceSize == DalrilinDeviceSize.S00)
                            {
                                tmpSb[8] = MLFB_3RT2_S0_CONNECTIONTYPE_SCREW;
                            }
                            else if (deviceSize == DalrilinDeviceSize.S2 || deviceSize == DalrilinDeviceSize.S3)
                            {
                                tmpSb[8] = MLFB_3RT2_S2_CONNECTIONTYPE_SCREW;
                            }
                            else
                            {
                                tmpRes = ComplementMlfbResults.Error;
                            }
                        }
                        else if (connectionType == ConnectionType.SpringTypeTerminal)
                        {
                            if (deviceSize == DalrilinDeviceSize.S0 || deviceSize == DalrilinDeviceSize.S00)
                            {
                                tmpSb[8] = MLFB_3RT2_S0_CONNECTIONTYPE_SPRING;
                            }
                            else if (deviceSize == DalrilinDeviceSize.S2 || deviceSize == DalrilinDeviceSize.S3)
                            {
                                tmpSb[8] = MLFB_3RT2_S2_CONNECTIONTYPE_SPRING;
                            }
                            else
                            {
                                tmpRes = ComplementMlfbResults.Error;
                            }
                        }
                        else
                        {
                            tmpRes = ComplementMlfbResults.Error;
                        }
                    }
                }
            }
            else if (mlfb != null && mlfb.StartsWith("3RT10", StringComparison.InvariantCulture))
            {
                // Only the generic suffix form is collapsed here. Positions 11 and 12 must be
                // wildcards. Coil, voltage and auxiliary positions are not written in this branch.
                tmpSb.Replace("-.....(|-....)", "-.....");

                if (tmpSb[11] != Definitions.WILDCARD_ANY_CHAR || tmpSb[12] != Definitions.WILDCARD_ANY_CHAR)
                {
                    // Control consumption is already counted for Complementing isn't possible.
                    tmpRes = ComplementMlfbResults.Error;
                }
                else
                {
                    // .. physical connection type of control circuit
                    if (connectionType == ConnectionType.ScrewTerminal)
                    {
                        // Position 8 is written whether or not the pattern already fixed it. A
                        // conflicting fixed character then fails the final match and turns the
                        // status into Error.
                        if (deviceSize == DalrilinDeviceSize.S6 || deviceSize == DalrilinDeviceSize.S6 || deviceSize == DalrilinDeviceSize.S10)
                        {
                            tmpSb[8] = MLFB_3RT1_S6_CONNECTIONTYPE_SCREW;
                        }
                        else
                        {
                            tmpRes = ComplementMlfbResults.Error;
                        }
                    }
                    else if (connectionType == ConnectionType.SpringTypeTerminal)
                    {
                        if (deviceSize == DalrilinDeviceSize.S6 || deviceSize == DalrilinDeviceSize.S6 || deviceSize == DalrilinDeviceSize.S10)
                        {
                            tmpSb[8] = MLFB_3RT1_S6_CONNECTIONTYPE_SPRING;
                        }
                        else
                        {
                            tmpRes = ComplementMlfbResults.Error;
                        }
                    }
                    else
                    {
                        tmpRes = ComplementMlfbResults.Error;
                    }
                }
            }

            // Now lets test every Regex:
            var trgMlfb = tmpSb.ToString();
            // The filled-in text must still match the trimmed pattern. On success it becomes the
            // output. On failure the output stays the trimmed pattern and the status becomes Error
            // alone, dropping any warning bits. For other prefixes no position is changed, so the
            // outcome rests only on this match.
            if (Regex.IsMatch(trgMlfb, mlfb))
            {
                mlfb = trgMlfb;
            }
            else
            {
                tmpRes = ComplementMlfbResults.Error;
            }

            return tmpRes;
        }

        /// <summary>
        /// Gets the device size for the given contactor regex.
        /// </summary>
        /// <param name="regex">Regex of a contactor.</param>
        /// <returns>Device size for the given contactor regex.</returns>
        public static DalrilinDeviceSize GetDeviceSize(string regex)
        {
            // Only strings that pass IsContactor are mapped. Anything else, including null or
            // empty, stays unknown, and digits other than '1' to '7' also give unknown.
            var deviceSize = DalrilinDeviceSize.unknown;
            regex = TrimRegex(regex);
            if (!string.IsNullOrEmpty(regex))
            {
                if (IsContactor(regex))
                {
                    // Index 5 is read from the trimmed string. For "3RT2015", indexes 0 to 4 are
                    // "3RT20" and index 5 is '1', giving S00. Both '5' and '6' map to S6.
                    switch (regex[MLFB_3RT_SIZE_POSITION])
                    {
                        case '1':
                            deviceSize = DalrilinDeviceSize.S00;
                            break;
                        case '2':
                            deviceSize = DalrilinDeviceSize.S0;
                            break;
                        case '3':
                            deviceSize = DalrilinDeviceSize.S2;
                            break;
                        case '4':
                            deviceSize = DalrilinDeviceSize.S3;
                            break;
                        case '5':
                            deviceSize = DalrilinDeviceSize.S6;
                            break;
                        case '6':
                            deviceSize = DalrilinDeviceSize.S6;
                            break;
                        case '7':
                            deviceSize = DalrilinDeviceSize.S10;
                            break;
                        default:
                            deviceSize = DalrilinDeviceSize.unknown;
                            break;
                    }
                }
            }

            return deviceSize;
        }

        /// <summary>
        /// Matches "3TF" plus two digits, or "3RF"/"3RT" plus a digit from 1 to 3 and three more
        /// digits, ignoring case. Only a match somewhere in the text is required. ExplicitCapture
        /// keeps the unnamed group from capturing.
        /// </summary>
        [GeneratedRegex("(3TF\\d{2}|3R[FT][123][0-9][0-9][0-9])", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase)]
        private static partial Regex GetContactorMlfbRegex();

        /// <summary>
        /// Each entry is an inclusive voltage band whose two-character code fills positions 10 and
        /// 11. Bounds here are equal, so only an exact voltage hits. For example, 231 V finds
        /// nothing, and the search moves on to the 60 Hz table.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorAC50Hz_60HzS00 =
        {
            new ControlVoltageContactor(24.0, 24.0,"B0"),
            new ControlVoltageContactor(32.0, 32.0,"C0"),
            new ControlVoltageContactor(36.0, 36.0,"G0"),
            new ControlVoltageContactor(42.0, 42.0,"D0"),
            new ControlVoltageContactor(48.0, 48.0,"H0"),
            new ControlVoltageContactor(60.0, 60.0,"E0"),
            new ControlVoltageContactor(92.0, 92.0,"J0"),
            new ControlVoltageContactor(100.0, 100.0,"Y0"),
            new ControlVoltageContactor(110.0, 110.0,"F0"),
            new ControlVoltageContactor(120.0, 120.0,"K0"),
            new ControlVoltageContactor(125.0, 125.0,"L0"),
            new ControlVoltageContactor(220.0, 220.0,"M0"),
            new ControlVoltageContactor(230.0, 230.0,"P0"),
            new ControlVoltageContactor(240.0, 240.0,"U0"),
            new ControlVoltageContactor(380.0, 380.0,"Q0"),
            new ControlVoltageContactor(400.0, 400.0,"V0"),
            new ControlVoltageContactor(415.0, 415.0,"R0"),
            new ControlVoltageContactor(500.0, 500.0,"S0"),
            new ControlVoltageContactor(600.0, 600.0,"T0")
        };

        /// <summary>
        /// Same entry layout as the other tables: an inclusive band and its two-character code.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorAC60Hz =
        {
            new ControlVoltageContactor(24.0, 24.0,"C1"),
            new ControlVoltageContactor(42.0, 42.0,"D1"),
            new ControlVoltageContactor(110.0, 110.0,"G1"),
            new ControlVoltageContactor(115.0, 115.0,"J1"),
            new ControlVoltageContactor(120.0, 120.0,"K1"),
            new ControlVoltageContactor(127.0, 127.0,"H1"),
            new ControlVoltageContactor(208.0, 208.0,"M1"),
            new ControlVoltageContactor(230.0, 230.0,"L1"),
            new ControlVoltageContactor(220.0, 220.0,"N1"),
            new ControlVoltageContactor(240.0, 240.0,"P1"),
            new ControlVoltageContactor(264.0, 264.0,"F1"),
            new ControlVoltageContactor(380.0, 380.0,"U1"),
            new ControlVoltageContactor(440.0, 440.0,"R1"),
            new ControlVoltageContactor(460.0, 460.0,"Q1"),
            new ControlVoltageContactor(575.0, 575.0,"S1"),
            new ControlVoltageContactor(600.0, 600.0,"T1")
        };

        /// <summary>
        /// Banded entries sit between exact ones, so array order decides the result. A voltage
        /// covered by both takes whichever entry comes first, as with 230 V and "M7".
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorAC50Hz_60Hz =
        {
            new ControlVoltageContactor(24.0, 24.0,"C2"),
            new ControlVoltageContactor(42.0, 42.0,"D2"),
            new ControlVoltageContactor(48.0, 48.0,"H2"),
            new ControlVoltageContactor(110.0, 110.0,"G2"),
            new ControlVoltageContactor(110.0,132.0,"F7"),
            new ControlVoltageContactor(115.0, 115.0,"J2"),
            new ControlVoltageContactor(120.0, 120.0,"K2"),
            new ControlVoltageContactor(200.0,240.0,"M7"),
            new ControlVoltageContactor(208.0, 208.0,"M2"),
            new ControlVoltageContactor(220.0, 220.0,"N2"),
            new ControlVoltageContactor(230.0, 230.0,"L2"),
            new ControlVoltageContactor(230.0,276.0,"P7"),
            new ControlVoltageContactor(240.0, 240.0,"P2"),
            new ControlVoltageContactor(400.0, 400.0,"T2"),
            new ControlVoltageContactor(440.0, 440.0,"R2"),
            new ControlVoltageContactor(460.0, 460.0,"V2"),
            new ControlVoltageContactor(480.0, 480.0,"W2"),
            new ControlVoltageContactor(380.0, 460.0,"Q7"),
            new ControlVoltageContactor(500.0, 600.0,"S7"),
            new ControlVoltageContactor(500.0, 500.0,"Q2"),
            new ControlVoltageContactor(575.0, 575.0,"S2")
        };

        /// <summary>
        /// Searched only when the first AC table yields no entry for the requested voltage.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorAC60HzUSA =
        {
            new ControlVoltageContactor(38.0, 38.0,"C6"),
            new ControlVoltageContactor(110.0, 110.0,"J6"),
            new ControlVoltageContactor(120.0, 120.0,"K6"),
            new ControlVoltageContactor(240.0, 240.0,"P6"),
            new ControlVoltageContactor(264.0, 264.0,"Q6"),
            new ControlVoltageContactor(277.0, 277.0,"U6"),
            new ControlVoltageContactor(347.0, 347.0,"W6"),
            new ControlVoltageContactor(480.0, 480.0,"V6"),
            new ControlVoltageContactor(600.0, 600.0,"T6")
        };

        /// <summary>
        /// DC entries are searched in this order. For 30 V the exact "C4" wins over the 30–36 band
        /// "L4", and for 34 V the earlier "C8" is taken.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorDC =
        {
            new ControlVoltageContactor(6.0, 6.0,"A8"),
            new ControlVoltageContactor(12.0, 12.0,"A4"),
            new ControlVoltageContactor(21.5, 21.5, "U4"),
            new ControlVoltageContactor(24.0, 24.0,"B4"),
            new ControlVoltageContactor(30.0, 30.0,"C4"),
            new ControlVoltageContactor(30.0, 36.0,"L4"),
            new ControlVoltageContactor(32.0, 32.0,"W8"),
            new ControlVoltageContactor(34.0, 34.0,"C8"),
            new ControlVoltageContactor(34.0, 34.0, "V8"),
            new ControlVoltageContactor(36.0, 36.0,"V4"),
            new ControlVoltageContactor(42.0, 42.0,"D4"),
            new ControlVoltageContactor(48.0, 48.0,"W4"),
            new ControlVoltageContactor(52.0, 52.0,"K8"),
            new ControlVoltageContactor(60.0, 60.0,"E4"),
            new ControlVoltageContactor(72.0, 72.0,"J8"),
            new ControlVoltageContactor(80.0, 80.0,"E8"),
            new ControlVoltageContactor(90.0, 90.0,"G8"),
            new ControlVoltageContactor(100.0, 100.0,"F8"),
            new ControlVoltageContactor(110.0, 110.0,"F4"),
            new ControlVoltageContactor(115.0, 115.0,"D8"),
            new ControlVoltageContactor(125.0, 125.0,"G4"),
            new ControlVoltageContactor(135.0, 135.0,"H4"),
            new ControlVoltageContactor(180.0, 180.0,"K4"),
            new ControlVoltageContactor(220.0, 220.0,"M4"),
            new ControlVoltageContactor(230.0, 230.0,"P4"),
            new ControlVoltageContactor(240.0, 240.0,"Q4"),
            new ControlVoltageContactor(250.0, 250.0,"N4")
        };

        /// <summary>
        /// Each entry covers a voltage band, Lower to Upper inclusive, rather than one exact value.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorDC_AC50Hz_60Hz_S0 =
        {
            new ControlVoltageContactor(21.0, 28.0,"B3"),
            new ControlVoltageContactor(95.0, 130.0, "F3"),
            new ControlVoltageContactor(200.0, 280.0, "P3")
        };

        /// <summary>
        /// Banded entries in the same layout; neighbouring bands overlap, for example 30 to 33 V
        /// lies in the first two.
        /// </summary>
        private static readonly ControlVoltageContactor[] ControlVoltagesContactorDC_AC50Hz_60Hz_S2S3 =
        {
            new ControlVoltageContactor(20.0, 33.0,"B3"),
            new ControlVoltageContactor(30.0, 42.0,"D3"),
            new ControlVoltageContactor(48.0, 80.0, "E3"),
            new ControlVoltageContactor(83.0, 155.0, "F3"),
            new ControlVoltageContactor(175.0, 280.0,"P3")
        };

        /// <summary>
        /// One table entry: an inclusive voltage band and its code. The static ComplementMlfb reads
        /// SubMlfb[0] and SubMlfb[1], so a code needs at least two characters.
        /// </summary>
        public class ControlVoltageContactor
        {
            public double Lower { get; set; }
            public double Upper { get; set; }
            public string SubMlfb { get; set; }

            public ControlVoltageContactor(double lower, double upper, string subMlfb)
            {
                Lower = lower;
                Upper = upper;
                SubMlfb = subMlfb;
            }
        }
    }
}
