/*
 * For ET200_SP devices, keeps accessories of one fixed article number on each module in step with
 * the device's "ReferenceLabel" property. When that property reads "True", every module lacking
 * such an accessory flagged "CreatedByAutoRule" gets one; otherwise every flagged one is removed.
 * Device graphs handed to OnDeviceSelected become when-results. Then walks those results, changes
 * the global solution graph, and rebuilds the device subgraph only when something changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class ReferenceLabelAutoRule
        : BaseDeviceAutoRule
    {
        #region construction

        public ReferenceLabelAutoRule()
        {
            // Marks the rule as an automatic rule, as the other auto rules here do.
            RuleType = "Auto";
        }

        #endregion

        #region IRule

        /// <summary>
        /// Reads existing accessories from the device graph but creates new ones in the solution
        /// graph. Returns true if at least one was created: with three modules of which one already
        /// carries a flagged accessory, two are created.
        /// </summary>
        private static bool AddReferenceLabels(ISolutionGraph solutionGraph,
            ISolutionGraph deviceGraph, IEnumerable<Module> modules)
        {
            bool somethingHasBeenChanged = false;

            foreach (Module module in modules)
            {
                // Only accessories carrying the auto-rule flag count, so an accessory of the same
                // article number added by hand does not prevent another one being added.
                if (!deviceGraph.GetAccessories(module).Any(accessory =>
                        "6ES7193-6LF30-0AW0" == accessory.Mlfb &&
                        accessory["CreatedByAutoRule"] as string == bool.TrueString))
                {
                    var accessory = solutionGraph.CreateAccessory(module, "6ES7193-6LF30-0AW0");
                    // The flag lets RemoveReferenceLabels find this accessory later and tell it
                    // apart from ones added by hand, which that method never touches.
                    accessory.AddProperty("CreatedByAutoRule", bool.TrueString);

                    somethingHasBeenChanged = true;
                }
            }

            return somethingHasBeenChanged;
        }

        /// <summary>
        /// Wraps the whole device graph as the when-result; Then resolves the device from it again.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <summary>
        /// Removes only flagged accessories, enumerated from the device graph and removed from the
        /// solution graph. Returns true if any were removed.
        /// </summary>
        private static bool RemoveReferenceLabels(ISolutionGraph solutionGraph,
            ISolutionGraph deviceGraph, IEnumerable<Module> modules)
        {
            bool somethingHasBeenChanged = false;

            foreach (Module module in modules)
            foreach (Accessory accessory in deviceGraph.GetAccessories(module).Where(accessory =>
                         "6ES7193-6LF30-0AW0" == accessory.Mlfb &&
                         accessory["CreatedByAutoRule"] as string == bool.TrueString))
            {
                solutionGraph.Remove(accessory);

                somethingHasBeenChanged = true;
            }

            return somethingHasBeenChanged;
        }

        public override void Then()
        {
            base.Then();

            ISolutionGraph solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                Device? device = GetDevice(deviceGraph);
                // A result without a device aborts the whole Then run with an exception.
                if (null == device)
                {
                    throw new ArgumentException("missing device");
                }

                bool somethingHasBeenChanged;

                IEnumerable<Module> modules = device.GetArticlesAllWithOrderOnly<Module>(solutionGraph);

                // The property is compared as the string "True". A missing property or any other
                // value, "False" included, takes the removal branch.
                object? referenceLabel = device.GetProperty("ReferenceLabel");
                if ((referenceLabel != null) &&
                    (referenceLabel.ToString() == bool.TrueString))
                {
                    somethingHasBeenChanged = AddReferenceLabels(solutionGraph,
                        deviceGraph, modules);
                }
                else
                {
                    somethingHasBeenChanged = RemoveReferenceLabels(solutionGraph,
                        deviceGraph, modules);
                }

                // Skipping the subgraph replacement when nothing changed keeps an unchanged device
                // untouched.
                if (true == somethingHasBeenChanged)
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph,
                        device, this, solutionGraph, FactLocator);
                }
            }

            // The passed fact is inserted even when there were no results to process.
            FactLocator.Insert(new RulePassedFact<ReferenceLabelAutoRule>(), this);
        }

        public override bool When()
        {
            if (false == base.When())
            {
                return false;
            }

            // Da wir jetzt jede Regel nur auf bestimmte Produktbereiche anwenden lassen wollen, prüfen wir im when zunächst, ob ein passender Device-Product-Bereich vorhanden ist.

            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }

        #endregion
    }
}
