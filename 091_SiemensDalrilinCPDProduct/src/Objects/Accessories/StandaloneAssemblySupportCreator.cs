using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Creates automatic accessories for the standalone support.
    /// </summary>
    public class StandaloneAssemblySupportCreator : IAccessoryCreator
    {
        /// <summary>
        /// Stores the IEC main circuit environment.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;

        /// <summary>
        /// Stores the UL main circuit environment.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

        /// <summary>
        /// Gets the accessory type handled by this creator.
        /// </summary>
        public AccessoryType AccessoryType => AccessoryType.StandaloneSupport;

        /// <summary>
        /// Stores a collection of 3RB36 StandaloneAssemblySupport.
        /// </summary>
        private readonly Lazy<IReadOnlyList<StandaloneSupportAssociaton>> m_StandaloneSupportAssociatons = new Lazy<IReadOnlyList<StandaloneSupportAssociaton>>(ReadAssociationTable, true);

        /// <summary>
        /// Initializes a new instance of the <see cref="StandaloneAssemblySupportCreator"/> class.
        /// </summary>
        /// <param name="mainCircuitEnvironmentIec">Instance of a main circuit environment filter, for iec main circuits.</param>
        /// <param name="mainCircuitEnvironmentUl">Instance of a main circuit environment filter, for ul main circuits.</param>
        public StandaloneAssemblySupportCreator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec, ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
        {
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
        }

        public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            if (!AreAccessoriesPossibleInternal(feeder))
            {
                return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            }

            IDevice overloadRelayDevice = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl)
                .Where(d => d.Role == FeederRole.OverloadRelay)
                .Select(d => d.Device)
                .FirstOrDefault();
            if (overloadRelayDevice == null || !feeder.SwitchingDevices.Any())
            {
                return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            }

            // Any article already sitting on the standalone support slot is removed from the relay
            // first and then excluded, so only articles placed by hand remain in the list. This
            // step must run before the container is cleared and the new support is created;
            // otherwise the previously created support would be counted as a manual accessory and
            // would block its own re-creation.
            List<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, overloadRelayDevice).Except(RemoveAccessoriesOnStandaloneSupportSlot(overloadRelayDevice)).ToList();

            // The automatic accessories container is always dropped before the lookup runs, so
            // every call rebuilds the accessories from scratch. An early return after this point
            // therefore leaves the relay with no automatic support.
            overloadRelayDevice.RemoveArticleContainer(CPD.Common.Constants.CpdAccessoriesContainerKey);

            string standaloneSupportMlfb = FindStandaloneSupportMlfb(feeder);

            // If the required support already exists as a manually placed article, no second one
            // is created. A missing table entry also means nothing is created, even though the old
            // container has already been removed.
            if (standaloneSupportMlfb == null || nonCpdAccessories.Any(article => article.Mlfb == standaloneSupportMlfb))
            {
                return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            }

            IArticleContainer accessoriesContainer = overloadRelayDevice.CreateContainer(CPD.Common.Constants.CpdAccessoriesContainerKey);

            List<IReadOnlyArticle> createdAccessories = new List<IReadOnlyArticle>();

            IArticle standaloneSupportArticle = accessoriesContainer.CreateArticle(standaloneSupportMlfb);
            standaloneSupportArticle.SetProperty(CPD.Common.Constants.CpdAccessoriesContainerKey, "true");   // Just for filtering in menu.
            standaloneSupportArticle.SetProperty(AccessorySlots.Slot, AccessorySlots.StandaloneSupportSlot);
            standaloneSupportArticle.SetProperty(AccessoryGroups.AccessoryGroup, AccessoryGroups.StandaloneSupport);
            createdAccessories.Add(standaloneSupportArticle);

            return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, createdAccessories);
        }

        /// <summary>
        /// Checks whether an accessories conflict exists for the given creator's accessories.
        /// </summary>
        public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

            IDevice overloadRelayDevice = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl).Where(d => d.Role == FeederRole.OverloadRelay).Select(d => d.Device).FirstOrDefault();

            if (overloadRelayDevice == null)
            {
                return false;
            }

            List<IArticle> nonCpdAccessories = GetNonCpdAccessories(feeder, overloadRelayDevice)
                .Where(article => article.GetProperty(AccessorySlots.Slot) != AccessorySlots.StandaloneSupportSlot)
                .ToList();

            // A conflict exists only when this creator has already placed its support and, at the
            // same time, the relay carries other accessories placed by hand.
            if (GetArticles(loadFeederGroup).Any() && nonCpdAccessories.Any())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an enumerable of all accessory articles of this accessory creator for a feeder.
        /// </summary>
        /// <param name="loadFeederGroup">The main group of the feeder.</param>
        public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
        {
            ArgumentValidator.AssertNotNull(() => loadFeederGroup);

            // Get the thermal overload relay directly. it does not change related to the StandaloneSupport.
            IReadOnlyGroup lineGroup = loadFeederGroup.GetGroups().First();
            IReadOnlyDevice overloadRelayDevice = m_MainCircuitEnvironmentIec.GetFeederDevices(lineGroup, FeederRole.OverloadRelay)
                .Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(lineGroup, FeederRole.OverloadRelay))
                .FirstOrDefault();

            if (overloadRelayDevice == null)
            {
                return Enumerable.Empty<IReadOnlyArticle>();
            }

            // A relay without the automatic accessories container gives an empty sequence, not
            // null.
            return overloadRelayDevice.GetArticleContainer(CPD.Common.Constants.CpdAccessoriesContainerKey)?.GetArticles() ?? Enumerable.Empty<IReadOnlyArticle>();
        }

        /// <summary>
        /// Returns an enumerable of all article mlfb's of this accessory creator for a feeder.
        /// </summary>
        /// <param name="loadFeederGroup">The main group of the feeder.</param>
        public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup)
        {
            return GetArticles(loadFeederGroup).Select(article => article.Mlfb);
        }

        /// <summary>
        /// Deletes all accessories created by this AccessoryCreator for a feeder.
        /// </summary>
        /// <param name="feeder">The feeder for which the accessory is to be deleted.</param>
        public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            // Like GetArticles, this takes the first subgroup of the feeder group as the line
            // group and throws InvalidOperationException if there is none.
            IGroup loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup).GetGroups().First();
            IReadOnlyDevice overloadRelayDevice = m_MainCircuitEnvironmentIec.GetFeederDevices(loadFeederGroup, FeederRole.OverloadRelay)
                .Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(loadFeederGroup, FeederRole.OverloadRelay))
                .FirstOrDefault();

            if (overloadRelayDevice == null)
            {
                return;
            }

            graph.GetWriter(overloadRelayDevice).RemoveArticleContainer("CPD_Accessories");
        }

        /// <summary>
        /// Checks whether and accessory creator is applicable for a feeder (e.g. due to the technical parameters).
        /// </summary>
        /// <param name="feeder">The feeder to be tested.</param>
        /// <returns>True, if accessories are possible.</returns>
        public bool AreAccessoriesPossible(IFeederCommon feeder)
        {
            ArgumentValidator.AssertNotNull(() => feeder);

            if (!AreAccessoriesPossibleInternal(feeder))
            {
                return false;
            }

            string? accessoryMlfb = FindStandaloneSupportMlfb(feeder);

            if (accessoryMlfb == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether and accessory creator is applicable for a feeder (e.g. due to the technical parameters).
        /// </summary>
        /// <param name="feeder">The feeder to be tested.</param>
        /// <param name="accessoryTypeToTest">The accessory type to test for.</param>
        /// <returns>True, if the accessories are compatible.</returns>
        public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest)
        {
            // Nothing to check here.
            return true;
        }

        public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => device);
            ArgumentValidator.AssertNotNull(() => graph);

            var loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

            // A device counts as connected only while this creator's support is actually present.
            // The device is then compared to the overload relay by Id.
            if (loadFeederGroup == null || GetArticleMlfbs(loadFeederGroup).IsEmpty())
            {
                return false;
            }

            IDevice overloadRelayDevice = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl)
                .Where(d => d.Role == FeederRole.OverloadRelay).Select(d => d.Device).FirstOrDefault();

            return overloadRelayDevice?.Id == device.Id;
        }

        /// <summary>
        /// Checks if accessories are possible on multiple layers (specifically for a StandaloneSupport they are necessary on the line side feeder).
        /// </summary>
        /// <param name="feeder">The feeder to check.</param>
        /// <returns>True if possible.</returns>
        private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder)
        {
            // Both the overload protection type and a selected protection device are required,
            // because the table lookup needs the device's order number.
            return (feeder.OverloadProtection == CpdOverloadProtection.ElectronicalOverloadRelay ||
                    feeder.OverloadProtection == CpdOverloadProtection.ThermalOverloadRelay) &&
                   feeder.OverloadProtectionDevice != null;
        }

        /// <summary>
        /// Returns a list of all non CPD placed accessories (article not on a StandaloneSupport container).
        /// </summary>
        /// <param name="feeder">The feeder with the overload relay.</param>
        /// <param name="overloadRelay">The overload relay device with all articles.</param>
        /// <returns>List of all non CPD accessories.</returns>
        private static List<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IDevice overloadRelay)
        {
            // Every article on the relay except the relay's own order number counts as an
            // accessory placed by hand. This includes the slot articles, which is why
            // CreateAccessories subtracts them afterwards.
            return overloadRelay.GetArticles().Where(article => article.Mlfb != feeder.OverloadProtectionDevice?.OrderNumber)
                .ToList();
        }

        /// <summary>
        /// Removes all articles on the standalone support slot from the device.
        /// </summary>
        /// <param name="overloadRelayDevice">Device model.</param>
        /// <returns>The removed articles.</returns>
        private static IEnumerable<IArticle> RemoveAccessoriesOnStandaloneSupportSlot(IDevice overloadRelayDevice)
        {
            // Callers pass a device that has already been checked for null; this guard only keeps
            // the method total.
            if (overloadRelayDevice == null)
            {
                return Enumerable.Empty<IArticle>();
            }

            var accessories = overloadRelayDevice.GetArticles().Where(a => a.GetProperty(AccessorySlots.Slot) == AccessorySlots.StandaloneSupportSlot).ToArray();
            // The slot articles are copied into an array before removal, so the removal does not
            // modify the sequence that is still being enumerated.
            overloadRelayDevice.Remove(accessories);
            return accessories;
        }

        /// <summary>
        /// Finds the StandaloneSupport mlfb for the given feeder.
        /// </summary>
        /// <param name="feeder">Feeder to find accessory mlfb for.</param>
        /// <returns>Mlfb or null.</returns>
        private string? FindStandaloneSupportMlfb(IFeederCommon feeder)
        {
            string? mlfb = null;
            // Only the first switching device is treated as the main contactor. An empty list
            // yields null, and that returns null below.
            ICpdFeederDeviceProperties? mainContactor = feeder.SwitchingDevices.FirstOrDefault();

            if (feeder.OverloadProtectionDevice?.OrderNumber == null || mainContactor?.OrderNumber == null)
            {
                return null;
            }

            // Only the two overload protection kinds checked in AreAccessoriesPossibleInternal
            // have a lookup column. Any other kind leaves the result null.
            switch (feeder.OverloadProtection)
            {
                case CpdOverloadProtection.ThermalOverloadRelay:
                    // The relay order number and the main contactor order number must both match
                    // the patterns in one table row. The first matching row wins, so the order of
                    // the rows in the table decides the result when several rows overlap.
                    var thermalAssociation = m_StandaloneSupportAssociatons.Value.Where(association => MatchesMlfb(feeder.OverloadProtectionDevice.OrderNumber, association.ThermalOverloadRelay) && MatchesMlfb(mainContactor.OrderNumber, association.Contactor));
                    mlfb = thermalAssociation.Select(association => association.StandaloneAdapter).FirstOrDefault();
                    break;
                case CpdOverloadProtection.ElectronicalOverloadRelay:
                    var electronicAssociation = m_StandaloneSupportAssociatons.Value.Where(association => MatchesMlfb(feeder.OverloadProtectionDevice.OrderNumber, association.ElectronicOverloadRelay) && MatchesMlfb(mainContactor.OrderNumber, association.Contactor));
                    mlfb = electronicAssociation.Select(association => association.StandaloneAdapter).FirstOrDefault();
                    break;
            }

            return mlfb;
        }

        /// <summary>
        /// Reads the csv and puts it into a collection.
        /// </summary>
        private static IReadOnlyList<StandaloneSupportAssociaton> ReadAssociationTable()
        {
            var result = new List<StandaloneSupportAssociaton>();

            // The first line of the resource is the header and is skipped. Each remaining line
            // must have at least 12 semicolon-separated fields, because columns 7 to 11 are read
            // by index; a shorter line throws IndexOutOfRangeException and the lazy table fails to
            // load.
            foreach (string curveLine in AccessoriesResources.ReadResourceFile(AccessoriesResources.LinkModulesAndStandaloneSupporTableResourcePath).Skip(1)) // skip 1 (header)
            {
                string[] parts = curveLine.Split(";");

                var association = new StandaloneSupportAssociaton()
                {
                    Contactor = parts[7],
                    ThermalOverloadRelay = parts[8],
                    ElectronicOverloadRelay = parts[9],
                    MonitoringRelay = parts[10],
                    StandaloneAdapter = parts[11],
                };

                result.Add(association);
            }

            return result;
        }

        /// <summary>
        /// Checks the given mlfb against a regex pattern from the association table. Returns false for an empty pattern.
        /// </summary>
        /// <param name="mlfb">The article mlfb to check for.</param>
        /// <param name="regexPattern">The regex pattern to test (the mlfb) against.</param>
        /// <returns>True if matches, false if not.</returns>
        private static bool MatchesMlfb(string mlfb, string regexPattern)
        {
            // An empty cell means the row does not apply to this device kind. Without this check,
            // an empty pattern would match every order number.
            if (string.IsNullOrWhiteSpace(regexPattern))
            {
                return false;
            }

            // The table cell is used as a regular expression without anchors, so it matches if the
            // pattern occurs anywhere in the order number unless the pattern carries its own
            // anchors.
            return Regex.IsMatch(mlfb, regexPattern);
        }
    }
}
