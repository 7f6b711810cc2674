/*
 * Maps an MLFB string for an IPC type onto option selections in a product definition graph. Input
 * is first normalized into a dashed 7-5-rest layout, with an optional trailing "-Z" block of
 * three-character codes. SelectListValuesForMlfbConfiguration then checks the input against the
 * type group's base MLFB and walks the characters up to the base length through
 * SelectListValuesForPlainMlfb. Any Z codes go last to SelectListValuesForZOptions for the
 * Z-options group. Failures come back as IpcSearchFailure with the character index and the kind of
 * failure, and checkMlfbDoNotSelect runs the matching while skipping the SetOptionValue calls.
 */
using Cyravex.Business;
using Cyravex.Business.ProductDefinition.Exceptions;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Collections;
using Cyravex.Logging;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using Group = Cyravex.Business.ProductDefinition.Model.Structure.Group;

namespace Cyravex.Business.ProductDefinition.Helper.Ipc
{
    public class IpcQueries
    {
        /// <summary>
        /// Strips a leading "-Z", removes all spaces and cuts the rest into three-character codes,
        /// so "-Z A01 B02" becomes "A01" and "B02"; a trailing remainder shorter than three
        /// characters is still returned as its own chunk.
        /// </summary>
        public static IEnumerable<string> GetIndividualZOptionsFromZOptionsString(string zOptionsString)
        {
            if (zOptionsString.StartsWith("-Z", StringComparison.InvariantCulture))
            {
                zOptionsString = zOptionsString.Substring(2).Trim();
            }
            zOptionsString = zOptionsString.Replace(" ", "");
            return SplitIntoChunks(zOptionsString, 3);
        }

        /// <summary>
        /// Determines the OptionListValue that was found for the most digits of the IPC configuration.
        /// In this case, the multi-Option needs to be canceled first.
        /// </summary>
        /// <param name="optionToMultiDigit">key: position in Mlfb, value: OptionListValues found for this position</param>
        private static OptionListValue MultiOptionToSet(Dictionary<int, List<OptionListValue>> optionToMultiDigit)
        {
            // Flattens the candidates of every position, groups equal values and takes the last
            // group after a stable ascending sort by count. The value found at the most positions
            // wins; on a tie, the one whose first appearance came latest wins. Empty input gives
            // null.
            return optionToMultiDigit.SelectMany(kvp => kvp.Value)
                    .GroupBy(kvp => kvp)
                    .OrderBy(x => x.Count()).LastOrDefault()?.Key;
        }

        public static string NormalizeMlfb(string mlfb, bool shortMlfbAllowed = false)
        {
            // The length test uses the raw input, before trimming and space removal;
            // shortMlfbAllowed skips it entirely.
            if (mlfb.Length < 13 && !shortMlfbAllowed)
            {
                return string.Empty;
            }

            mlfb = mlfb.ToUpper();
            mlfb = mlfb.Trim();
            mlfb = mlfb.Replace(" ", string.Empty);
            // Checked before dashes are removed: only a "-Z" starting after index 13 marks a Z
            // block. After the next line the Z stays in the text without its dash.
            bool containsZ = mlfb.IndexOf("-Z") > 13;
            mlfb = mlfb.Replace("-", string.Empty);

            //first pos of the dash
            if (mlfb.Length >= 7)
            {
                // Dashes are rebuilt at fixed places: the 16 characters "ABCDEFGHIJKLMNOP" become
                // "ABCDEFG-HIJKLMNOP" here and "ABCDEFG-HIJKL-MNOP" after the second insert, whose
                // index already counts the first dash.
                mlfb = mlfb.Insert(7, "-");
            }

            //second pos of the dash
            if (mlfb.Length >= 13)
            {
                mlfb = mlfb.Insert(13, "-");
            }

            if (!containsZ)
            {
                return mlfb;
            }

            return NormalizeZOptionsInMlfb(mlfb);
        }

        private static string NormalizeZOptionsInMlfb(string dashedMlfb)
        {
            //CXZ with 22 digits contained in all valid IPCs MLFBs
            const int mlfbMinLength = 22;

            // The dashed base part is the first 18 characters; index 18 holds the Z left over once
            // its dash was removed, and the codes start at index 19.
            string result = dashedMlfb.Substring(0, 18);

            //Zs first occurenece Pos 22
            if (dashedMlfb.Length < mlfbMinLength)
            {
                // Under 22 characters (18 + Z + one three-character code) there is no full code
                // after the Z, so only the base part is returned and the Z is dropped.
                return result;
            }

            // Example: "ABCDEFG-HIJKL-MNOPZA01B02" yields "A01", "B02" and is rebuilt as
            // "ABCDEFG-HIJKL-MNOP-Z A01 B02".
            var zOptionsList = GetIndividualZOptionsFromZOptionsString(dashedMlfb.Substring(mlfbMinLength - 3));
            result += "-Z";

            foreach (string item in zOptionsList)
            {
                if (!IpcZOptionsHelper.IsValidZOption(item))
                {
                    // Chunks from the first one that is not letter-digit-digit onward are dropped,
                    // including a short trailing chunk.
                    break;
                }
                result += $" {item}";
            }

            return result;
        }

        private static void ResetZOptionsSelection(IProductDefinitionGraph graph, OptionList optionList)
        {
            // Sets the list's user value back to its default, then calls SetOptionValue with false
            // for each of the list's values.
            ProcessorValueHelper.SetUserValueToDefaultValue(graph, optionList);
            graph.GetOptionListValuesFromOption(optionList).ForEach(olv => ProcessorValueHelper.SetOptionValue(graph, optionList, false, olv, 0, true));
        }

        public static bool SelectListValuesForMlfbConfiguration(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, Group ipcTypeGroup, string mlfb)
        {
            // Same search with the failure detail discarded and selection enabled.
            return SelectListValuesForMlfbConfiguration(graphService, graph, ipcTypeGroup, mlfb, out IpcSearchFailure searchFailure);
        }

        public static bool SelectListValuesForMlfbConfiguration(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, Group ipcTypeGroup, string mlfb, out IpcSearchFailure searchFailure, bool checkMlfbDoNotSelect = false)
        {
            //some input are deliverd in fixed format, some without dashes
            mlfb = NormalizeMlfb(mlfb);

            // Inputs under 13 characters normalize to an empty string and are reported as
            // InvalidMlfb at position 0.
            if (string.IsNullOrEmpty(mlfb))
            {
                searchFailure = new IpcSearchFailure(failurePositionInMlfb: 0, FailureType.InvalidMlfb);
                return false;
            }

            GLog.Info(nameof(IpcQueries), $"Searching for IPC Mlfb: {mlfb}", graph);

            var configurableGroup = IpcHelper.GetConfigurableIpcComponents(graph, ipcTypeGroup).FirstOrDefault(IpcZOptionsHelper.IsZOptionsGroup);
            string baseMlfb = IpcHelper.GetBaseMlfb(graph, ipcTypeGroup);
            // Characters beyond the base MLFB can only be Z codes, so without a Z-options group a
            // longer input fails before anything is selected.
            if (mlfb.Length > baseMlfb.Length && configurableGroup == null)
            {
                searchFailure = new IpcSearchFailure(failurePositionInMlfb: 0, FailureType.InputTooLong);
                return false;
            }

            //step 1: searching values for mlfb in GraphGroups of TypeGroup
            string mlfbCounterpart = mlfb.Substring(0, Math.Min(baseMlfb.Length, mlfb.Length));
            searchFailure = SelectListValuesForPlainMlfb(graphService, graph, ipcTypeGroup, mlfbCounterpart, checkMlfbDoNotSelect, baseMlfb);
            if (searchFailure != null)
            {
                return false;
            }

            //step 2: searching values for Z-option Group
            if (configurableGroup != null)
            {
                var optionList = graphService.GetFirstVisibleOptionListForGroup(graph, configurableGroup) ?? throw new IpcException("No OptionList found for configurable IPC component");

                //reset olv of list before searching new ones
                graph.GetOptionListValuesFromOption(optionList).ForEach(olv => olv.Selected = false);

                SelectListValuesForZOptions(graph, optionList, mlfb, checkMlfbDoNotSelect);
            }

            GLog.Info(nameof(IpcQueries), "Mlfb found, configuration set to IPC", graph);
            // Success also yields a failure object, with FailureType.None and position 0, so
            // callers must use the return value rather than test searchFailure for null.
            searchFailure = new IpcSearchFailure();
            return true;
        }

#nullable enable
        /// <summary>
        /// Returns null when every character fits, and otherwise the first mismatch with its index
        /// and kind.
        /// </summary>
        internal static IpcSearchFailure? SelectListValuesForPlainMlfb(IProductDefinitionGraphService graphService, IProductDefinitionGraph graph, Group ipcTypeGroup, string mlfb, bool checkMlfbDoNotSelect, string baseMlfb)
        {
            var ipcComponentsGroups = IpcHelper.GetConfigurableIpcComponents(graph, ipcTypeGroup).ToList();
            var typeGroupElementToDigitPosLookup = IpcHelper.MlfbDigitToComponentLookup(graphService, graph, ipcComponentsGroups);
            var typeGroupElementsPositions = typeGroupElementToDigitPosLookup.Keys;

            // Candidate values of consecutive digits that share at least one value, keyed by digit
            // index; a digit whose candidates share nothing with it ends the run.
            var optionValuesToMultiDigits = new Dictionary<int, List<OptionListValue>>();
            OptionList? lastOptionList = null;

            for (int i = 0; i < mlfb.Length; i++)
            {
                string mlfbCharacter = mlfb.CharAt(i);

                if (!typeGroupElementsPositions.Contains(i))
                {
                    // Positions not owned by any component must match the base MLFB character
                    // exactly.
                    if (mlfbCharacter != baseMlfb.CharAt(i))
                    {
                        return new IpcSearchFailure(i, FailureType.NonConfigurableAtIndex);
                    }
                    continue;
                }

                var optionListValues = IpcHelper.FindListOptionValuesSettingMlfbCharacter(graphService, graph, ipcComponentsGroups,
                    mlfbCharacter, i, typeGroupElementToDigitPosLookup, out OptionList? optionList, ipcTypeGroup).ToList();
                var foundOption = optionListValues.FirstOrDefault();
                if (foundOption == null)
                {
                    return new IpcSearchFailure(i, FailureType.OptionDoesNotExist);
                }

                // This flag is true when the new candidates have no value in common with the
                // current run.
                bool intersectionForCurrentIteration = optionValuesToMultiDigits.SelectMany(kvp => kvp.Value).Distinct().Intersect(optionListValues).Any() == false;
                if (optionValuesToMultiDigits.Count > 0 && intersectionForCurrentIteration)
                {
                    // A run has ended here. If it spans two or more digits and the list differs
                    // from this digit's list, the run's most frequent value is passed to
                    // SetOptionValue together with the current optionList. If the list is the
                    // same, that value replaces this digit's first candidate, which is then set
                    // below. Example: digits 8 and 9 have {X, Y} and {X}, and digit 10 has {W} in
                    // the same list, so digit 10 sets X and a new run starts with {W}.
                    if (optionValuesToMultiDigits.Count > 1 && lastOptionList != optionList)
                    {
                        //multiple options found for a GraphElement --> multi option to cancel 
                        var multiOption = MultiOptionToSet(optionValuesToMultiDigits);
                        if (!checkMlfbDoNotSelect)
                        {
                            ProcessorValueHelper.SetOptionValue(graph, optionList, true, multiOption, 0, true);
                        }
                    }

                    //multiple options found with the same OptionList in the digits
                    if (optionValuesToMultiDigits.Count > 1 && lastOptionList == optionList)
                    {
                        //multi option to select when OptionList stays the same between digits
                        foundOption = MultiOptionToSet(optionValuesToMultiDigits);
                    }
                    // In every branch the run ends here, and this digit starts the next one.
                    optionValuesToMultiDigits.Clear();
                }

                if (foundOption != null)
                {
                    optionValuesToMultiDigits[i] = optionListValues;
                }

                lastOptionList = optionList;

                if (!checkMlfbDoNotSelect)
                {
                    // Each configurable digit sets its first candidate, or the run's choice
                    // computed above.
                    ProcessorValueHelper.SetOptionValue(graph, optionList, true, foundOption, 0, true);
                }
            }

            // The last run is never ended by a mismatch inside the loop, so its most frequent
            // value is set here, on the list that value belongs to.
            var multiOptionLast = MultiOptionToSet(optionValuesToMultiDigits);
            if (multiOptionLast != null && !checkMlfbDoNotSelect)
            {
                //no new change of optionlist triggered setting of multi option --> final multi option needed.
                ProcessorValueHelper.SetOptionValue(graph, graph.GetOptionList(multiOptionLast), true, multiOptionLast, 0, true);
            }
            return null;
        }
#nullable disable
        internal static void SelectListValuesForZOptions(IProductDefinitionGraph graph, OptionList zOptionList, string mlfb, bool checkMlfbDoNotSelect)
        {
            // GetZOptionsString normalizes again and returns the text from the last "-Z" on, e.g.
            // "-Z A01 B02".
            string zOptionsStringFromMlfb = IpcZOptionsHelper.GetZOptionsString(mlfb);

            // Without a Z block the whole Z list is reset, rather than left as it was.
            if (string.IsNullOrEmpty(zOptionsStringFromMlfb))
            {
                if (!checkMlfbDoNotSelect)
                {
                    ResetZOptionsSelection(graph, zOptionList);
                }
                return;
            }

            foreach (string item in GetIndividualZOptionsFromZOptionsString(zOptionsStringFromMlfb))
            {
                OptionListValue optionListValue = IpcHelper.FindListOptionValueSettingZOption(graph, item, zOptionList);
                if (optionListValue == null)
                {
                    // Stops at the first code with no matching value; codes before it stay set and
                    // no failure is reported.
                    return;
                }
                if (!checkMlfbDoNotSelect)
                {
                    ProcessorValueHelper.SetOptionValue(graph, zOptionList, true, optionListValue, 0, true);
                }
            }
        }

        private static IEnumerable<string> SplitIntoChunks(string inputString, int chunkSize)
        {
            // Lazy: nothing is cut until enumerated. An empty string yields no chunks, and "A01B0"
            // yields "A01" and "B0".
            for (int i = 0; i < inputString.Length; i += chunkSize)
            {
                // Note: this adjusts the chunk size if we are approaching the end of the string.
                // Otherwise an exception will be thrown at the last loop through.
                yield return inputString.Substring(i, Math.Min(chunkSize, inputString.Length - i));
            }
        }
    }
}
