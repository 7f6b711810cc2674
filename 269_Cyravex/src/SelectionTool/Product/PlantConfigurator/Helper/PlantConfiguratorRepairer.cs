/*
 * Finds the plant configuration devices in a solution graph and builds a deferred repair of their
 * stored "UserSelections" key/value pairs. There are three repairs. The first flattens the
 * separate I/O, failsafe and other module lists into one indexed list, with a scope type entry for
 * each module. The second rewrites unit module distance values into invariant-culture numbers. The
 * third drops obsolete panel options. MustRepairSolutionGraph is the public entry point: it only
 * queues repairs, and nothing changes until the returned action runs. Each repair rereads the
 * selections through UserSelectionPersistenceHelper and writes them back, so repairs queued for
 * one device see the output of the ones queued before them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Text;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Helper
{
    /// <summary>
    ///     Repairs the plant configuration scope types. There are two reasons to repair them:
    ///     <list type="bullet">
    ///         <item>
    ///             The order of the selections are changed. The order is very important, because it is use for loading the
    ///             correct modules.
    ///         </item>
    ///         <item>
    ///             The scope types are removed. These types are there to know which scope type the module has
    ///         </item>
    /// </list>
    /// </summary>
    public static class PlantConfiguratorRepairer
    {
        /// <summary>
        /// Splits property keys into segments and joins rebuilt keys, e.g.
        /// "PlantConfiguration.CentralModules.IoModules.S0.ModuleMlfb" has five segments.
        /// </summary>
        private const string PropertyKeySeparator = ".";

        /// <summary>
        /// Each id is matched as ".Id" anywhere in a key, so any key segment that merely starts
        /// with one of these ids is also removed.
        /// </summary>
        private static readonly List<string> OldOptionIds = new()
                                                            {
                                                                "PanelCable", "PanelPlacement", "PanelType", "PanelInputType"
                                                            };

        /// <summary>
        /// Used only to decide whether restructuring is queued; RestructuringModuleList filters the
        /// keys by its own literals.
        /// </summary>
        private static readonly List<string> ModuleOptionIds =
            new() { "IoModules", "FailsafeModules", "OtherModules", "UnitIoModules", "UnitFailsafeModules", "UnitOtherModules" };

        /// <summary>
        /// Queues up to three repairs per device based on the key names of its current selections;
        /// devices without a "UserSelections" property get none.
        /// </summary>
        private static void CheckNewModuleLists(IEnumerable<Device> plantConfigurations, ICollection<Action> repairActions)
        {
            foreach(Device plantConfiguration in plantConfigurations)
            {
                object userSelectionRaw = plantConfiguration.GetProperty("UserSelections");

                if(userSelectionRaw is not null)
                {
                    List<KeyValuePair<string, string>> userSelectionsRaw =
                        UserSelectionPersistenceHelper.GetUserSelections(plantConfiguration, null).ToList();

                    // The leading dot keeps ".IoModules" from matching unit keys such as
                    // ".UnitIoModules"; those are detected by their own entries in the list.
                    if(userSelectionsRaw.Any(pair => ModuleOptionIds.Any(moduleId => pair.Key.Contains($".{moduleId}"))))
                    {
                        // The lambda captures the current device, which is a fresh variable per
                        // foreach iteration. Restructuring is queued before the other two repairs,
                        // so they read the already restructured selections.
                        repairActions.Add(() => RestructuringModuleList(plantConfiguration));
                    }

                    if(userSelectionsRaw.Any(pair => pair.Key.Contains($"UnitModuleDistance")))
                    {
                        repairActions.Add(() => SetModuleDistanceCulture(plantConfiguration));
                    }

                    if(userSelectionsRaw.Any(pair => OldOptionIds.Any(oldId => pair.Key.Contains($".{oldId}"))))
                    {
                        repairActions.Add(() => RemoveOldPanelOptionsFrom(plantConfiguration));
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the selections without any pair whose key contains one of the old panel option
        /// ids, and stores the result.
        /// </summary>
        private static void RemoveOldPanelOptionsFrom(Device plantConfiguration) 
        {
            string finalUserSelectionraw = UserSelectionPersistenceHelper
                                 .GetFormattedUserSelections(UserSelectionPersistenceHelper
                                                            .GetUserSelections(plantConfiguration, null)
                                                            .ToList()
                                                            .Where(pair => !OldOptionIds.Any(oldId => pair.Key.Contains($".{oldId}"))));

            plantConfiguration.SetProperty("UserSelections", finalUserSelectionraw, true);
        }

        /// <summary>
        /// Stores the selections again with the distance values normalized by
        /// GetRepairedModuleDistancePairs; all other pairs pass through unchanged.
        /// </summary>
        private static void SetModuleDistanceCulture(Device plantConfiguration)
        {
            string finalUserSelectionraw = UserSelectionPersistenceHelper
                                          .GetFormattedUserSelections(
                                               GetRepairedModuleDistancePairs(UserSelectionPersistenceHelper
                                                    .GetUserSelections(plantConfiguration, null)
                                                    .ToList()));

            plantConfiguration.SetProperty("UserSelections", finalUserSelectionraw, true);
        }

        /// <summary>
        /// A lazy iterator that keeps the input order and yields exactly one pair per input pair,
        /// so no selection is lost or duplicated.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, string>> GetRepairedModuleDistancePairs(
            List<KeyValuePair<string, string>> userSelectionsPairs)
        {
            foreach(KeyValuePair<string, string> pair in userSelectionsPairs)
            {
                if(pair.Key.Contains("UnitModuleDistance"))
                {
                    // A value that is only digits, or starts with digits followed by a dot, is
                    // treated as already invariant and kept as is, e.g. "12" or "12.5".
                    if(Regex.Match(pair.Value, @"^\d+\.|^\d+$").Success)
                    {
                        yield return pair;
                    }
                    else
                    {
                        // Other values are read with German number rules, where the comma is the
                        // decimal mark: "12,5" parses to 12.5 and is written as "12.5".
                        if(double.TryParse(pair.Value, NumberStyles.Any, CultureInfo.CreateSpecificCulture("de"), out double result))
                        {
                            yield return new KeyValuePair<string, string>(pair.Key,result.ToString(CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            // A value that cannot be parsed is left untouched rather than dropped.
                            yield return pair;
                        }
                    }
                }
                else
                {
                    yield return pair;
                }
            }
        }

        /// <exception cref="ArgumentNullException">
        ///     Thrown when <paramref name="graph"/> is null or <paramref name="fileVersion"/> is null or empty.
        /// </exception>
        public static Action MustRepairSolutionGraph(ISolutionGraph graph, string fileVersion)
        {
            // Both arguments are validated before the graph is read; an empty version string
            // throws the same exception as null.
            ArgumentNullException.ThrowIfNull(graph);

            if(string.IsNullOrEmpty(fileVersion))
            {
                throw new ArgumentNullException(nameof(fileVersion));
            }

            // Only devices whose ProductType is exactly "PlantConfiguration" are inspected; other
            // devices are never changed.
            List<Device> plantConfigurations =
                graph.GetIdentifiables<Device>()
                     .Where(device => device.ProductType == "PlantConfiguration").ToList();

            List<Action> repairActions = new();
            
            CheckNewModuleLists(plantConfigurations, repairActions);
            
            // Null means nothing to repair, so callers must check for null before invoking the
            // result.
            if(!repairActions.Any())
            {
                return null;
            }

            // The returned action runs all queued repairs in the order they were added; none of
            // them has run yet when this method returns.
            return () =>
                   {
                       repairActions.ForEach(action => action.Invoke());
                   };
        }

        /// <summary>
        ///     Repairs the <paramref name="plantConfiguration"/> modules order.
        ///     There are transform the list to groups like: "PlantConfiguration.CentralModules.IoModules.S0.ModuleMlfb".
        ///     And order it correctly: "PlantConfiguration.CentralModules.Modules.S0.ModuleMlfb".
        /// </summary>
        /// <param name="plantConfiguration">
        ///     The repaired plant configuration.
        ///  </param>
        private static void RestructuringModuleList(Device plantConfiguration)
        {
            // Copied into a mutable list because the restructuring below adds new pairs to it and
            // removes old ones in place.
            IList<KeyValuePair<string, string>> userSelectionsRaw = UserSelectionPersistenceHelper
                                                    .GetUserSelections(plantConfiguration, null).ToList() ?? new List<KeyValuePair<string, string>>();
            
            IList<KeyValuePair<string, string>>  userSelections = userSelectionsRaw.ToList();

            // With no selections, nothing is written back to the device.
            if(!userSelections.Any())
            {
                return;
            }

            // One counter is shared by the I/O, failsafe and other passes, so the merged list
            // holds the I/O modules first, then failsafe, then other, numbered without gaps.
            int newIoIndex = 0;

            // Groups are keyed by the first four segments, e.g.
            // "PlantConfiguration.CentralModules.IoModules.S0". The new base keeps two segments
            // plus "Modules", i.e. "PlantConfiguration.CentralModules.Modules".
            RepairScopeTypeInfos ioModuleInfos= new RepairScopeTypeInfos()
                                        {
                                            SourceUserSelection = userSelections,
                                            TargetScopeType = "PlantConfigurator.TableNames.IoModules",
                                            PropertyKeySplitLenght = 4,
                                            BasePropertyKeyLenght = 2,
                                            TargetModuleListName = "Modules"
                                        };

            // ToList takes a snapshot before the call, because RestructuringModules adds to and
            // removes from userSelections while it works.
            newIoIndex = RestructuringModules(ioModuleInfos,userSelections.Where(selection => selection.Key.Contains(".IoModules")).ToList(),newIoIndex);

            // The same settings object is reused; only the scope type written for the next
            // category changes.
            ioModuleInfos.TargetScopeType = "PlantConfigurator.TableNames.FailsafeModules";

            newIoIndex = 
                RestructuringModules(ioModuleInfos,userSelections.Where(selection => selection.Key.Contains(".FailsafeModules")).ToList(), newIoIndex);

            ioModuleInfos.TargetScopeType = "PlantConfigurator.TableNames.OtherModules";
            newIoIndex =
                RestructuringModules(ioModuleInfos,userSelections.Where(selection => selection.Key.Contains(".OtherModules")).ToList(), newIoIndex);


            // Stores the module count, e.g. "PlantConfiguration.CentralModules.Modules" = "3"
            // after three repaired modules. It is added even when the count is 0.
            userSelections.Add(new KeyValuePair<string, string>(
                                   string.Join(PropertyKeySeparator,
                                               "PlantConfiguration",
                                               "CentralModules",
                                               @"Modules"), newIoIndex.ToString()));
            //Decentral repair
            List<KeyValuePair<string, string>> direcentralModuleSelections =
                userSelections.Where(selection => selection.Key.Contains(@"DecentralModules.")).ToList();
            
            // The trailing dot in the filter keeps "DecentralModulesOutside." keys out of this
            // pass; they get their own pass next.
            RestructuringUnitsModules(userSelections, direcentralModuleSelections);
           
           
            List<KeyValuePair<string, string>> direcentralModuleOutsideSelections =
                userSelections.Where(selection => selection.Key.Contains(@"DecentralModulesOutside.")).ToList();

            RestructuringUnitsModules(userSelections, direcentralModuleOutsideSelections);



            // Serializes the modified list and overwrites the stored "UserSelections" property.
            string finalUserSelectionraw = UserSelectionPersistenceHelper
                                          .GetFormattedUserSelections(userSelections);
            

            plantConfiguration.SetProperty("UserSelections", finalUserSelectionraw, true);
        }

        /// <summary>
        ///     Reordering the <paramref name="moduleList"/>.
        ///     There are be transform the list to groups like: "PlantConfiguration.CentralModules.IoModules.S0.ModuleMlfb".
        ///     And order it correctly: "PlantConfiguration.CentralModules.(TargetModuleListName).S0.ModuleMlfb".
        /// </summary>
        /// <param name="infos">
        ///     Informations about the structering
        ///  </param>
        /// <param name="moduleList">
        ///     The list of the wrong ordered modules.
        ///  </param>
        /// <param name="newModuleIndex">
        ///     <para>The index for the module, required for the patched modules, so they do not overwrite existing modules.</para>
        ///     <para>The number of old modules.</para>
        /// </param>
        private static int RestructuringModules(RepairScopeTypeInfos infos, List<KeyValuePair<string, string>> moduleList, 
                                               int newModuleIndex)
        {
            //Group the main info (like "S0") and the items (like "ModuleMlfb") "ModuleDistance", "ModuleTemplate", "Id"
            foreach(IGrouping<string, (string Id, string Key, string Value)> modules in 
                    moduleList
                   .Select(module => new ValueTuple<string, string, string>(string.Join(PropertyKeySeparator, module.Key.SplitOnSeperator(PropertyKeySeparator)
                                                 .Take(infos.PropertyKeySplitLenght)),
                                                module.Key,
                                                module.Value))
                            .GroupBy(module => module.Item1))
                {
                // The group key holds at most PropertyKeySplitLenght segments; shorter source keys
                // yield a shorter key and fail the check below.
                string[] groupParts = modules.Key.SplitOnSeperator(PropertyKeySeparator);

                //Only repair, if the basis is correct, ex "PlantConfiguration.CentralModules.IoModules.S0"
                if(groupParts.Length >= infos.PropertyKeySplitLenght)
                {
                    // Builds the target base from the leading segments plus the new list name.
                    // With base length 2, "PlantConfiguration.CentralModules.IoModules.S0" becomes
                    // "PlantConfiguration.CentralModules.Modules".
                    string basepropertyKey = string.Join(PropertyKeySeparator,
                                                         new List<string>(groupParts.Take(infos.BasePropertyKeyLenght)) { infos.TargetModuleListName });
                    
                    //Only repair, if the group has the module id,  ex "PlantConfiguration.CentralModules.IoModules.S0.ModuleMlfb"
                    if(!string.IsNullOrEmpty(modules.FirstOrDefault(item => item.Key.EndsWith("ModuleMlfb", StringComparison.InvariantCulture))
                                                   .Value))
                    {
                        //Add repaired modules to user selections
                        foreach((string Id, string Key, string Value) module in modules)
                        {
                            // Only the last segment of the old key is kept.
                            // "…IoModules.S0.ModuleMlfb" at index 0 becomes
                            // "…Modules.0.ModuleMlfb" with the same value.
                            string[] partForChange = module.Key.SplitOnSeperator(PropertyKeySeparator);
                            
                            string targetPropertyName = string.Join(PropertyKeySeparator,
                                                                    new object[] { basepropertyKey, newModuleIndex, partForChange.Last() });

                            // New pairs are appended to the shared selection list, not to
                            // moduleList. The removal loop below therefore never removes them.
                            infos.SourceUserSelection.Add(new KeyValuePair<string, string>(targetPropertyName, module.Value));
                        }
                        
                        //Add scopetype like "PlantConfiguration.CentralModules.Modules.1.ModuleScope"
                        string targetScopTypePropertyName = string.Join(PropertyKeySeparator,
                                                                                  basepropertyKey, newModuleIndex,
                                                                                  "ModuleScope");

                        // Each copied module gets a ModuleScope pair holding the scope type of the
                        // list it came from.
                        infos.SourceUserSelection.Add(
                            new KeyValuePair<string, string>(targetScopTypePropertyName, infos.TargetScopeType));
                        
                        // The index only advances for groups that were copied. Groups without a
                        // non-empty ModuleMlfb are not copied, but their pairs are still removed
                        // below.
                        newModuleIndex++;
                    }
                }
            }

            //Remove all old user selection for the module
            moduleList.ForEach(module => infos.SourceUserSelection.Remove(module));
            
            //Return the new index, required for to add the new modules to the end
            return newModuleIndex;
        }


        /// <summary>
        /// Handles one decentral area at a time. Keys containing "Units" are grouped per unit by
        /// their first four segments, e.g. "PlantConfiguration.DecentralModules.Units.U6". Each
        /// unit's module lists are merged into "…Units.U6.UnitModules".
        /// </summary>
        private static void RestructuringUnitsModules(IList<KeyValuePair<string, string>> userSelections,
                                                      List<KeyValuePair<string, string>> decentralModulesSelections)
        {
            //Grouping for Unit
            foreach(IGrouping<string, (string Id, KeyValuePair<string, string > module)> units in 
                    decentralModulesSelections.Where(selection => selection.Key.Contains("Units")).ToList()
                           .Select(module => new ValueTuple<string, KeyValuePair<string, string>>(string.Join(PropertyKeySeparator,
                                                                                                       module.Key
                                                                                                             .SplitOnSeperator(PropertyKeySeparator)
                                                                                                             .Take(4)),
                                                                                                   module)).GroupBy(module => module.Item1))
            {
                // "PlantConfiguration.DecentralModules.Units.U6"
                string[] unitInfos = units.Key.SplitOnSeperator(PropertyKeySeparator);

                //Only repair, if the basis is correct, ex "PlantConfiguration.DecentralModules.Units.U6"
                if(unitInfos.Length >= 4)
                {
                    // Six segments group one module, e.g. "…Units.U6.UnitIoModules.S0". Keeping
                    // four segments plus "UnitModules" gives the base "…Units.U6.UnitModules".
                    RepairScopeTypeInfos unitModuleInfos = new RepairScopeTypeInfos()
                    {
                        SourceUserSelection = userSelections,
                        TargetScopeType = "PlantConfigurator.TableNames.IoModules",
                        PropertyKeySplitLenght = 6,
                        BasePropertyKeyLenght = 4,
                        TargetModuleListName = "UnitModules"
                    };

                    // Numbering restarts at 0 for every unit, so indexes are unique only within a
                    // unit.
                    int newIndex = 0;

                    // The unit's original pairs are extracted once so that the three category
                    // filters below share one snapshot.
                    List<KeyValuePair<string, string>> units1 = units.Select( item => item.module).ToList();
                    
                    newIndex = RestructuringModules(unitModuleInfos,units1.Where(
                                               selection => selection.Key.Contains(".UnitIoModules")).ToList(),
                                           newIndex);

                    // The failsafe modules continue numbering after the unit's I/O modules.
                    unitModuleInfos.TargetScopeType = "PlantConfigurator.TableNames.FailsafeModules";
                    newIndex = RestructuringModules(unitModuleInfos,
                                           units1.Where(
                                               selection => selection.Key.Contains(".UnitFailsafeModules")).ToList(),
                                           newIndex);
                    
                    // The other modules come last in the unit's merged list.
                    unitModuleInfos.TargetScopeType = "PlantConfigurator.TableNames.OtherModules";
                    newIndex = RestructuringModules(unitModuleInfos,
                                           units1.Where(
                                               selection => selection.Key.Contains(".UnitOtherModules")).ToList(),
                                           newIndex);

                    //Add UnitMoudles last Index
                    unitModuleInfos.SourceUserSelection.Add(new KeyValuePair<string, string>(
                                                                string.Join(PropertyKeySeparator,
                                                                            new List<string>(unitInfos)
                                                                                {@"UnitModules"}),
                                                                newIndex.ToString()));
                }
            }
        }
    }
 }
