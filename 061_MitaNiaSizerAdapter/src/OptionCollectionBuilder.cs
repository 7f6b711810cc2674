/*
 * Builds the option collection for one order number. It preprocesses the number and reads its
 * implicit option codes, loads the option superset from JSON, and adds a winding option first. It
 * then adds one filtered copy of each superset option, in superset order. Each context-conform
 * value goes through a chain of branches that decides whether it is added and whether it becomes
 * selected. The helpers test candidate codes by running vorbehandlungKomplettPerform again on a
 * modified order number and checking that element [1] equals "1". Read-only flags come from a set
 * of rules applied after each option's values are collected.
 */
using SizerAdapter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Globalization;
using com.siemens.pridarex.logikleser.mlfbvorbehandlung2;
using System.Text;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;
using System.Text.RegularExpressions;
using MitaNia.SizerAdapter.Enums;
using System.Runtime.Caching;
using MitaNia.SizerAdapter.Models;


namespace MitaNia.SizerAdapter
{

    /// <summary>
    /// The only state is the StaticUtils reference, which supplies the models, resources, mappings
    /// and option lists. All per-call data lives in locals, so separate calls to
    /// BuildOptionCollectionByOrdernumber do not affect each other through this class.
    /// </summary>
    internal class OptionCollectionBuilder
    {
        /// <summary>
        /// StaticUtils
        /// </summary>
        
        private StaticUtils staticUtils;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="staticUtils"></param>



        public OptionCollectionBuilder(StaticUtils staticUtils)
        {
            // Every method dereferences this field without a check, so a null argument surfaces as
            // a NullReferenceException on first use rather than here.
            this.staticUtils = staticUtils;
        }

    




        /// <summary>
        /// Create available options for a given mlfb.
        /// </summary>
        /// <param name="primaryOrderNumber"></param>
        /// <returns name="Option Collection"></returns>
        internal IOptionCollection BuildOptionCollectionByOrdernumber(string primaryOrderNumber, string baseTypeOrdernumber, CultureInfo cultureInfo, IConfigContext configContext)
        {
            // Only the fourth default model is passed here. Element [0] of the result is taken as
            // the completed order number that the optionImplicit model evaluates next.
            string complete = MlfbVorbehandlung2.vorbehandlungKomplettPerform(primaryOrderNumber,
                (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)null,
                (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4, (string[])null)[0];

            string optionImplicitString = this.staticUtils.Modellfabrik.get("optionImplicit").getWert(complete);
            List<string> optionImplicitList = new List<string>();

            // An empty result leaves the list empty. Otherwise the first character is dropped and
            // the rest is split on '+', so "+A12+B34" gives ["A12", "B34"].
            if (optionImplicitString.Length > 0)
            {
                optionImplicitList = optionImplicitString.Remove(0, 1).Trim().Split('+').ToList();
            }

            // Each superset option produces exactly one output option, after the winding option,
            // in the order read here.
            List<Models.Option> superset = this.staticUtils.ReadSupersetFromJson(cultureInfo, primaryOrderNumber);

            List<Models.Option> newOptionList = new List<Models.Option>();


            //WindingOption for 7 Pos. Type
            if (baseTypeOrdernumber.IndexOf(".") == 11)
            {
                // Base types whose first dot is at index 11 offer every existing winding as a
                // changeable choice.
                List<WindingData> windings = this.staticUtils.getExistingWindings(primaryOrderNumber, configContext, false);

                MitaNia.SizerAdapter.Models.OptionValue selected = null;
                List<IOptionValue> optionValue = new List<IOptionValue>();
                foreach (var w in windings)
                {
                    // A winding whose identifier is "9-0" uses its order-code identifier as the
                    // value id instead. The display text falls back to the raw resource key when
                    // no localized string exists.
                    MitaNia.SizerAdapter.Models.OptionValue ov = new MitaNia.SizerAdapter.Models.OptionValue(
                        w.WindingIdentifier.Equals("9-0") ? w.WindingIdentifierOrdercode : w.WindingIdentifier,
                        this.staticUtils.ResourceManager.GetString(w.WindingTextToDisplay, cultureInfo) ?? w.WindingTextToDisplay,
                        true, true, null, null);
                    // The dashes are removed before comparing with characters 11 and 12 of the
                    // order number, so identifier "4-6" matches "46" at index 11.
                    if (w.WindingIdentifier.Replace("-", "").Equals(primaryOrderNumber.Substring(11, 2)))
                    {
                        selected = ov;
                    }
                        // Every winding is offered whether or not it matches, so selected stays
                        // null when none matches.
                        optionValue.Add(ov);
                    
                }
                newOptionList.Add(new Models.Option("IN_WINDING", this.staticUtils.ResourceManager.GetString("Ausführung", cultureInfo), this.staticUtils.ResourceManager.GetString("Wicklung", cultureInfo),
                     optionValue, selected,
                     RenderTypes.Choice, null, true, false));
            }
            else
            {
                // Otherwise only the winding already in the order number is offered. Characters 11
                // and 12 are joined with a dash ("46" becomes "4-6") and looked up for the display
                // text, and the option is built read-only with that single value.
                List<WindingData> windings = this.staticUtils.getExistingWindings(primaryOrderNumber, configContext, true);
                var windingIdentifier = String.Join("-", primaryOrderNumber.Substring(11, 2).ToCharArray());
                var selected = new MitaNia.SizerAdapter.Models.OptionValue(
                    windingIdentifier,
                    this.staticUtils.ResourceManager.GetString(windings.FirstOrDefault(x => x.WindingIdentifier.Equals(windingIdentifier)).WindingTextToDisplay, cultureInfo),
                    true, true, null, null);
                newOptionList.Add(new Models.Option("IN_WINDING", this.staticUtils.ResourceManager.GetString("Ausführung", cultureInfo), this.staticUtils.ResourceManager.GetString("Wicklung", cultureInfo), new List<IOptionValue>() {
                    selected},
                     selected,
                     RenderTypes.Choice, null, true, true));
            }

            foreach (var option in superset)
            {
              

                MitaNia.SizerAdapter.Models.OptionValue selected = null;
                List<IOptionValue> newOptionValueList = new List<IOptionValue>();

                // Possible values are those that are not implied by the order number and that pass
                // the existence check, which may run the preprocessor once per value. The branches
                // below test membership in this list.
                List<IOptionValue> possibleOptions = option.OptionValueList.Where(y => !optionImplicitList.Contains(y.Id) 
                    && isOptionPossibleByExistence(y.Id, primaryOrderNumber, option)).ToList();
                //counter to remove multiple brakes and brakingvoltage
                long count = 0; 

                // Each context-conform value either hits a continue or falls into exactly one
                // branch of the if/else chain below.
                foreach (var optionValue in option.OptionValueList.Where(x => x.isContextConform(configContext)))
                {
                    //Special handling of brake option 1LE1: with brake voltage F01 or F04 only brake values valid for that voltage are offered.
                    if (option.OptionId.Contains("O_ANBAU_BREMSE_1LE1"))
                    {
                        // With F01 or F04 in the part of the order number from index 16 onward,
                        // NON is dropped. Each other brake value is tried by substituting it for
                        // that code; only values the preprocessor accepts are kept and counted.
                        if (primaryOrderNumber.Substring(16).Contains("F01") || primaryOrderNumber.Substring(16).Contains("F04"))
                        {
                            if (optionValue.Id == "NON")
                            {
                                continue;
                            }
                            // Inside this block one of the two following checks always matches, so
                            // the initial value is replaced before use.
                            string searchForReplacement = "N/A";

                            if (primaryOrderNumber.Substring(16).Contains("F01"))
                            {
                                searchForReplacement = "F01";
                            } else if (primaryOrderNumber.Substring(16).Contains("F04"))
                            {
                                searchForReplacement = "F04";
                            }

                            try
                            {
                                // Replace swaps every occurrence of F01 or F04 in the order number
                                // for the candidate id and validates with models 3 and 4. An
                                // exception is treated like a rejection.
                                if (MlfbVorbehandlung2.vorbehandlungKomplettPerform(primaryOrderNumber.Replace(searchForReplacement, optionValue.Id),
                                    (com.siemens.pridarex.logikleser.modell.Modell)null,
                                    (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3,
                                    (com.siemens.pridarex.logikleser.modell.Modell)null,
                                    (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4, (string[])null)[1] != "1")
                                {
                                    continue;
                                }
                            } catch
                            {
                                //Error in OrderNumber --> not valid option --> Continue
                                continue;
                            }
                            
                            // Counts brake values that passed validation; after the loop this
                            // count decides the option's read-only flag.
                            count++;
                        } else
                        {
                            // Without F01 or F04 in the order number, those two values are never
                            // offered for this brake option.
                            if (optionValue.Id == "F01" || optionValue.Id == "F04")
                            {
                                continue;
                            } 
                        }
                    }

                    if ((primaryOrderNumber.Substring(16).Contains("F01") && option.OptionId.Contains("O_BREMSSPANNUNG_") && (optionValue.Id == "NON")))
                    {
                        //If OrderCode selected brake voltage F01 then no brake option is possible
                        continue;
                    }
                    // Same rule as for F01: with F20 or F04 present, brake-voltage options drop
                    // their NON value.
                    if ((primaryOrderNumber.Substring(16).Contains("F20") && option.OptionId.Contains("O_BREMSSPANNUNG_") && (optionValue.Id == "NON")))
                    {
                        continue;
                    }
                    if ((primaryOrderNumber.Substring(16).Contains("F04") && option.OptionId.Contains("O_BREMSSPANNUNG_") && (optionValue.Id == "NON")))
                    {
                        continue;
                    }


                    //ColorOption Handling
                    if (optionValue.Id.StartsWith("RAL"))
                    {
                        // Colour values are added visible without consulting the possible-values
                        // list.
                        var clone = CloneAndSetVisible(optionValue);
                        newOptionValueList.Add(clone);
                        // Colour values are always visible. RAL7030 counts as selected only while
                        // nothing else is selected, so a value contained in the order wins over
                        // the default regardless of list order.
                        if (primaryOrderNumber.Contains(optionValue.Id) || (optionValue.Id == "RAL7030" && selected == null))
                        {
                            selected = clone;
                        }
                    }
                    else if ((possibleOptions.Contains(optionValue) && ((Models.OptionValue)optionValue).Expected == null) || (primaryOrderNumber.Substring(16).Contains(optionValue.Id) && optionValue.Id.Length == 3))
                    {
                        // Reached when the value is possible and has no Expected constraints, or
                        // when its three-character id appears in the option part of the order
                        // number.
                        var clone = CloneAndSetVisible(optionValue);
                        newOptionValueList.Add(clone);
                        // Splitting on "~" limits the selection check to the part before the first
                        // tilde, so ids that occur only after it do not mark the value as
                        // selected.
                        if (primaryOrderNumber.Substring(16).Split("~")[0].Contains(optionValue.Id) || optionValue.Id == "RAL7030")
                        {
                            selected = clone;
                        }
                    }

                    //P53 Options 
                    else if (Enum.IsDefined(typeof(Last3MlfbPositionEnum), option.OptionId))
                    {
                        //Add Visible OptionValues if Value is possible an Display the selected Value
                        selected = getSelectedForLast3Positions(primaryOrderNumber, option, selected, newOptionValueList, optionValue);
                    }
                    else if (optionImplicitList.Contains(optionValue.Id) || this.staticUtils.ContextOptions.Contains(optionValue.Id)
                        || superset.FirstOrDefault(x => x.OptionId == option.OptionId).Selected?.Id == optionValue.Id)
                    {
                        // An implied value in a Choice option is shown as a "NON" value that
                        // carries the implied value's text, and is selected. The continue skips
                        // the ordinary clone below.
                        if (optionImplicitList.Contains(optionValue.Id) && option.RenderType == RenderTypes.Choice)
                        {
                            MitaNia.SizerAdapter.Models.OptionValue clone = new MitaNia.SizerAdapter.Models.OptionValue(
                            "NON",
                            optionValue.Value,
                            true, optionValue.Changeable, optionValue.SecondaryOrderNumberData, optionValue.ImageHelpUri);
                            newOptionValueList.Add(clone);
                            selected = clone;
                            continue;
                        }
                      
                        // Context options and the superset's preselected value become visible and
                        // selected. A later match in the loop overrides an earlier one.
                        var clone2 = CloneAndSetVisible(optionValue);
                        newOptionValueList.Add(clone2);
                        selected = clone2;
                    }

                    //handle invisible Options with expected 
                    else
                    {
                        // Every remaining value is passed on; the helper adds one or more visible
                        // clones when Expected entries match, otherwise a plain clone.
                        handleOptionValuesWithExpected(newOptionList, option, newOptionValueList, possibleOptions,
                            optionValue, ref selected);
                    }

                }

                bool option_readOnly = option.ReadOnly;
                // An implied selection is read-only except in Choice options, where it was already
                // turned into a NON value.
                option_readOnly = option_readOnly || selected != null && optionImplicitList.Contains(selected.Id) && option.RenderType != RenderTypes.Choice;
                option_readOnly = option_readOnly || selected != null && this.staticUtils.ContextOptions.Contains(selected.Id);
                // With at most one visible value there is nothing to choose, unless a TXT value
                // lets the user enter text.
                option_readOnly = option_readOnly || newOptionValueList.Count(x => x.Visible) <= 1 && !newOptionValueList.Any(x => x.Id == "TXT");
                // Colour options are locked when S00 or S01 appears in the option part of the
                // order number.
                option_readOnly = option_readOnly || (primaryOrderNumber.Substring(16).Contains("S00") || primaryOrderNumber.Substring(16).Contains("S01")) && option.OptionId.StartsWith("H_RAL_FARBE");
                // When brake values were counted, this overrides every rule above: a count of 1
                // gives read-only true, a count of 3 gives false.
                if (count > 0)
                {
                    option_readOnly = !(count > 1);
                }


                // The option is visible only if at least one collected value is visible.
                newOptionList.Add(new Models.Option(
                    option.OptionId,
                    option.GroupName,
                    option.OptionName,
                    newOptionValueList,
                    selected,
                    option.RenderType,
                    option.HelpPageUri,
                    newOptionValueList.Any(x => x.Visible),
                    option_readOnly
                    ));
            }

            return new OptionCollection("Motor", newOptionList, "connected Order Numbers");
        }

        /// <summary>
        /// Expected entries take the form "OptionId.ValueId" and are resolved against
        /// newOptionList. That list holds only the winding option and options built earlier, so a
        /// reference to a later superset option never matches.
        /// </summary>
        private void handleOptionValuesWithExpected(List<Models.Option> newOptionList, Models.Option option, List<IOptionValue> newOptionValueList, List<IOptionValue> possibleOptions, IOptionValue optionValue, ref Models.OptionValue selected)
        {
            bool foundExpectedOptionValue = false;
            if (((Models.OptionValue)optionValue).Expected != null && possibleOptions.Contains(optionValue))
            {
                foreach (var expected in ((Models.OptionValue)optionValue).Expected)
                {
                    // FirstOrDefault plus the null-conditional accesses mean a missing option or
                    // an unselected one simply does not match.
                    var expectedOptionFromCollection = newOptionList.FirstOrDefault(x => x.OptionId == expected.Split('.')[0]);
                    if (expectedOptionFromCollection?.Selected?.Id == expected.Split('.')[1])
                    {
                        //If expected OptionValue is not visible and Text not set --> set text from OptionValue ID 
                        //e.g. option 'O_Ausführung B800' value MR will be displayed as MR because of expected 'O_BAUFORM_B800.N01'--> 
                        //VALUE=N01;TEXT=B5/B14 breitgefaltenb--> set to B5/B14 breitgefaltenb
                        this.staticUtils.textFieldIdMappings.TryGetValue(option.OptionId, out string textFieldId);
                        // The text key is the option's mapped text-field id when one exists,
                        // otherwise the value id. A found text replaces the value's display text
                        // in the clone.
                        this.staticUtils.textFieldMappings.TryGetValue(textFieldId ?? optionValue.Id, out string? text);
                        var clone = CloneAndSetVisible(optionValue, !string.IsNullOrEmpty(text) ? text : optionValue.Value);
                        //Parameter selected need to be set for display option in UI --> 
                        //e.g. expected from option 'O_BAUFORM_B800.N01' not visible and not displayed cause text not set, 
                        //but then parameter selected will set to be available
                        if (!string.IsNullOrEmpty(text) && optionValue.Id == "TXT")
                        {
                            selected = clone;
                        }
                        // A clone is added for every matching Expected entry, so two matching
                        // entries add the value twice.
                        newOptionValueList.Add(clone);
                        foundExpectedOptionValue = true;
                    }
                }
            }

            if (!foundExpectedOptionValue)
            {
                // Without a match the value is copied with Clone, keeping its own flags instead of
                // being forced visible.
                newOptionValueList.Add(optionValue.Clone());
            }
        }

        /// <summary>
        /// The option id is parsed as a Last3MlfbPositionEnum. Its numeric value serves as a
        /// 1-based index into the first 16 characters, so a value of 15 compares character index
        /// 14. The incoming selection is returned unchanged unless a value here is selected.
        /// </summary>
        private Models.OptionValue getSelectedForLast3Positions(string primaryOrderNumber, Models.Option option, Models.OptionValue selected, List<IOptionValue> newOptionValueList, Siemens.Sizer.ConfigurationEngineInterface.IOptionValue optionValue)
        {
            Last3MlfbPositionEnum enumRes;
            // The result of TryParse is ignored; the caller only calls this after Enum.IsDefined
            // has confirmed the option id.
            Enum.TryParse(option.OptionId, out enumRes);
            // Listed values are always offered. A value is selected when its first character
            // equals the order number's character at the enum's position.
            if (this.staticUtils.last3PositionPossibilitys.ContainsKey(enumRes) && this.staticUtils.last3PositionPossibilitys[enumRes].Contains(optionValue.Id))
            {   
                var clone = CloneAndSetVisible(optionValue);
                newOptionValueList.Add(clone);
                if (primaryOrderNumber.Substring(0, 16).ToCharArray()[(int)enumRes - 1] == (char)optionValue.Id[0])
                {
                    selected = clone;
                }
            }
            else if (optionValue.Id.Length == 3)
            {
                // Three-character codes for IN_MOTORSCHUTZ are tested on a copy with 'Z' at index
                // 14 and "+code" appended, using models 3, 5 and 4. A code is selected only if the
                // real order number also has 'Z' there and contains the code after index 16.
                if (option.OptionId.Equals(Last3MlfbPositionEnum.IN_MOTORSCHUTZ.ToString()))
                {
                    StringBuilder sb = new StringBuilder(primaryOrderNumber);
                    sb[14] = 'Z';
                    try
                    {

                        var result = MlfbVorbehandlung2.vorbehandlungKomplettPerform(sb.ToString() + "+" + optionValue.Id,
                            (com.siemens.pridarex.logikleser.modell.Modell)null,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item5,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4,
                            (string[])null);
                        if (result.Length > 1 && result[1] != null && result[1] == "1")
                        {
                            var clone = CloneAndSetVisible(optionValue);
                            newOptionValueList.Add(clone);
                            if (primaryOrderNumber.Substring(0, 16).ToCharArray()[(int)enumRes - 1] == (char)'Z' && primaryOrderNumber.Substring(16).Contains(
                                optionValue.Id))
                            {
                                selected = clone;
                            }
                        }
                    }
                    catch { }
                }
                else if (option.OptionId.Equals(Last3MlfbPositionEnum.IN_KLK_LAGE.ToString()))
                {
                    // Same procedure for IN_KLK_LAGE, with '9' written at index 15 instead of 'Z'.
                    StringBuilder sb = new StringBuilder(primaryOrderNumber);
                    sb[15] = '9';
                    try
                    {

                        var result = MlfbVorbehandlung2.vorbehandlungKomplettPerform(sb.ToString() + "+" + optionValue.Id,
                            (com.siemens.pridarex.logikleser.modell.Modell)null,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item5,
                            (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4,
                            (string[])null);
                        if (result.Length > 1 && result[1] != null && result[1] == "1")
                        {
                            var clone = CloneAndSetVisible(optionValue);
                            newOptionValueList.Add(clone);
                            if (primaryOrderNumber.Substring(0, 16).ToCharArray()[(int)enumRes - 1] == (char)'9' && primaryOrderNumber.Substring(16).Contains(
                                optionValue.Id))
                            {
                                selected = clone;
                            }
                        }
                    }
                    catch { }
                }
            }

            return selected;
        }



        /// <summary>
        /// Decides whether a code can be added to the order number. Shortcuts come first, then a
        /// preprocessor run whose element [1] must equal "1".
        /// </summary>
        private bool isOptionPossibleByExistence(string id, string primaryOrderNumber, Models.Option option)
        {
            //Create a List of Options
                List<string> onlyOptions = new List<string>();
                // A fresh list is built on every call, so adding F11 below does not change the
                // shared lists in StaticUtils.
                onlyOptions.AddRange(staticUtils.MLfbOptions);
                onlyOptions.AddRange(staticUtils.ContextOptions);

            // Colour and TXT values are always considered possible.
            if (id.StartsWith("RAL"))
            {
                return true;
            }
            if (id == "TXT")
            {
                return true;
            }

            // The patterns are unanchored, so the length check is what limits ids to a letter plus
            // two digits or letter-digit-letter. "A12" passes, "AB12" fails on length, and ids
            // such as Q2A or R5L are rejected outright.
            if (!Regex.IsMatch(id, "[A-Z]{1}[0-9]{2}|[A-Z]{1}[0-9]{1}[A-Z]{1}") || id.Length != 3 || Regex.IsMatch(id, "[Q][2,3,9]{1}[A]") || Regex.IsMatch(id, "[R][5,6,7]{1}[R,L]{1}"))
            {
                return false;
            }

            bool retval;

            //Special behavior needed for OrderCodes F01, F04 and F20 have a special reference on F11
            if (id == "F01" || id == "F20" || id == "F04")
            {
                onlyOptions.Add("F11");
                    try
                    {
                        // F01, F20 and F04 are validated with "+F11" appended as well as the
                        // candidate code.
                        retval = MlfbVorbehandlung2.vorbehandlungKomplettPerform
                            (primaryOrderNumber + "+" + id + "+" + "F11"
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4, (string[])null)[1] == "1";
                    } catch
                    {
                        retval = false;
                    }
            }
            else
            {
                //When Position is object of onlyOptions return true
                if (onlyOptions.Contains(id))
                {
                    // Codes already listed in the known option or context lists are accepted
                    // without running the preprocessor.
                    return true;
                }

                //Div. OrderCodes are objects of onlyOptions, 
                //so loop through every object of OptionValueList and check 
                var option_to_exchange = option.OptionValueList.FirstOrDefault(x => onlyOptions.Contains(x.Id))?.Id;
                // If no value of this option is already in the order number, the candidate is
                // appended with "+". Otherwise it replaces the present code, so an order
                // containing K01 checked for K02 has every K01 replaced by K02.
                if (string.IsNullOrEmpty(option_to_exchange))
                {
                    try
                    {
                        retval = MlfbVorbehandlung2.vorbehandlungKomplettPerform(primaryOrderNumber + "+" + id
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4, (string[])null)[1] == "1";
                    } catch (Exception)
                    {
                        retval = false;
                    }
                }
                else
                {
                    try
                    {
                        retval = MlfbVorbehandlung2.vorbehandlungKomplettPerform
                            (primaryOrderNumber.Replace(option_to_exchange, id)
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item3
                            , (com.siemens.pridarex.logikleser.modell.Modell)null, (com.siemens.pridarex.logikleser.modell.Modell)this.staticUtils.GetDefaultModels().Item4, (string[])null)[1] == "1";
                    }
                    catch
                    {
                        retval = false;
                    }
                }

            }
            return retval;
        }

        /// <summary>
        /// Adds the id to the caller's list (the list itself is modified) and sorts with the
        /// default string comparer. It builds "+"-joined codes followed by "~"-joined colour codes,
        /// so ["B02", "RAL9005", "A01"] becomes "+A01+B02~RAL9005".
        /// </summary>
        private string insertIdtoPrimaryOrderNumber(List<string> onlyOptions, string id)
        {
           
            onlyOptions.Add(id);
            StringBuilder sb = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            foreach (var o in onlyOptions.OrderBy(o => o))
            {
                if (o.StartsWith("RAL"))
                {
                    sb2.Append("~");
                    sb2.Append(o);
                }
                else
                {
                    sb.Append("+");
                    sb.Append(o);
                }
            }
            return sb.Append(sb2).ToString();
        }

        /// <summary>
        /// Keeps the source's display text; the overload below lets callers replace it.
        /// </summary>
        private Models.OptionValue CloneAndSetVisible(IOptionValue optionValue)
        {
            return CloneAndSetVisible(optionValue, optionValue.Value);
        }

        /// <summary>
        /// Returns a new OptionValue with the third constructor flag set to true, keeping
        /// Changeable, the secondary order data and the image URI. The source value from the
        /// superset is left unmodified.
        /// </summary>
        private Models.OptionValue CloneAndSetVisible(IOptionValue optionValue, string value)
        {
            return new MitaNia.SizerAdapter.Models.OptionValue(
                                    optionValue.Id,
                                    value,
                                    true, optionValue.Changeable, optionValue.SecondaryOrderNumberData, optionValue.ImageHelpUri);
        }
    }
}
