/*
 * Decides whether every consumer connected to a multi-output power supply can get its own output
 * when at most four CNX modules plus the supply's own outputs are used. Consumptions are walked in
 * the given order, which the caller sorts from highest to lowest. Each open module takes
 * consecutive consumers until its outputs are full. The module for a group is picked by
 * ModuleWithMostOutputs against the group's first and largest consumption. AddModuleToList shrinks
 * the candidate list as modules are used, so the caller's list is changed and should not be
 * reused. The result compares the consumer count with the outputs actually assigned.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Rules
{
    internal class Psu8600SelectiveHedgingCalculator
    {
        /// <summary>
        /// Counts CNX modules only; the supply itself is the extra entry allowed by the
        /// MaxCnxModules + 1 bounds below.
        /// </summary>
        private const int MaxCnxModules = 4;

        // ReSharper disable once CyclomaticComplexity
        public bool CanModulesBeSelectivelyHedged(List<ValueWithUnit> consumptions, List<CnxModule> possibleCnxModules,
            CnxModule psuItself, int amountOfConnectedConsumers)
        {
            List<CnxModule> cnxModulesToUse = new List<CnxModule>();
            CnxModule currentModuleToAdd = null;
            var modulesAmountCoveredWithCurrentModuleToAdd = 0;
            var amountOfUnusedOutputs = 0;
            // Example: a supply with 2 outputs at 10 A, one module with 4 outputs at 5 A, and
            // consumptions 8, 6, 4, 2, 1 A. Only the supply carries 8 A, so it takes 8 and 6 A and
            // is closed. The module then takes 4, 2 and 1 A and is added after the loop with 1
            // unused output, so 5 <= 2 + 4 - 1 holds.
            for (var i = 0; i < consumptions.Count && cnxModulesToUse.Count < MaxCnxModules + 1; i++)
            {
                if (modulesAmountCoveredWithCurrentModuleToAdd == 0 || currentModuleToAdd == null)
                {
                    currentModuleToAdd =
                        ModuleWithMostOutputs(possibleCnxModules, consumptions[i], psuItself);
                    if (currentModuleToAdd == null)
                    {
                        // A consumer that no remaining candidate can carry makes the whole check
                        // fail at once.
                        return false;
                    }
                }
                modulesAmountCoveredWithCurrentModuleToAdd++;
                if (modulesAmountCoveredWithCurrentModuleToAdd == currentModuleToAdd.Outputs)
                {
                    AddModuleToList(cnxModulesToUse, currentModuleToAdd, modulesAmountCoveredWithCurrentModuleToAdd,
                        psuItself, possibleCnxModules);
                    modulesAmountCoveredWithCurrentModuleToAdd = 0;
                }
            }

            var amountOfCnxModulesToUse = cnxModulesToUse.Count;
            if (amountOfCnxModulesToUse < MaxCnxModules + 1)
            {
                var unusedOutputs =
                    AddLastCnxModule(modulesAmountCoveredWithCurrentModuleToAdd, cnxModulesToUse, currentModuleToAdd);
                amountOfUnusedOutputs += unusedOutputs;
            }

            return amountOfConnectedConsumers <=
                cnxModulesToUse.Take(MaxCnxModules + 1).Sum(x => x.Outputs) - amountOfUnusedOutputs;
        }

        private static void AddModuleToList(ICollection<CnxModule> cnxModulesToUse, CnxModule currentModuleToAdd,
            int modulesAmountCoveredWithCurrentModuleToAdd, CnxModule psuItself,
            List<CnxModule> possibleCnxModules)
        {
            if (modulesAmountCoveredWithCurrentModuleToAdd == 0)
            {
                return;
            }

            cnxModulesToUse.Add(currentModuleToAdd);
            // The supply's own outputs can be used only once, so the supply leaves the candidates
            // once it is filled.
            if (currentModuleToAdd == psuItself && possibleCnxModules.Contains(psuItself))
            {
                possibleCnxModules.Remove(psuItself);
            }
            // After four modules other than the supply, only the supply can still be chosen; once
            // it is used too, the next lookup returns null and the check fails.
            if (cnxModulesToUse.Count(x => x != psuItself) >= MaxCnxModules)
            {
                foreach (var cnxModule in possibleCnxModules.Where(x => x != psuItself).ToList())
                {
                    possibleCnxModules.Remove(cnxModule);
                }
            }
        }

        private static int AddLastCnxModule(int modulesAmountCoveredWithCurrentModuleToAdd,
            ICollection<CnxModule> cnxModulesToUse, CnxModule currentModuleToAdd)
        {
            // A partly filled module still counts, and its free outputs are returned so they are
            // subtracted rather than counted as covering consumers.
            if (modulesAmountCoveredWithCurrentModuleToAdd > 0)
            {
                cnxModulesToUse.Add(currentModuleToAdd);
                return currentModuleToAdd.Outputs - modulesAmountCoveredWithCurrentModuleToAdd;
            }
            return 0;
        }
        
        private CnxModule ModuleWithMostOutputs(IList<CnxModule> possibleCnxModules, ValueWithUnit minCurrent, CnxModule psuItself)
        {
            if (minCurrent == null)
            {
                minCurrent = 0.As(Unit.Ampere);
            }
            
            // OrderBy is stable and puts the supply first, so the supply wins ties on output
            // count; a null consumption is treated as 0 A.
            var satisfyingModules =
                possibleCnxModules.OrderBy(x => x != psuItself ? 1 : 0).Where(m => m.Current >= minCurrent).ToList();
            
            if (!satisfyingModules.Any())
            {
                return null;
            }
            
            var mostOutputs = satisfyingModules.Max(m => m.Outputs);
            return satisfyingModules.FirstOrDefault(m => m.Outputs == mostOutputs);
        }
    }
}
