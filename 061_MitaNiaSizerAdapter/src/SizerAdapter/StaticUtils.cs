using System.Collections.Concurrent;
using System.Globalization;
// For C# file input/output, read/write-operations.
using System.IO;
// For File.ReadAllLines()
using System.Reflection;
using System.Resources;
// For Data-Exchange
using System.Text;
using com.siemens.mlfw.bfpf;
using com.siemens.pridarex.logikleser.mlfbvorbehandlung2;
using com.siemens.pridarex.logikleser.modell;
using MitaNia.SizerAdapter;
using MitaNia.SizerAdapter.Enums;
using MitaNia.SizerAdapter.JsonConverter;
using MitaNia.SizerAdapter.Models;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace SizerAdapter
{
    public class StaticUtils : IDisposable
    {
        private static StaticUtils? _logicReaderUtil;

        private Modellfabrik? modellfabrik;

        /**
         * All models that are used for range configuration an existance configuration
         * Entries are:
         * - mlfbLength
         * - sizer/configRange
         * - existence
         * - productCodeVerbose
         */
        (Modell?, Modell?, Modell?, Modell?, Modell?) defaultModels;

        public ResourceManager ResourceManager = new(typeof(Resource));

        /*
         * Last 3 Position possilities are used to set InitialValueLists for this options
         */
        public readonly Dictionary<Last3MlfbPositionEnum, string> last3PositionPossibilitys = new Dictionary<Last3MlfbPositionEnum, string>();

        public ConcurrentDictionary<string, string> textFieldMappings = new ConcurrentDictionary<string, string>();

        public List<string> MLfbOptions = new List<string>();

        public List<string> ContextOptions = new List<string>();

        /*
         * Mapping von OptionId auf TextFeldNummer
         */
        public readonly Dictionary<string, string> textFieldIdMappings = new Dictionary<string, string>();


        /*
         * Valid windings for each MLFB
         *
         * Where the last switch (e.g. R4R = 9-0) is replaced with the possible windings
         */
        public Dictionary<string, List<WindingData>> validWindingsForMlfb = new Dictionary<string, List<WindingData>>();


        public List<WindingData> windings = new List<WindingData>();

        public StaticUtils()
        {
            // Data files are resolved relative to the directory of the calling assembly, not the
            // working directory.
            using var r =
                new StreamReader(
                    Path.GetDirectoryName(Assembly.GetCallingAssembly()
                        .Location) + "/MLFWConfigEngine/jsonFiles/TextFieldIdMapping.json");

            textFieldIdMappings = JsonConvert.DeserializeObject<Dictionary<string, string>>(r.ReadToEnd());
            // Skip(1) drops the CSV header line. Every other line must parse through
            // WindingData.FromCsv, or the constructor fails.
            windings = File
                .ReadAllLines(
                    Path.GetDirectoryName(Assembly.GetCallingAssembly()
                        .Location) +
                    "/MLFWConfigEngine/WindingData/MLFW-CE_Winding_Data_Mapping.csv").Skip(1)
                .Select(v => WindingData.FromCsv(v)).ToList();
        }

        /**
         * Retrieves all valid windings for a given options-set. The options-set is defined as a combination of
         * MLFB, Context/WindingVoltage, Context/Frequency, Context/MotorConnection.
         *
         * This set represent a key to the list of valid windings.
         *
         * It is also checked with BF that no invalid winding combination comes out.
         *
         * BUG in PQL is reported.
         */
        public List<WindingData> getExistingWindings(string primaryOrderNumber, IConfigContext configContext,
            bool noExistenceCheck = false)
        {
            configContext.ContextDictionary.TryGetValue("MotorFrequency", out var motorFrequencyFromContext);
            configContext.ContextDictionary.TryGetValue("MotorConnection", out var motorConnectionFromContext);
            configContext.ContextDictionary.TryGetValue("WindingVoltage", out var WindingVoltageFromContext);

            // A context key that is missing gives null, which Convert.ToInt32 turns into 0, so
            // only windings with 0 in that field match. A non-numeric value throws and is not
            // caught here.
            var listWindings = windings.Where(x =>
                    x.MotorFrequency == Convert.ToInt32(motorFrequencyFromContext) &&
                    x.Connection == Convert.ToInt32(motorConnectionFromContext) &&
                    x.WindingVoltage == Convert.ToInt32(WindingVoltageFromContext) &&
                    x.MlfbPattern.IsMatch(primaryOrderNumber))
                .ToList();
            // This path returns the unchecked candidates and does not store them in
            // validWindingsForMlfb.
            if (noExistenceCheck)
            {
                return listWindings;
            }

            var windingsToReturn = new List<WindingData>();

            // Überprüfung der einzelnen möglichen Wicklungen mit BF, um zu schauen ob diese Funktionieren
            foreach (var element in listWindings)
            {
                try
                {
                    // Positions 12 and 13 of the order number are replaced by the winding
                    // identifier without its dash, so "9-0" becomes "90". The order number must
                    // have at least 13 characters, otherwise this throws and the winding is
                    // dropped by the catch below.
                    var updatedOrdernumber = primaryOrderNumber.Remove(11, 2).Insert(11, element.WindingIdentifier.Replace("-", ""));

                    // Remove/insert optional Suffix
                    if (element.WindingIdentifier.Equals("9-0") || primaryOrderNumber.Substring(11, 2).Equals("90"))
                    {
                        // Every known winding suffix ("+" plus a non-empty ordercode) is stripped,
                        // but only after the first 16 characters, so the base order code is never
                        // altered. Order numbers shorter than 16 characters throw here and the
                        // winding is skipped.
                        foreach (var windingIdentifierSuffix in windings.Where(x => !x.WindingIdentifierOrdercode.Equals("")))
                        {
                            //Adding winding-based suffixes to the Ordernr. e.g. +T2D
                            //(Stepwise starts can be configured in PLI to switch between full voltage and star-delta startup in substep ST3)
                            updatedOrdernumber = updatedOrdernumber.Substring(0, 16) +
                                                 updatedOrdernumber.Substring(16)
                                                     .Replace("+" + windingIdentifierSuffix.WindingIdentifierOrdercode, "");
                        }
                        // At most one suffix is added back, the one belonging to this winding, so
                        // the checked order number never carries two winding suffixes.
                        if (!element.WindingIdentifierOrdercode.Equals(""))
                        {
                            //Inserting +T2D/Tip-D suffix at end of Ordernr.
                            updatedOrdernumber =
                                updatedOrdernumber + "+" + element.WindingIdentifierOrdercode;
                        }
                    }

                    // The existence, optionDescription and productCodeVerbose models (Item3,
                    // Item5, Item4) are passed in this order. A result of "1" at index 1 is taken
                    // as "order number accepted".
                    var bildregelnResultVar = MlfbVorbehandlung2.vorbehandlungKomplettPerform(
                        updatedOrdernumber,
                        null,
                        GetDefaultModels()
                            .Item3,
                        GetDefaultModels()
                            .Item5,
                        GetDefaultModels()
                            .Item4,
                        null);
                    
                    // Wenn die Mlfb übertragen werden kann, dann ist sie Gültig
                    if (bildregelnResultVar[1] == "1")
                    {
                        windingsToReturn.Add(element);
                    }
                }
                catch (Exception e)
                {
                    // ignore
                }
            }

            // The key is "order number,frequency,connection,voltage". TryAdd keeps the first list
            // stored for a key, so a later call with the same key does not replace it.
            validWindingsForMlfb.TryAdd(
                $"{primaryOrderNumber},{motorFrequencyFromContext},{motorConnectionFromContext},{WindingVoltageFromContext}",
                windingsToReturn);

            return windingsToReturn;
        }


        public Modellfabrik Modellfabrik
        {
            get
            {
                // The model factory is created on first use and reused afterwards.
                return modellfabrik ??= new Modellfabrik(1,
                    Path.GetDirectoryName(Assembly.GetCallingAssembly()
                        .Location) + "/MLFWConfigEngine/mlfw/siemens/");
            }
        }

        public (Modell?, Modell?, Modell?, Modell?, Modell?) GetDefaultModels()
        {
            // The models are loaded again only while all five entries are null, so a partly loaded
            // tuple is returned as it is.
            if (defaultModels.Item1 is null && defaultModels.Item3 is null && defaultModels.Item5 is null &&
                defaultModels.Item2 is null && defaultModels.Item4 is null)
            {
                // The fifth entry is optionDescription, which the comment on the field does not
                // list.
                return defaultModels = (
                    Modellfabrik.get("mlfbLength"),
                    Modellfabrik.get("sizer/configRange"),
                    Modellfabrik.get("existence"),
                    Modellfabrik.get("productCodeVerbose"),
                    Modellfabrik.get("optionDescription"));
            }
            else
            {
                return defaultModels;
            }
        }

        public string getWertWithSubattribute(string attribute, string mlfb)
        {
            // An attribute with exactly one dot is read as "model.column". With no dot or several
            // dots, the whole string is used as the model name.
            if (attribute.Count(x => x.Equals('.')) == 1)
            {
                var parts = attribute.Split('.');
                var modell = Modellfabrik.get(parts[0]); // "sizer/status_0")

                var subattribute = parts[1]; // "Motortyp_Kuerzel");

                return getSubattributeValue(modell.Tabellenkopf, modell.getWert(mlfb), subattribute,
                    true);
            }

            return Modellfabrik.get(attribute).getWert(mlfb);
        }

        /// <summary>
        /// Finds the column named subAttribute in the tab-separated header and returns that column
        /// from every newline-separated row, joined by tabs. Example: header "A\tB", rows
        /// "x\ty\nz", column B gives "y\t", because the short row contributes "". Any exception,
        /// including an unknown column, gives null or "" depending on returnNullOnNoValue.
        /// </summary>
        private string getSubattributeValue(string tableHeader, string? completeLogicRow, string subAttribute,
            bool returnNullOnNoValue)
        {
            try
            {
                var nTh = -1;
                
                if (tableHeader == null)
                {
                    throw new ArgumentException("Table header is null.");
                }
                if (subAttribute == null)
                {
                    throw new ArgumentException("No Subattribute for lookup was given.");
                }

                const char delimiter = '\t';
                var headings = tableHeader.Split(delimiter);
                for (var i = 0; i < headings.Length; i++)
                {
                    if (headings[i].Equals(subAttribute))
                    {
                        nTh = i; // found the column for the subattribute
                        break;
                    }
                }

                if (nTh < 0)
                {
                    throw new System.NullReferenceException("Subattribute was not found in table header.");
                }

                // if there is no completeLogicRow  
                if (completeLogicRow == null)
                {
                    if (returnNullOnNoValue)
                    {
                        return null;
                    }
                    else
                    {
                        return "";
                    }
                }

                var rows = completeLogicRow.Split('\n');
                var ret = new System.Collections.ArrayList();
                for (var i = 0; i < rows.Length; i++)
                {
                    var cols = rows[i].Split(delimiter);
                    string? col = "";
                    if (cols.Length > nTh)
                    {
                        col = cols[nTh];
                    }

                    ret.Add(col);
                }

                // When every extracted cell is empty, null is returned only if returnNullOnNoValue
                // is set. Otherwise the tab-joined empties are returned.
                if (string.Join("", ret.ToArray()).Length < 1 & returnNullOnNoValue)
                {
                    return null;
                }

                return string.Join("\t", ret.ToArray());
            }
            catch (Exception e)
            {
                if (returnNullOnNoValue)
                {
                    return null;
                }
                else
                {
                    return "";
                }
            }
        }

        /**
        * Fill last 3 positions of mlfb with a string based on the screeenshots in AT
        * only called when last mlfb position contains more than one position, so there will be a warning in tab "PQL_MessagesConfigurationReport"
        * @param mlfb the MLFB to fill
        */
        public string fillLast3PositionPossibilities(CultureInfo cultureInfo, string mlfb, IConfigContext context)
        {
            var completeMlfbListForSuperset = getMLFBForLastPositionsBruteForce(mlfb).ToList();

            string mlfbReturn = mlfb;
            last3PositionPossibilitys.Clear();

            // i runs over the one-based positions 14 to 16 and is cast to Last3MlfbPositionEnum,
            // so the enum values must be 14, 15 and 16. Entry i-14 of the list is the variant with
            // position i blanked out.
            for (int i = 14; i < 14 + 3; i++)
            {
                //Brute Force String holen
                var bruteForceResult = BfpfBruteForce.possibilities(
                    completeMlfbListForSuperset[i - 14],
                    Modellfabrik, 50000,
                    new BfpfDebugStuff(BfpfDebugStuff.NOTHING),
                    2).Split('[')[1].Split(']')[0];
                //Option holen
                var option = ReadSupersetFromJson(cultureInfo, mlfb).FirstOrDefault(x => x.OptionId.Equals(System.Enum.GetName(typeof(Last3MlfbPositionEnum), i)));

                // remove elements from the bruteforce string, that fail a context validation
                // because the bruteforce is done in a way that it includes all possible elements
                string bruteForceResultClean = "";
                foreach (char digit in bruteForceResult)
                {
                    // The values 9 and Z are kept without a context check.
                    if (digit.ToString().Equals("9") || digit.ToString().Equals("Z")) // refuse to deal with those for now
                    {
                        bruteForceResultClean += digit;
                        continue;
                    }

                    // Each other digit must have a matching value in the option's value list and
                    // pass isContextConform. Digits that fail the check are dropped.
                    if (option.OptionValueList
                        .FirstOrDefault(x => x.Id.Equals(digit.ToString()))
                        .isContextConform(context))
                    {
                        bruteForceResultClean += digit;
                    }
                }

                last3PositionPossibilitys.Add((Last3MlfbPositionEnum)i, bruteForceResultClean);
                /*
                 * If the brute force position does not contain the original mlfb, fill the first possibility to the MLFB
                 * to prevent the MLFB from being incomplete
                 */
                if (bruteForceResultClean.Length > 0 && !bruteForceResultClean.Contains(mlfb.Substring(0, 16).ToCharArray()[i - 1]))
                {
                    /* Set first option to last position, if it's not contained in the brute force result
                     * because we need to show the customer errors pointing to a specific position, which is
                     * only possible when the MLFB is complete.
                     */
                    var sb = new StringBuilder(mlfbReturn);
                    sb[i - 1] = bruteForceResultClean[0];
                    mlfbReturn = sb.ToString();
                }
            }

            return mlfbReturn;
        }

        // We can only remove one option at once, since brute force is to complicated to get all possible(and legitan) values for three different options at once
        private List<string> getMLFBForLastPositionsBruteForce(string mlfb)
        {
            var mlfbs = new List<string>();
            // Zero-based indices 13 to 15 are positions 14 to 16. One variant is built per
            // position, with only that position set to ',' to mark it open for the brute-force
            // search.
            for (int i = 13; i < 16; i++)
            {
                var mlfbReturn = mlfb;

                // For position 15, the +Q2A, +Q3A and +Q9A options are removed before the search.
                if (i == 14) // Remove options that include last mlfb position, but do not apply
                {
                    mlfbReturn = mlfb.Replace("+Q2A", "").Replace("+Q3A", "").Replace("+Q9A", "");
                }

                // For position 16, the +R6R, +R5L, +R7R and +R7L options are removed before the
                // search.
                if (i == 15) // Remove options that include last mlfb position, but do not apply
                {
                    mlfbReturn = mlfb.Replace("+R6R", "").Replace("+R5L", "").Replace("+R7R", "").Replace("+R7L", "");
                }
                var sb = new StringBuilder(mlfbReturn);
                sb[i] = ',';
                mlfbs.Add(sb.ToString());
            }

            return mlfbs;
        }


        public List<Option> ReadSupersetFromJson(CultureInfo cultureInfo, string primaryOrderNumber)
        {
            var settings = new JsonSerializerSettings();
            settings.Converters.Add(new OptionConverter());
            settings.Converters.Add(new OptionValueConverter());

            string languageIdentifier = null;
            string producttype = null;

            // Any language other than German loads the English file.
            if (cultureInfo.TwoLetterISOLanguageName == "de")
            {
                languageIdentifier = "DE";
            }
            else
            {
                languageIdentifier = "EN";
            }

            // Order numbers with an unknown prefix fall back to the 1LE5 list.
            producttype = "1LE5";

            if (primaryOrderNumber.StartsWith("1LE5"))
            {
                producttype = "1LE5";
            }
            else if (primaryOrderNumber.StartsWith("1MB5"))
            {
                producttype = "1MB5";
            }
            else if (primaryOrderNumber.StartsWith("1LE1"))
            {
                producttype = "1LE1";

                // The longer prefixes are checked inside the family branch, so they take
                // precedence over the plain family file.
                if (primaryOrderNumber.StartsWith("1LE1092") || primaryOrderNumber.StartsWith("1LE1592"))
                {
                    producttype = "1LE1_92";
                }
            }
            else if (primaryOrderNumber.StartsWith("1MB1"))
            {
                producttype = "1MB1_[123]";

                // Order numbers starting with 1MB155, 1MB185, 1MB156 or 1MB186 use the "[56]"
                // list. All other 1MB1 numbers use "[123]".
                if (primaryOrderNumber.StartsWith("1MB155") || primaryOrderNumber.StartsWith("1MB185") ||
                    primaryOrderNumber.StartsWith("1MB156") || primaryOrderNumber.StartsWith("1MB186"))
                {
                    producttype = "1MB1_[56]";
                }
            }
            else if (primaryOrderNumber.StartsWith("1FP1"))
            {
                producttype = "1FP1";
            }
            else if (primaryOrderNumber.StartsWith("1FZ1"))
            {
                producttype = "1FZ1";
            }

            // read the file into a string
            var reader =
                new StreamReader(
                    $"{Path.GetDirectoryName(Assembly.GetCallingAssembly().Location)}/MLFWConfigEngine/jsonFiles/{producttype}_optionlist.{languageIdentifier}.json");
            string s = reader.ReadToEnd();

            // close the file
            reader.Close();

            // deserialize into list of options object
            return JsonConvert.DeserializeObject<List<Option>>(s, settings)!;
        }

        public void Dispose()
        {
        }
    }
}
