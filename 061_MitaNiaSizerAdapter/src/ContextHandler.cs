/*
 * Turns the values of a configuration context into pseudo options and stores them on the shared
 * StaticUtils. Each context entry is formed into a "Key_Value" string and translated through a
 * JSON mapping file into a pseudo option. That pseudo option, appended to the order string, is
 * looked up in the rules model, and failed lookups are silently dropped. Temperature class,
 * installation altitude and ambient temperature also form one combined lookup. The returned
 * strings are parsed into ContextOptions, MLfbOptions and text field mappings, which this method
 * partly clears first.
 */
using com.siemens.pridarex.logikleser.modell;
using Newtonsoft.Json;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace MitaNia.SizerAdapter
{
    public class ContextHandler
    {
        // This current implementation is made using a config context since there are no
        // direct context options. The config context either matches 1:1 as a Context Option in
        // MLfBOptions/ContextOptions or requires to be translated based on the .json file

        /// <summary>
        /// Sets all requested pseudoOptions for a given valid orderString
        /// the pseudoOptions are taken from configContext (values from context)
        /// </summary>
        public static void SetOptionsByContext(IConfigContext configContext, IOrderNumbers orderNumbers, bool isKeepConfig,
            global::SizerAdapter.StaticUtils staticUtils)
        {
            // clear ContextOptions because it will be refilled with current context
            staticUtils.ContextOptions.Clear();
            // Drops the Y52 and Y50 text fields so they do not carry over from an earlier call;
            // the +Y branch below writes text fields again.
            staticUtils.textFieldMappings.TryRemove("Y52", out string _);
            staticUtils.textFieldMappings.TryRemove("Y50", out string _);

            // When the configuration is kept, lookups are keyed on the base type order number
            // instead of the primary one.
            var orderstring = isKeepConfig ? orderNumbers.BaseTypeOrderNumber : orderNumbers.PrimaryOrderNumber;

            // The mapping file is located relative to the directory of the assembly that called
            // this method, under MLFWConfigEngine/jsonFiles.
            var reader = new StreamReader(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location) +
                "/MLFWConfigEngine/jsonFiles/MappingConfigContextToPseudoOptions.json");
            var mappingFile = reader.ReadToEnd();
            reader.Close();

            // Maps "ContextKey_Value" strings to pseudo option suffixes; a combination missing
            // from the file gives null from TryGetValue and is skipped.
            var mappingDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(mappingFile);
            var rulesModel = staticUtils.Modellfabrik.get("sizer/ConfigContextPseudoOptions");
            var matchedPseudoOptions = new List<string>();

            var tempTemps = "";
            string tempInstallationAltitude = null;
            string tempAmbientTemperature = null;
            foreach (var keyValuePair in configContext.ContextDictionary)
            {
                var matchString = "";
                var pseudoOption = "";
                // A string value containing '|' holds several selections; each is mapped and
                // looked up on its own, so one entry can add several pseudo options.
                if (keyValuePair.Value is string && keyValuePair.Value.ToString().Contains("|"))
                {
                    {
                        foreach (var value in keyValuePair.Value.ToString().Split('|'))
                        {
                            matchString = $"{keyValuePair.Key}_{value}";
                            mappingDictionary.TryGetValue(matchString, out pseudoOption);
                            if (!string.IsNullOrEmpty(pseudoOption))
                            {
                                try
                                {
                                    matchedPseudoOptions.Add(rulesModel.getWert(orderstring + pseudoOption));
                                }
                                catch (Exception)
                                {
                                    // ignored, no match found
                                }
                            }
                        }
                    }
                }
                else
                {
                    matchString = $"{keyValuePair.Key}_{keyValuePair.Value}";
                    mappingDictionary.TryGetValue(matchString, out pseudoOption);
                    // The temperature class is looked up alone with the literal "HACK" suffix and
                    // is also kept for the combined lookup after the loop; without a mapping the
                    // key is just the order string plus "HACK".
                    if (keyValuePair.Key.Equals("TemperatureClassUtilization"))
                    {
                        tempTemps = pseudoOption;
                        try
                        {
                            matchedPseudoOptions.Add(rulesModel.getWert(orderstring + pseudoOption + "HACK"));
                        }
                        catch (Exception)
                        {
                            // ignored, no match found
                        }
                        continue;
                    }
                    // Text table pseudooption combinations
                    if (keyValuePair.Key.Equals("InstallationAltituteMotor"))
                    {
                        // Altitude and ambient temperature are not looked up alone; they only
                        // become part of the combined key after the loop.
                        tempInstallationAltitude = pseudoOption;
                        continue;
                    }
                    else if (keyValuePair.Key.Equals("AmbientTemperatureMotor"))
                    {
                        tempAmbientTemperature = pseudoOption;
                        continue;
                    }
                    else if (!string.IsNullOrEmpty(pseudoOption))
                    {
                        try
                        {
                            matchedPseudoOptions.Add(rulesModel.getWert(orderstring + pseudoOption));
                        }
                        catch (Exception)
                        {
                            // ignored, no match found
                        }
                    }
                }
            }
            try
            {
                // The combined key is order string, temperature class, altitude and ambient
                // temperature in that order; a null part concatenates as empty, so a missing piece
                // shortens the key instead of throwing.
                matchedPseudoOptions.Add(rulesModel.getWert(orderstring + tempTemps + tempInstallationAltitude + tempAmbientTemperature));
            }
            catch (Exception)
            {
                // ignored, no match found
            }

            foreach (var value in matchedPseudoOptions)
            {
                if (value.StartsWith("+Y"))
                {
                    // extract description inside curly braces
                    var startOfDescription = value.IndexOf('{');
                    // Takes the text between '{' and the last character: for "+Y{A:B}" the brace
                    // is at index 2, so Substring(3, 7 - 2 - 2) gives "A:B".
                    var description = value.Substring(startOfDescription + 1, value.Length - startOfDescription - 2);
                    // The part before the first ':' is the text field id and the part after it the
                    // text; the update delegate overwrites any existing text for that id.
                    var idAndDescription = description.Split(':');
                    staticUtils.textFieldMappings.AddOrUpdate(
                        idAndDescription[0], 
                        idAndDescription[1], 
                        (key, oldValue) => oldValue = idAndDescription[1]);

                     staticUtils.ContextOptions.Add(idAndDescription[0]);
                }
                else if (value.StartsWith("+F01") || value.StartsWith("+F20") || value.StartsWith("+F04"))
                {
                    // For "+F01+F11" the split gives "F01" and "F11"; the first becomes a context
                    // option and the second a tool type candidate.
                    var split = value.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                    staticUtils.ContextOptions.Add(split[0]);

                    // F01 is swapped for F04 when either order number already contains F04.
                    if (staticUtils.ContextOptions.Contains("F01"))
                    {
                        if (orderstring.Contains("F04") || orderNumbers.PrimaryOrderNumber.Contains("F04"))
                        {
                            staticUtils.ContextOptions.Remove("F01");
                            staticUtils.ContextOptions.Add("F04");
                        }
                    }

                    //ToolType
                    staticUtils.MLfbOptions.Remove("F10");
                    staticUtils.MLfbOptions.Remove("F11");
                    staticUtils.MLfbOptions.Remove("F12");
                    staticUtils.MLfbOptions.Remove("F17");
                    staticUtils.MLfbOptions.Remove("F18");
                    // Only one tool type stays in MLfbOptions: one found in the primary order
                    // number wins, checked in the order F10, F12, F17, F18, and otherwise the
                    // second token of the value is used.
                    if (orderNumbers.PrimaryOrderNumber.Contains("F10"))
                    {
                        staticUtils.MLfbOptions.Add("F10");
                    }
                    else if (orderNumbers.PrimaryOrderNumber.Contains("F12"))
                    {
                        staticUtils.MLfbOptions.Add("F12");
                    }
                    else if (orderNumbers.PrimaryOrderNumber.Contains("F17"))
                    {
                        staticUtils.MLfbOptions.Add("F17");
                    }
                    else if (orderNumbers.PrimaryOrderNumber.Contains("F18"))
                    {
                        staticUtils.MLfbOptions.Add("F18");
                    }
                    else
                    {
                        staticUtils.MLfbOptions.Add(split[1]);
                    }
                    
                }
                else
                {
                    // Any other value is split on '+' and every token becomes a context option,
                    // for example "+A+B" adds "A" and "B".
                    staticUtils.ContextOptions.AddRange(value.Split(new char[] { '+'}, StringSplitOptions.RemoveEmptyEntries).ToList());
                }
                
            }
        }
    }
}
