/*
 * Auto rule that sets the rack article numbers of each matching device before the error rules run.
 * OnDeviceSelected queues each found device together with the graph it came from as a when result.
 * Then reads those pairs back and checks the device's InsertInto19InchCabinet property. When it is
 * true, every unplugged rack is forced to one fixed article number; otherwise each rack is sized
 * from its RackLength property. After all pairs are handled, Then inserts a RackExistsFact and a
 * passed fact for this rule, which AllAutoRulesCompletedRule waits for.
 */
using PropNames = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.SitopPsu8600.Auto
{
    /// <summary>
    /// Checks whether the racks of a device must change their length.
    /// </summary>
    public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
    {
        #region constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MustChangedRackLengthAutoRule"/> class.
        /// </summary>
        public MustChangedRackLengthAutoRule() : base()
        {
            this.RuleType = Cyravex.Rule.RuleTypes.Auto;
        }
        #endregion
        #region methods

        /// <summary>
        /// A graph whose device cannot be found queues nothing, so Then only ever sees pairs that
        /// hold a device. Keeping the device and its graph in one Tuple means later lookups use the
        /// same graph the device was found in.
        /// </summary>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == (Identifiable)device)
            {
                return;
            }

            WhenResults.Add(new Cyravex.Rule.RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
        }

        /// <summary>
        /// Will be executed when the When() method returned true.
        /// </summary>
        public override void Then()
        {
            // The when results read below are the pairs OnDeviceSelected queued.
            base.Then();
            foreach (var whenResult in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
            {
                var device = whenResult.Item1;
                var deviceGraph = whenResult.Item2;

                // The property is read as a string. A missing, empty or unparsable value leaves
                // the flag false: "True" or "true" gives true, while "yes" gives false because
                // TryParse fails and sets its output to false.
                var insertInto19InchCabinet = device["InsertInto19InchCabinet"] as string;
                var insertInto19InchCabinetBool = false;
                if (!string.IsNullOrEmpty(insertInto19InchCabinet))
                {
                    bool.TryParse(insertInto19InchCabinet, out insertInto19InchCabinetBool);
                }

                if (insertInto19InchCabinetBool)
                {
                    // In the cabinet case every unplugged rack gets the fixed article number
                    // below, whatever its RackLength says, and the length logic in the else branch
                    // is not applied.
                    var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
                    foreach (var rack in racks)
                    {
                        if (rack.Mlfb != "6ES7590-1AE80-0AA0")
                        {
                            rack.Mlfb = "6ES7590-1AE80-0AA0";
                        }
                    }
                }
                else
                {
                    #region Check if a rack length is necessary and set to the smallest possible rack.
                    // The device type is built from its family and type id only to fetch the
                    // calculation service. Without a service the rule throws a RuleException
                    // rather than leaving racks unsized.
                    var deviceFamily = SolutionFactory.CreateDeviceFamily("PowerSupplies");
                    var deviceType = SolutionFactory.CreateDeviceType("SitopPsu8600", deviceFamily);
                    var calculationService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);
                    if (calculationService == null)
                    {
                        throw new Rule.RuleException(this, "calculation service is null.");
                    }

                    var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
                    // Racks whose article belongs to the device type id ET200_AL are left out. All
                    // is true only when none of the returned ids equals that id, and it is also
                    // true when the article has no device type ids at all.
                    foreach (var rack in from ra in racks
                                         where ProductService.GetDeviceTypeIdsForArticle(ra.Mlfb).All(dt => dt != "ET200_AL")
                                         select ra)
                    {
                        // With "Auto", the module width the calculation service reports for the
                        // whole device is converted to metres. That width goes to
                        // SetToShortestPossibleRack together with the possible racks for this
                        // device type.
                        if ((rack["RackLength"] as string) == "Auto")
                        {
                            var width = calculationService.CalculateValueWithUnit("Limits.DeviceDimensionModules.Width", device, deviceGraph);
                            var racksForDeviceType = RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType, false, true);
                            RuleHelper.SetToShortestPossibleRack(rack, racksForDeviceType, width.AsUnit(Shared.Units.Unit.Meter).AsDouble());
                        }
                        else
                        {
                            // set default value
                            if (string.IsNullOrEmpty(rack["RackLength"] as string))
                            {
                                // An empty RackLength is filled from the rack article's own Width
                                // in millimetres. The next run then takes the explicit-length
                                // branch with a value that matches the current article.
                                var value = ProductService.GetArticlePropertyValue(rack.Mlfb, PropNames.Width).AsUnit(Unit.MilliMeter);
                                rack.AddProperty("RackLength", value.AsString());
                            }
                            // Calculate rack with matching rack
                            else
                            {
                                // An explicit length is read as millimetres and used to look up a
                                // Rack article of this device type with that Width. Only the first
                                // match counts.
                                var actRackLength = rack["RackLength"] as string;
                                var explicitRackSize = ValueWithUnit.Create(actRackLength, Unit.MilliMeter, null);
                                var explicitRackExists = ProductService.GetArticlesByProperties(deviceType.Name, "Rack", EditionsFilterMode.Use, new Dictionary<string, ValueWithUnit>()
                                {
                                    { PropNames.Width, explicitRackSize },
                                }).FirstOrDefault();

                                // First try to find same explitic rack.
                                if (!string.IsNullOrEmpty(explicitRackExists) && explicitRackExists != rack.Mlfb)
                                {
                                    // The article is replaced only when a match exists and differs
                                    // from the current one. When nothing matches, the rack keeps
                                    // its current article.
                                    rack.Mlfb = explicitRackExists;
                                }
                            }
                        }
                    }
                    #endregion
                }
            }

            // Both facts are inserted once after the loop, even when no pair was queued, so rules
            // waiting on them are released after any run of Then.
            FactLocator.Insert(new RackExistsFact(), this);
            FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
        }

        /// <summary>
        /// Checks if the rule shall be executed.
        /// </summary>
        /// <returns>True if the business rule method Then() shall be executed.</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }
            return IterateDevices(d => "SitopPsu8600" == d.DeviceTypeId);
        }
        #endregion
    }
}
