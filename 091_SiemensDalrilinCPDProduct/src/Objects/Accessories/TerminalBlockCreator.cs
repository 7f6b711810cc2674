/*
 * Decides whether a terminal block accessory fits a feeder and maintains it on the feeder's
 * short-circuit protection device. Rules come from a semicolon-separated resource table that is
 * parsed once, lazily. A feeder qualifies only under the UL standard, with an order number that
 * matches a row's circuit breaker pattern, and with load current and voltage inside that row's
 * limits. CreateAccessories first clears the device's terminal block container and slot, then
 * writes the matched terminal block. The remaining methods read, delete or test that same
 * container on the device found in the ShortCircuitProtection role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories;

public class TerminalBlockCreator : IAccessoryCreator
{
    /// <summary>
    /// The IEC and UL environments are always queried together when the protection device is looked
    /// up, with IEC results first.
    /// </summary>
    private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
    private readonly ICpdMainCircuitEnvironmentUl  m_MainCircuitEnvironmentUl;

    public AccessoryType AccessoryType => AccessoryType.TerminalBlock;

    /// <summary>
    /// Thread-safe lazy initialisation reads the table at most once, on the first Value access, and
    /// shares it across instances of this creator.
    /// </summary>
    private readonly Lazy<IEnumerable<TerminalBlockAssociation>> m_TerminalBlockAssociations = new(ReadAssociationTable, true);

    public TerminalBlockCreator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
    {
        m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
        m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
    }

    /// <summary>
    /// Always true, so a terminal block never rules out another accessory type.
    /// </summary>
    public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest)
    {
        return true;
    }

    public bool AreAccessoriesPossible(IFeederCommon feeder)
    {
        ArgumentValidator.AssertNotNull(() => feeder);

        // Both checks must pass: a UL feeder with an order number, and a table row that matches it
        // within limits.
        if (AreAccessoriesPossibleInternal(feeder) == false)
        {
            return false;
        }

        if (FindTerminalBlockAssociation(feeder) == null)
        {
            return false;
        }

        return true;
    }

    public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        // The first device in the ShortCircuitProtection role is used.
        var circuitBreaker = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl).Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();
        if (circuitBreaker != null)
        {
            // The container is removed before any eligibility check, so a feeder that no longer
            // qualifies loses its previous terminal block.
            circuitBreaker.RemoveArticleContainer(Constants.TerminalBlockAccessoryContainerKey);
        }

        if (circuitBreaker == null || AreAccessoriesPossibleInternal(feeder) == false)
        {
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        // RemoveAccessoriesOnTerminalBlockSlot runs right here as the Except argument and removes
        // slot articles from the device at once. What remains is every article other than the
        // breaker's own order number, minus those removed.
        var                      nonCpdAccessoryMlfbOnCircuitBreaker = GetNonCpdAccessories(feeder, circuitBreaker).Except(RemoveAccessoriesOnTerminalBlockSlot(circuitBreaker));
        TerminalBlockAssociation terminalBlockAssociation            = FindTerminalBlockAssociation(feeder);
        if (terminalBlockAssociation != null)
        {
            var            terminalBlockMlfb           = terminalBlockAssociation.TerminalBlock;
            IArticleContainer     terminalAccessoryContainer      = circuitBreaker.CreateContainer(Constants.TerminalBlockAccessoryContainerKey);
            var                   accessoryCreationResultArticles = new List<IReadOnlyArticle>();
            // When the same MLFB already sits on the device as a foreign article, nothing new is
            // created. The result list then stays empty, but the status is still AccessoryCreated.
            if (nonCpdAccessoryMlfbOnCircuitBreaker.Any(article => article.Mlfb == terminalBlockMlfb) == false)
            {
                var terminalBlockArticle = terminalAccessoryContainer.CreateArticle(terminalBlockMlfb);
                terminalBlockArticle.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                // The slot and group properties let later calls (slot removal, conflict checks)
                // recognise this article by its slot rather than its MLFB.
                terminalBlockArticle.SetProperty(AccessorySlots.Slot, AccessorySlots.TerminalBlockSlot);
                terminalBlockArticle.SetProperty(AccessoryGroups.AccessoryGroup, AccessoryGroups.TerminalBlock);
                accessoryCreationResultArticles.Add(terminalBlockArticle);
            }

            // Example: breaker order number X carries X, terminal block T and some other article
            // A. A differs from T, so the result is a possible conflict.
            if (nonCpdAccessoryMlfbOnCircuitBreaker.Any(article => article.Mlfb != terminalBlockMlfb))
            {
                return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict, accessoryCreationResultArticles);
            }

            return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, accessoryCreationResultArticles);
        }

        return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
    }

    public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);

        var circuitBreakerGroup = graph.GetWriter(feeder.LoadFeederGroup);
        var circuitBreaker = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl).Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();
        // Only foreign articles outside the terminal block slot count. With no breaker found, this
        // sequence is empty and the method returns false.
        var nonCpdAccessoryMlfbOnCircuitBreaker = GetNonCpdAccessories(feeder, circuitBreaker).Where(a => a.GetProperty(AccessorySlots.Slot) != AccessorySlots.TerminalBlockSlot);
        // A conflict needs both an existing terminal block in the container and another foreign
        // accessory on the device.
        if (GetArticles(circuitBreakerGroup).Any() && nonCpdAccessoryMlfbOnCircuitBreaker.Any())
        {
            return true;
        }

        return false;
    }

    public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
    {
        ArgumentValidator.AssertNotNull(() => loadFeederGroup);

        // First() expects at least one subgroup and throws if there is none. Devices are searched
        // only in the first subgroup.
        var subGroup = loadFeederGroup.GetGroups().First();

        var device = m_MainCircuitEnvironmentIec.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection).Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection)).FirstOrDefault();
        if (device != null)
        {
            var articlesContainer = device?.GetArticleContainer(Constants.TerminalBlockAccessoryContainerKey);
            var articles          = articlesContainer?.GetArticles();
            // A device without the terminal block container yields an empty sequence instead of
            // null.
            return articles ?? Enumerable.Empty<IReadOnlyArticle>();
        }

        return Enumerable.Empty<IReadOnlyArticle>();
    }

    public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup)
    {
        return GetArticles(loadFeederGroup).Select(article => article.Mlfb);
    }

    public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => graph);
        // Same device lookup as GetArticles, but through the graph writer, so the container can be
        // removed.
        var subGroup = graph.GetWriter(feeder.LoadFeederGroup).GetGroups().First();
        var device   = m_MainCircuitEnvironmentIec.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection).Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(subGroup, FeederRole.ShortCircuitProtection)).FirstOrDefault();
        if (device != null)
        {
            graph.GetWriter(device).RemoveArticleContainer(Constants.TerminalBlockAccessoryContainerKey);
        }
    }

    public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
    {
        ArgumentValidator.AssertNotNull(() => feeder);
        ArgumentValidator.AssertNotNull(() => device);
        ArgumentValidator.AssertNotNull(() => graph);
        IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

        // Without any terminal block article, no device counts as connected.
        if (loadFeederGroup == null || GetArticleMlfbs(loadFeederGroup).IsEmpty())
        {
            return false;
        }

        // This is the short-circuit protection device. The answer is true only when its Id equals
        // the given device's Id.
        var terminalBlock = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl).Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();
        return terminalBlock?.Id == device.Id;
    }

    private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder)
    {
        // Non-UL feeders never get a terminal block.
        if (feeder.Standard != ElectricalStandard.UL)
        {
            return false;
        }

        if (feeder.ShortCircuitProtectionDevice?.OrderNumber == null)
        {
            return false;
        }

        return true;
    }

    private static IEnumerable<TerminalBlockAssociation> ReadAssociationTable()
    {
        var terminalBlockAssociations = new List<TerminalBlockAssociation>();
        var strData     = AccessoriesResources.ReadResourceFile(AccessoriesResources.TerminalBlockTableResourcePath);

        // The first line is a header. Columns 2 to 5 hold the breaker pattern, terminal block
        // MLFB, maximum voltage and maximum current; columns 0 and 1 are not read.
        var skipHeader = strData.Skip(1);
        foreach (var substr in skipHeader)
        {
            var splitStr     = substr.Split(';');
            var terminalBlockAssociation = new TerminalBlockAssociation
            {
                CircuitBreaker = splitStr[2],
                TerminalBlock  = splitStr[3],
                MaxVoltage     = double.Parse(splitStr[4], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture),
                MaxCurrent     = double.Parse(splitStr[5], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture)
            };
            terminalBlockAssociations.Add(terminalBlockAssociation);
        }

        return terminalBlockAssociations;
    }

    private static IEnumerable<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IDevice circuitBreaker)
    {
        if (circuitBreaker == null)
        {
            return Enumerable.Empty<IArticle>();
        }

        // Articles whose MLFB equals the feeder's order number are treated as the breaker itself
        // and excluded. ToList fixes the set before later removals change the device.
        return circuitBreaker.GetArticles().Where(article => feeder.ShortCircuitProtectionDevice?.OrderNumber != article.Mlfb).ToList();
    }

    private static IEnumerable<IArticle> RemoveAccessoriesOnTerminalBlockSlot(IDevice circuitBreaker)
    {
        if (circuitBreaker == null)
        {
            return Enumerable.Empty<IArticle>();
        }

        // ToArray snapshots the matches before Remove changes the device's article collection, and
        // the same array is returned to the caller.
        var articlesOnTerminalBlockSlot = circuitBreaker.GetArticles().Where(a => a.GetProperty(AccessorySlots.Slot) == AccessorySlots.TerminalBlockSlot).ToArray();
        circuitBreaker.Remove(articlesOnTerminalBlockSlot);
        return articlesOnTerminalBlockSlot;
    }

    private TerminalBlockAssociation FindTerminalBlockAssociation(IFeederCommon feeder)
    {
        if (feeder.ShortCircuitProtectionDevice?.OrderNumber == null)
        {
            return null;
        }

        // Rows are tried in table order and the first fit wins. The CircuitBreaker column is a
        // regular expression, and IsMatch finds it anywhere in the order number unless the pattern
        // is anchored.
        return m_TerminalBlockAssociations.Value.FirstOrDefault(a => System.Text.RegularExpressions.Regex.IsMatch(feeder.ShortCircuitProtectionDevice.OrderNumber, a.CircuitBreaker) && !ViolatesMaxCurrentOrVoltageConstraint(feeder.LoadCurrent, feeder.Voltage, a));
    }

    private static bool ViolatesMaxCurrentOrVoltageConstraint(double current, double voltage, TerminalBlockAssociation terminalBlockAssociation)
    {
        // The comparison is strict, so equal values pass: with MaxCurrent 16, a current of 16 fits
        // and 16.1 violates.
        if (current > terminalBlockAssociation.MaxCurrent || voltage > terminalBlockAssociation.MaxVoltage)
        {
            return true;
        }
        return false;
    }
}
