/*
 * Creates, lists and removes link-module accessory articles on a feeder's short-circuit protection
 * device. It matches the feeder's protection device and first switching device order numbers
 * against a table that is read once from an embedded semicolon-separated resource.
 * CreateAccessories first clears the accessories container on the breaker, checks the feeder's
 * protection type, start type and switching devices, then looks up a matching table row. On a
 * match it adds the link module and an optional extra article to a new container. Articles already
 * on the breaker or contactors whose order numbers differ from those devices' own order numbers
 * count as manually added parts, and they drive the conflict results. The lazily built table is
 * shared by every lookup of an instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories
{
    /// <summary>
    /// Accessory creator for LinkModules.
    /// </summary>
    public class LinkModuleCreator : IAccessoryCreator
    {
        /// <summary>
        /// Devices are looked up in both the IEC and the UL environment, so a feeder built under
        /// either standard is handled by the same code.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironmentUl;

        /// <inheritdoc cref="IAccessoryCreator.AccessoryType" />
        public AccessoryType AccessoryType => AccessoryType.LinkModule;

        /// <summary>
        /// The table is loaded only on the first access to Value, and the true flag makes that load
        /// thread-safe. A failing or malformed resource therefore surfaces at the first lookup, not
        /// in the constructor.
        /// </summary>
        private readonly Lazy<IReadOnlyList<LinkModulesAssociation>> m_LinkModulesAssociatons
            = new Lazy<IReadOnlyList<LinkModulesAssociation>>(ReadAssociationTable, true);

        /// <summary>
        /// Initializes a new instance of the <see cref="LinkModuleCreator"/> class.
        /// </summary>
        /// <param name="mainCircuitEnvironmentIec">The main-circuit environment providing IEC main-circuit functionalities.</param>
        /// <param name="mainCircuitEnvironmentUl">The main-circuit environment providing UL main-circuit functionalities.</param>
        public LinkModuleCreator(
            ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            ICpdMainCircuitEnvironmentUl mainCircuitEnvironmentUl)
        {
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_MainCircuitEnvironmentUl = mainCircuitEnvironmentUl;
        }

        /// <inheritdoc cref="IAccessoryCreator.CreateAccessories(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon, Cyravex.Plugin.IGraph)" />
        public AccessoryCreationResult CreateAccessories(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            // The breaker is the first device with the ShortCircuitProtection role and may be null
            // when the feeder has none.
            var deviceWithRole = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl);
            var circuitBreaker = deviceWithRole.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();

            if (circuitBreaker != null)
            {
                // The previous accessories container is removed before any check. A feeder that no
                // longer qualifies is then left without stale link modules, and a rebuild starts
                // from nothing.
                circuitBreaker.RemoveArticleContainer(Constants.CpdAccessoriesContainerKey);
            }

            // Either an unsupported feeder or a missing breaker ends here with NothingCreated,
            // after the old container is already gone.
            if (!(AreAccessoriesPossibleInternal(feeder) && circuitBreaker != null))
            {
                return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
            }

            var contactors = deviceWithRole.Where(DeviceWithRole.IsContactor).Select(d => d.Device);

            var nonCpdAccessories = GetNonCpdAccessories(feeder, circuitBreaker, contactors);

            // This is null when no table row matches the order numbers and start type, or when the
            // load current exceeds the row's maximum.
            var linkModulesAssociatons = FindLinkModuleAssociation(feeder);

            if (linkModulesAssociatons != null)
            {
                var linkModuleMlfb = linkModulesAssociatons.LinkModule;
                var articleContainer = circuitBreaker.CreateContainer(Constants.CpdAccessoriesContainerKey);
                var createdArticles = new List<IReadOnlyArticle>();

                // A link module already present as a manual part is not added a second time. Such
                // an article also does not count as a conflict below, because that check only
                // flags other order numbers.
                if (!nonCpdAccessories.Any(article => article.Mlfb == linkModuleMlfb))
                {
                    var article = articleContainer.CreateArticle(linkModuleMlfb);
                    article.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                    createdArticles.Add(article);
                }

                // Create optional accessory
                if (!string.IsNullOrEmpty(linkModulesAssociatons.LinkModuleAccessory))
                {
                    var article = articleContainer.CreateArticle(linkModulesAssociatons.LinkModuleAccessory);
                    article.SetProperty(Constants.CpdAccessoriesContainerKey, "true");
                    createdArticles.Add(article);
                }

                // Example: manual articles {linkModule} give AccessoryCreated, while {linkModule,
                // other} give AccessoryCreatedWithPossibleConflict; the created articles are
                // returned in both cases.
                var hasConflict = nonCpdAccessories.Any(article => article.Mlfb != linkModuleMlfb);
                if (hasConflict)
                {
                    return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreatedWithPossibleConflict, createdArticles);
                }
                return new AccessoryCreationResult(AccessoryCreationStatus.AccessoryCreated, createdArticles);
            }
            // No table row fits, so the breaker keeps no accessories container.
            return new AccessoryCreationResult(AccessoryCreationStatus.NothingCreated);
        }

        /// <inheritdoc cref="IAccessoryCreator.HasAccessoriesConflict(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon, Cyravex.Plugin.IGraph)" />
        public bool HasAccessoriesConflict(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            var loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
            var deviceWithRole = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl);
            var circuitBreaker = deviceWithRole.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();

            var contactors = deviceWithRole.Where(DeviceWithRole.IsContactor).Select(d => d.Device);
            // The link module and its accessory that this tool created earlier are not manual parts.
            var linkModulesAssociation = FindLinkModuleAssociation(feeder);
            // The null-conditional accesses yield null when no row matches. In that case only
            // articles with a null order number are dropped, so every other manual part counts.
            var nonCpdAccessories = GetNonCpdAccessories(feeder, circuitBreaker, contactors)
                .Where(article => article.Mlfb != linkModulesAssociation?.LinkModule && article.Mlfb != linkModulesAssociation?.LinkModuleAccessory);


            // A conflict needs both accessories created by this class in the breaker's container
            // and at least one remaining manual part. Either side alone returns false.
            if (GetArticles(loadFeederGroup).Any() && nonCpdAccessories.Any())
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc cref="IAccessoryCreator.GetArticles(Cyravex.Plugin.IReadOnlyGroup)" />
        public IEnumerable<IReadOnlyArticle> GetArticles(IReadOnlyGroup loadFeederGroup)
        {
            ArgumentValidator.AssertNotNull(() => loadFeederGroup);
            // The first subgroup is taken as the main circuit, and First throws when the group has
            // none.
            var mainCircuitGroup = loadFeederGroup.GetGroups().First();
            // IEC devices come before UL devices, and only the first protection device found is
            // used.
            var protectionSwitchingDevice =
                m_MainCircuitEnvironmentIec.GetFeederDevices(mainCircuitGroup, FeederRole.ShortCircuitProtection)
                    .Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(mainCircuitGroup, FeederRole.ShortCircuitProtection))
                    .FirstOrDefault();

            if (protectionSwitchingDevice != null)
            {
                var accessoriesContainer =
                    protectionSwitchingDevice.GetArticleContainer(Constants.CpdAccessoriesContainerKey);

                var articles = accessoriesContainer?.GetArticles();
                // A device without the accessories container yields an empty sequence rather than
                // null.
                return articles ?? Enumerable.Empty<IReadOnlyArticle>();
            }
            return Enumerable.Empty<IReadOnlyArticle>();
        }

        /// <summary>
        /// Gets the mlfbs of the article set in the given group.
        /// </summary>
        /// <param name="loadFeederGroup">The group to read the mlfbs from.</param>
        public IEnumerable<string> GetArticleMlfbs(IReadOnlyGroup loadFeederGroup)
            => GetArticles(loadFeederGroup).Select(article => article.Mlfb);


        /// <inheritdoc cref="IAccessoryCreator.DeleteAccessories(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon, IGraph)" />
        public void DeleteAccessories(IFeederCommon feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            var loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);
            var mainCircuitGroup = loadFeederGroup.GetGroups().First();
            var protectionSwitchingDevice =
                m_MainCircuitEnvironmentIec.GetFeederDevices(mainCircuitGroup, FeederRole.ShortCircuitProtection)
                           .Concat(m_MainCircuitEnvironmentUl.GetFeederDevices(mainCircuitGroup,
                               FeederRole.ShortCircuitProtection)).FirstOrDefault();

            if (protectionSwitchingDevice != null)
            {
                // A writer is obtained for the device, because the read-only device returned by
                // the environments cannot remove containers.
                graph.GetWriter(protectionSwitchingDevice).RemoveArticleContainer(Constants.CpdAccessoriesContainerKey);
            }
        }

        /// <inheritdoc cref="IAccessoryCreator.AreAccessoriesPossible(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon)" />
        public bool AreAccessoriesPossible(IFeederCommon feeder)
        {
            ArgumentValidator.AssertNotNull(() => feeder);

            if (!AreAccessoriesPossibleInternal(feeder))
            {
                return false;
            }

            // Even a structurally supported feeder is rejected when no table row fits its order
            // numbers, start type and current.
            if (FindLinkModuleAssociation(feeder) == null)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc cref="IAccessoryCreator.AreAccessoriesCompatibleWith(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon, Siemens.Dalrilin.CPD.Common.Enums.AccessoryType)" />
        public bool AreAccessoriesCompatibleWith(IFeederCommon feeder, AccessoryType accessoryTypeToTest)
        {
            // Link modules are reported as compatible with every other accessory type.
            return true;
        }

        /// <inheritdoc cref="IAccessoryCreator.IsDeviceConnectedToAccessory(Siemens.Dalrilin.CPD.Common.Models.IFeederCommon, Cyravex.Plugin.IReadOnlyDevice, Cyravex.Plugin.IGraph)" />
        public bool IsDeviceConnectedToAccessory(IFeederCommon feeder, IReadOnlyDevice device, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => device);
            ArgumentValidator.AssertNotNull(() => graph);

            var loadFeederGroup = graph.GetWriter(feeder.LoadFeederGroup);

            // A feeder without accessories created here has no connected devices.
            if (loadFeederGroup == null || GetArticleMlfbs(loadFeederGroup).IsEmpty())
            {
                return false;
            }

            var deviceWithRole = DeviceWithRole.GetDevicesWithRoles(feeder, graph, m_MainCircuitEnvironmentIec, m_MainCircuitEnvironmentUl);
            var circuitBreaker = deviceWithRole.Where(d => d.Role == FeederRole.ShortCircuitProtection).Select(d => d.Device).FirstOrDefault();
            var contactors = deviceWithRole.Where(DeviceWithRole.IsContactor).Select(d => d.Device);
            // Devices are compared by Id, so the given device counts as connected when it is the
            // breaker or any contactor of the feeder.
            return circuitBreaker?.Id == device.Id || contactors.Any(c => c?.Id == device.Id);
        }

        private static bool AreAccessoriesPossibleInternal(IFeederCommon feeder)
        {
            // Only fuseless, motor-protective-breaker and breaker-plus-overload-relay feeders with
            // a chosen protection device qualify.
            if (feeder.ProtectionType is not (ProtectionType.Fuseless or ProtectionType.MotorProtectiveCircuitBreaker or ProtectionType.CircuitBreakerAndOverloadRelay)
                || feeder.ShortCircuitProtectionDevice == null)
            {
                return false;
            }
            if (feeder.StartType != StartType.Direct
                && feeder.StartType != StartType.Reversing
                && feeder.StartType != StartType.StarDelta)
            {
                return false;
            }

            // At least one switching device is required, because its order number is the second
            // lookup key.
            if (!feeder.SwitchingDevices.Any())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Distinct drops an article attached to both the breaker and a contactor. The filter then
        /// removes articles that equal the order number of the protection device or of any
        /// switching device. Example: breaker order number X with articles {X, Y} leaves {Y}. Null
        /// devices are skipped, so a missing breaker is allowed.
        /// </summary>
        private static List<IArticle> GetNonCpdAccessories(IFeederCommon feeder, IDevice circuitBreaker, IEnumerable<IDevice> contactors)
            => contactors.Concat(new[] { circuitBreaker })
                .Where(device => device != null)
                .SelectMany(d => d.GetArticles())
                .Distinct()
                .Where(article => feeder.ShortCircuitProtectionDevice?.OrderNumber != article.Mlfb
                                  && !feeder.SwitchingDevices.Any(contactor => contactor?.OrderNumber == article.Mlfb))
                .ToList();

        private LinkModulesAssociation FindLinkModuleAssociation(IFeederCommon feeder)
        {
            // Only the first switching device is used for the lookup, even when the feeder has
            // several.
            var contactor = feeder.SwitchingDevices.FirstOrDefault();
            var loadCurrent = feeder.LoadCurrent;
            var protectionDevice = feeder.ShortCircuitProtectionDevice;
            // Without both order numbers no pattern can be matched, so the lookup is skipped.
            if (protectionDevice?.OrderNumber == null || contactor?.OrderNumber == null)
            {
                return null;
            }

            return FindLinkModuleAssociation(protectionDevice.OrderNumber, contactor.OrderNumber, feeder.StartType, loadCurrent);
        }

        private LinkModulesAssociation FindLinkModuleAssociation(string circuitBreakerMlfb, string contactorMlfb, StartType startType, double current)
        {
            // Rows are checked in file order and the first match wins, so earlier rows take
            // precedence over later, broader patterns.
            var linkModulesAssociation = m_LinkModulesAssociatons.Value.Where(
                    association =>
                         MatchesMlfb(circuitBreakerMlfb, association.CircuitBreaker)
                         && MatchesMlfb(contactorMlfb, association.Contactor)
                         && association.SupportedStartTypes.Contains(startType))
                .FirstOrDefault();

            // A null row passes this check and is returned unchanged as null.
            if (ViolatesMaxCurrentConstraint(current, linkModulesAssociation))
            {
                return null;
            }

            return linkModulesAssociation;
        }

        private static bool ViolatesMaxCurrentConstraint(double current, LinkModulesAssociation linkModulesAssociation)
        {
            // An empty or unparseable maximum means no limit. Parsing uses the invariant culture,
            // so "12.5" reads as twelve and a half. Example: a current of 13 against "12.5" is
            // rejected, while a current of exactly 12.5 is allowed.
            if (double.TryParse(linkModulesAssociation?.MaxCurrent, CultureInfo.InvariantCulture,
                    out var maxCurrent)
                && current > maxCurrent)
            {
                return true;
            }

            return false;
        }

        private static bool MatchesMlfb(string mlfb, string regexPattern)
        {
            // A blank pattern column never matches, so such a row can never be selected through
            // that column.
            if (string.IsNullOrWhiteSpace(regexPattern))
            {
                return false;
            }

            // The table value is used as a regular expression. Without anchors it matches anywhere
            // inside the order number.
            return Regex.IsMatch(mlfb, regexPattern);
        }

        private static IReadOnlyList<LinkModulesAssociation> ReadAssociationTable()
        {
            var associationList = new List<LinkModulesAssociation>();
            // The first line is the header and is skipped.
            var csvLines = AccessoriesResources.ReadResourceFile(AccessoriesResources.LinkModulesAndStandaloneSupporTableResourcePath).Skip(1);
            foreach (var csvLine in csvLines)
            {
                // Columns 0 and 1 are not read. Every row needs at least eight fields, or the
                // indexing below throws and the Lazy load fails.
                var criteria = csvLine.Split(';');
                var association = new LinkModulesAssociation
                {
                    CircuitBreaker = criteria[2],
                    LinkModule = criteria[3],
                    LinkModuleAccessory = criteria[4],
                    SupportedStartTypes = ParseStartTypes(criteria[5]),
                    MaxCurrent = criteria[6],
                    Contactor = criteria[7]
                };
                associationList.Add(association);
            }
            return associationList;
        }

        private static IReadOnlyCollection<StartType> ParseStartTypes(string startTypesString)
        {
            var list = new List<StartType>();
            // Tokens are separated by commas and spaces with empty entries removed, so "Direct,
            // reverse" gives Direct and Reversing, since matching ignores case.
            foreach (var startType in startTypesString.Split([',', ' '],
                         StringSplitOptions.RemoveEmptyEntries))
            {
                if (string.Equals(startType, "direct", StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(StartType.Direct);
                }
                else if (string.Equals(startType, "reverse", StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(StartType.Reversing);
                }
                else if (string.Equals(startType, "stardelta", StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(StartType.StarDelta);
                }
                else
                {
                    // An unknown token only raises the assertion and is then left out, so the row
                    // simply supports fewer start types.
                    CPDLogger.Assert(false, "Start Type not recogniced");
                }
            }

            // An empty or unrecognised column yields an empty list, so such a row never matches
            // any start type.
            return list.AsReadOnly();
        }
    }
}
