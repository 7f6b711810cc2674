/*
 * Picks the rack article for each queued ET200_M device once five other auto rules have passed.
 * When checks those passed facts and the device type. OnDeviceSelected queues the device with its
 * graph, and Then reads that queue back to rewrite rack article numbers or the RackLength
 * property. Devices built into a 19-inch cabinet get a fixed rack article chosen by the
 * ActiveBackplaneBus flag. Other devices resolve a RackLength of Auto to the shortest fitting
 * rack, fill a missing length from the article width, or switch to the rack whose width matches an
 * entered length.
 */
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
namespace Cyravex.SelectionTool.Business.Rules.Et200M.Auto;

/// <summary>
///     Rack auslegen.
/// </summary>
public class MustChangedRackLengthAutoRule : BaseDeviceAutoRule
{
    public MustChangedRackLengthAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // A graph without a device is not queued; the pair stored below is what Then unpacks as
        // Item1 and Item2.
        var device = GetDevice(deviceGraph);

        if (device == null)
        {
            return;
        }

        WhenResults.Add(new RuleConstraint(new Tuple<Device, ISolutionGraph>(device, deviceGraph), this));
    }

    /// <summary>
    ///     Aktion auf der Lösungsgraph.
    /// </summary>
    public override void Then()
    {
        base.Then();

        foreach (var whenResult in GetWhenResultObjects<Tuple<Device, ISolutionGraph>>())
        {
            var device = whenResult.Item1;
            var solutionGraph = whenResult.Item2;

            if (device == null)
            {
                throw new RuleException(this, "Device ist null");
            }

            // Both flags default to false, because bool.TryParse only accepts true/false text
            // (case-insensitive, with surrounding whitespace allowed). On anything else, such as
            // "yes" or "1", it leaves the out value false.
            var insertInto19InchCabinet = device["InsertInto19InchCabinet"] as string;
            var inserted19InchCabinet = false;

            if (!string.IsNullOrEmpty(insertInto19InchCabinet))
            {
                bool.TryParse(insertInto19InchCabinet, out inserted19InchCabinet);
            }

            var activeBackplaneBusPropValue = device.GetProperty("ActiveBackplaneBus") as string;
            var activeBackplaneBusAsBool = false;

            if (!string.IsNullOrEmpty(activeBackplaneBusPropValue))
            {
                bool.TryParse(activeBackplaneBusPropValue, out activeBackplaneBusAsBool);
            }

            // 19"-Variante - anders Racks, die ohne Einbau in Schränke im Lösungsgraph vorhanden sind
            if (inserted19InchCabinet)
            {
                // Every unplugged rack of the device is set to the fixed article for its backplane
                // variant. The inequality checks skip the write when Mlfb already holds the
                // target.
                var racks = device.GetArticlesUnplugged<Rack>(solutionGraph);

                foreach (var rack in racks)
                {
                    // 19"-Lösung.
                    if (activeBackplaneBusAsBool)
                    {
                        // 19"-Variante - aktiver Rückwandbus
                        if (rack.Mlfb != "6ES7195-1GA00-0XA0")
                        {
                            rack.Mlfb = "6ES7195-1GA00-0XA0";
                        }
                    }
                    // Normale-Variante - nicht aktiver Rückwandbus
                    else if (rack.Mlfb != "6ES7390-1AE80-0AA0")
                    {
                        rack.Mlfb = "6ES7390-1AE80-0AA0";
                    }
                }
            }
            else
            {
                // The device type is built once per device and reused for the calculation service
                // and for both lookups of possible racks.
                var deviceFamily = ProductService.GetDeviceFamily(device.DeviceTypeId);
                var deviceType = SolutionFactory.CreateDeviceType(device.DeviceTypeId, deviceFamily);
                var racks = device.GetArticlesUnplugged<Rack>(solutionGraph);

                foreach (var rack in racks)
                {
                    // Automatische Racklänge.
                    var rackLengthProperty = rack["RackLength"] as string;

                    // A RackLength of Auto is computed from the module width. A missing or empty
                    // value is filled with the current article's Width as a millimeter string. Any
                    // other text is treated as a length entered in millimeters.
                    if (rackLengthProperty == "Auto")
                    {
                        // A missing calculation service aborts the whole rule with a RuleException
                        // instead of leaving an Auto rack unresolved.
                        var calcService = CalculationServiceLocator.GetCalculationService(deviceType, ProductService);

                        if (calcService == null)
                        {
                            throw new RuleException(this, "calculation service is null.");
                        }

                        var globalSolutionGraph =
                            FactLocator.ResolveGlobal<ISolutionGraph>();

                        // The module width is calculated against the global solution graph, not
                        // the per-device graph. It is converted to meters and passed with the
                        // candidate racks and this rack to SetToShortestPossibleRack.
                        var dimensionModulesWidth = calcService.CalculateValueWithUnit(
                            "Limits.DeviceDimensionModules.Width", device,
                            globalSolutionGraph);
                        var racksOnlyFromTheDeviceType =
                            RuleHelper.GetPossibleRacksForDeviceType(ProductService, deviceType,
                                activeBackplaneBusAsBool, true);
                        RuleHelper.SetToShortestPossibleRack(rack, racksOnlyFromTheDeviceType,
                            dimensionModulesWidth.AsUnit(Unit.Meter).AsDouble());
                    }
                    // Kein Wert vorhanden.
                    else if (string.IsNullOrEmpty(rackLengthProperty))
                    {
                        ((KeyValueContainer<string, object>)rack).AddProperty("RackLength",
                            ProductService.GetArticlePropertyValue(rack.Mlfb, "Width")
                                .AsUnit(Unit.MilliMeter).AsString());
                    }
                    // Automatische Racklänge muß geändert werden.
                    else
                    {
                        // An entered length is read as millimeters and compared in meters, so
                        // "480" becomes 0.48 and is matched against each candidate's Value. Mlfb
                        // is written only when a matching article was found and it differs from
                        // the current one, so an unmatched length leaves the rack unchanged.
                        var rackLength =
                            ValueWithUnit.Create(rackLengthProperty as string, Unit.MilliMeter);
                        var rackLengthArticle = RuleHelper.GetPossibleRacksForDeviceType(ProductService,
                                deviceType, activeBackplaneBusAsBool)
                            .FirstOrDefault(ra =>
                                Math.Abs(ra.Value - rackLength.AsUnit(Unit.Meter).AsDouble()) <
                                double.Epsilon);

                        if (!string.IsNullOrEmpty(rackLengthArticle.Key) && rackLengthArticle.Key != rack.Mlfb)
                        {
                            rack.Mlfb = rackLengthArticle.Key;
                        }
                    }
                }
            }
        }

        // The passed fact is inserted after all queued devices are handled, even when the queue
        // was empty.
        FactLocator.Insert(new RulePassedFact<MustChangedRackLengthAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // All five listed auto rules, including RedundantPowerSupplyModuleAutoRule, must have
        // inserted their passed facts first, which orders this rule after them.
        if (!FactLocator.Resolve<IRulePassedFact<CableCellForDi326ExAutoRule>>(this).Any() ||
            !FactLocator.Resolve<IRulePassedFact<RedundantPowerSupplyModuleAutoRule>>(this).Any() ||
            !FactLocator.Resolve<IRulePassedFact<SeparatorModuleAutoRule>>(this).Any() ||
            !FactLocator.Resolve<IRulePassedFact<SetArticlePropertiesAutoRule>>(this).Any() ||
            !FactLocator.Resolve<IRulePassedFact<SetDevicePropertiesAutoRule>>(this).Any())
        {
            return false;
        }

        return IterateDevices(d => "ET200_M" == d.DeviceTypeId);
    }
}
