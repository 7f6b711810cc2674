/*
 * Reads a feeder's devices from its control-devices group and turns them into device-property
 * objects. Devices are picked by the string in their FeederRole property. Each device then gets a
 * main article; when none is marked, the code falls back to a rack's plugged articles or to
 * searches of the static Graph. Fuses take a separate path, built from fuse devices or, when the
 * group has none, from fuse properties stored on the group. The device properties are
 * expression-bodied, so every read queries the group again and builds new objects.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.Common.Models
{
    public class FeederModelBase
    {
        /// <summary>
        /// Shared by every feeder model. The hybrid starter lookup and the article fallbacks read
        /// it without a null check, so it must be assigned before they run.
        /// </summary>
        public static IReadOnlyGraph Graph { get; set; }

        public string DisplayName => ControlDevicesGroup.GetName();
        public IReadOnlyExtensibleGroup ControlDevicesGroup { get; set; }

        /// <summary>
        /// Null when there is no control-devices group or when its parent is not an extensible
        /// group.
        /// </summary>
        public IReadOnlyExtensibleGroup LoadFeederGroup => ControlDevicesGroup?.GetParent() as IReadOnlyExtensibleGroup;

        /// <summary>
        /// Feeder short circuit protection device. CPD Drop Down Value Maybe V3A.
        /// </summary>
        public ICpdFeederDeviceProperties ShortCircuitProtectionDevice => CreateDeviceProperties(ControlDevicesGroup, FeederRole.ShortCircuitProtection)?.FirstOrDefault();

        /// <summary>
        /// Takes only the first fuse; because the fuse sequence is lazy, later fuses are never
        /// built.
        /// </summary>
        public IFeederFuseDeviceProperties FuseDevice => CreateFuseDeviceProperties(ControlDevicesGroup, FeederRole.ShortCircuitProtection.ToString()).FirstOrDefault();

        /// <summary>
        /// Feeder short circuit Limiter Device. CPD Drop Down Value Maybe V3S.
        /// </summary>
        public ICpdFeederDeviceProperties ShortCircuitLimiterDevice => CreateDeviceProperties(ControlDevicesGroup, FeederRole.ShortCircuitLimiter)?.FirstOrDefault();

        /// <summary>
        /// Feeder switching device. Insight For Breakers use  <see cref="ShortCircuitProtectionDevice"/> and for contactors use
        /// <see cref="ShortCircuitProtectionDevice"/> and <see cref="OverloadProtectionDevice"/>.
        /// </summary>
        public IEnumerable<ICpdFeederDeviceProperties> SwitchingDevices => CreateSwitchingDeviceProperties(ControlDevicesGroup);

        /// <summary>
        /// Feeder overload protection device. CPD Drop Down Value Maybe 3RU.
        /// </summary>
        public ICpdFeederDeviceProperties OverloadProtectionDevice => CreateDeviceProperties(ControlDevicesGroup, FeederRole.OverloadRelay)?.FirstOrDefault();

        #region initial configurator input
        public IInitialFeederConfiguration InitialFeederConfiguration { get; set; }
        #endregion

        #region Constructor

        protected FeederModelBase() { }

        protected FeederModelBase(IReadOnlyExtensibleGroup controlDevicesGroup)
        {
            ControlDevicesGroup = controlDevicesGroup;
        }
        #endregion

        #region methods

        /// <summary>
        /// Matches on the enum member's name, so a role stored under any other spelling is not
        /// found.
        /// </summary>
        public static IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, FeederRole role)
        {
            ArgumentValidator.AssertNotNull(() => group);

            return GetFeederDevices(group, role.ToString());
        }

        public static IEnumerable<IReadOnlyDevice> GetFeederDevices(IReadOnlyGroup group, string role)
        {
            ArgumentValidator.AssertNotNull(() => group);

            // Plain string equality, so the match is case-sensitive; the query is lazy and runs
            // again each time it is enumerated.
            return group.GetDevices()
                .Where(d => d.GetProperty("FeederRole") == role);
        }


        /// <summary>
        /// Does nothing when no navigation service is given.
        /// </summary>
        public void NavigateTo(INavigationService navigationService)
        {
            navigationService?.Navigate(ControlDevicesGroup);
        }

        /// <summary>
        /// Gets property. Insight: base method for read access to feeder control devices group property container
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string GetProperty(string propertyName) => ControlDevicesGroup?.GetProperty(propertyName);

        /// <summary>
        /// Sets property. Insight: base method for write access to feeder control devices group property container
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        /// <param name="accessor"></param>
        public void SetProperty(string propertyName, string value, IGraph accessor)
        {
            ArgumentValidator.AssertNotNull(() => accessor);

            // Writes go through a writer obtained from the accessor, while reads use the group
            // directly.
            accessor.GetWriter(ControlDevicesGroup).SetProperty(propertyName, value);
        }

        /// <summary>
        /// Removes property. Insight: base method for write access to feeder control devices group property container
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="accessor"></param>
        public void RemoveProperty(string propertyName, IGraph accessor)
        {
            ArgumentValidator.AssertNotNull(() => accessor);

            accessor.GetWriter(ControlDevicesGroup).RemoveProperty(propertyName);
        }

        /// <summary>
        /// Order is load, feeder, operating, main contactor, then a hybrid
        /// starter; a caller taking the first item gets the earliest role present.
        /// </summary>
        protected static IEnumerable<ICpdFeederDeviceProperties> CreateSwitchingDeviceProperties(IReadOnlyGroup group)
        {
            return
                CreateDeviceProperties(group, FeederRole.LoadSwitching)
                .Concat(CreateDeviceProperties(group, FeederRole.FeederSwitching))
                .Concat(CreateDeviceProperties(group, FeederRole.OperatingSwitching))
                .Concat(CreateDeviceProperties(group, FeederRole.MainContactor))
                .Concat(CreateMotorStarterDeviceProperties(group))
                ;
        }

        private static IEnumerable<ICpdFeederDeviceProperties> CreateMotorStarterDeviceProperties(IReadOnlyGroup group)
        {
            // A hybrid starter is stored on the group as an article id rather than as a device
            // with a feeder role, so it is resolved through the Graph.
            var hybridStarterArticleId = group?.GetProperty(Constants.HybridStarterArticleId);
            if (hybridStarterArticleId != null)
            {
                var article = Graph.GetArticle(hybridStarterArticleId);
                var device = article?.GetDevice();

                if (article != null && device != null)
                {
                    var slot = article.GetSlotOnDevice(device);


                    var motorStarterDeviceName = group.GetProperty(Constants.HybridStarterName);
                    // Replaces the trailing number before a closing parenthesis with the slot
                    // name, e.g. "Starter (3)" on a slot named "5" becomes "Starter (5)". The
                    // default "Starter" used when no name is stored has no such suffix and stays
                    // unchanged.
                    motorStarterDeviceName = Regex.Replace(motorStarterDeviceName ?? "Starter", @"\d+\)$", $"{slot?.GetName()})");

                    return new[]
                    {
                        new FeederDeviceProperties(device, article) {
                            DisplayName = motorStarterDeviceName,
                            FeederDeviceType =  FeederDeviceType.Switching,
                            NavigationModuleId = "Configurator"
                        }

                    };
                }
            }

            // A missing id, article or device yields an empty sequence, so the switching list
            // simply leaves the starter out.
            return Enumerable.Empty<ICpdFeederDeviceProperties>();
        }

        protected static IEnumerable<ICpdFeederDeviceProperties> CreateDeviceProperties(IReadOnlyGroup group, FeederRole role)
        {

            // A missing group gives an empty sequence instead of reaching GetFeederDevices, which
            // would reject it.
            if (group == null)
            {
                return Enumerable.Empty<ICpdFeederDeviceProperties>();
            }

            var devices = GetFeederDevices(group, role);
            // The device type is derived from the role here; the string overload below takes it
            // from the caller instead.
            var feederDeviceType = GetFeederDeviceType(role);

            return devices.Select(device => GetFeederDeviceProperties(device, feederDeviceType));
        }

        protected static IEnumerable<ICpdFeederDeviceProperties> CreateDeviceProperties(IReadOnlyGroup group, string role, FeederDeviceType feederDeviceType)
        {
            if (group == null)
            {
                return Enumerable.Empty<ICpdFeederDeviceProperties>();
            }

            return GetFeederDevices(group, role)
                .Select(device => GetFeederDeviceProperties(device, feederDeviceType));
        }

        protected static IEnumerable<IFeederFuseDeviceProperties> CreateFuseDeviceProperties(IReadOnlyGroup group, string feederRole)
        {
            // As an iterator, this check and everything below run only when the result is
            // enumerated, not when the method is called.
            if (group == null)
                yield break;

            // Only devices whose type id equals the IEC fuse device type are kept; other devices
            // with the same role are ignored.
            var feederDevices = GetFeederDevices(group, feederRole)
                .Where(device => Utility.GuidEqualsString(Constants.FuseIecDeviceTypeGuid, device.DeviceType.DeviceTypeId))
                .ToList();

            if (feederDevices.Any())
            {
                foreach (var deviceProperty in feederDevices)
                {
                    // The main article is the first whose main-module property equals "True",
                    // ignoring case; it may be null.
                    var article = deviceProperty.GetArticles().ToList().FirstOrDefault(
                        article => string.Equals(article.GetProperty(Constants.ArticleMainModuleKey), "True", StringComparison.OrdinalIgnoreCase));
                    var current = GetFuseCurrent(deviceProperty);
                    var fuseClass = GetFuseClass(deviceProperty);

                    yield return new FeederFuseDeviceProperties(deviceProperty, article)
                    {
                        FeederDeviceType = FeederDeviceType.Fuse,
                        FuseCurrent = ValueWithUnit.Create(current, Unit.Ampere),
                        FuseOperatingClass = fuseClass
                    };
                }
            }
            else
            {
                // With no fuse device, the fuse data is read from properties on the group itself.
                var fuseCurrentAsString = GetFuseCurrent(group);
                var fuseOperatingClassAsString = GetFuseClass(group);

                if (!string.IsNullOrWhiteSpace(fuseCurrentAsString))
                {
                    // A current without a recognised class yields nothing. For example, current
                    // "63" with class "GG" gives one fuse of 63 A, class gG, but any other class
                    // gives none.
                    if (string.IsNullOrWhiteSpace(fuseOperatingClassAsString))
                        yield break;

                    var newFeederDeviceProperty = new FeederFuseDeviceProperties
                    {
                        FuseCurrent = ValueWithUnit.Create(fuseCurrentAsString, Unit.Ampere),
                        FuseOperatingClass = fuseOperatingClassAsString
                    };

                    yield return newFeederDeviceProperty;
                }
            }
        }

        protected static ICpdFeederDeviceProperties GetFeederDeviceProperties(IReadOnlyDevice device, FeederDeviceType deviceType)
        {
            var articles = device?.GetArticles().ToList();
            // The main article is the first one whose order number is not "Rack" and whose
            // main-module property is a true string.
            var article = articles.FirstOrDefault(article => article.Mlfb != "Rack" && article.GetProperty(Constants.ArticleMainModuleKey).IsTrueString());

            /* Check if device is plugged into rack, then device properties should contains associated articles (until main article is found) */
            if (article == null && TryGetRackPluggedArticles(articles, out var pluggedArticles))
            {
                articles = articles.Concat(pluggedArticles).ToList();
            }

            // Each fallback runs only when no main article was found, and only for its own device
            // type; other types keep a null article.
            if (article == null && deviceType == FeederDeviceType.OverloadProtection)
            {
                article = GetOverloadRelayFallback(articles, device); // 3US13 & SUPH3
            }
            else if (article == null && deviceType == FeederDeviceType.ShortCircuitProtection)
            {
                article = Get3VAFallback(device); // 3VAxxxx
            }
            else if (article == null && deviceType == FeederDeviceType.Switching)
            {
                article = Get3TFContactorFallBack(device); //3TF
            }

            // The article may still be null here; the device properties are built regardless.
            return new FeederDeviceProperties(device, article)
            {
                FeederDeviceType = deviceType,
            };
        }

        private static bool TryGetRackPluggedArticles(IEnumerable<IReadOnlyArticle> articles, out IEnumerable<IReadOnlyArticle> pluggedArticles)
        {
            pluggedArticles = Array.Empty<IReadOnlyArticle>();

            // Only the first rack in the list is examined, and slots with nothing plugged are
            // skipped.
            var rackArticle = articles.OfType<IReadOnlyRack>().FirstOrDefault();
            if (rackArticle != null)
            {
                pluggedArticles = rackArticle.GetSlots()
                    .SelectWhereNotNull(x => x.GetPluggedArticle())
                    .ToList();

                // Returns false when the rack has no plugged articles, so the caller leaves the
                // list unchanged.
                return pluggedArticles.Any();
            }

            return false;
        }

        /// <summary>
        /// Scans every article in the Graph for one on the same device whose order number matches
        /// the 3VA breaker pattern.
        /// </summary>
        protected static IReadOnlyArticle Get3VAFallback(IReadOnlyDevice device)
            => Graph.GetArticles().
               FirstOrDefault(a =>
                 a.GetDevice()?.Id == device.Id &&
                 !string.IsNullOrEmpty(a?.Mlfb) &&
                 Regex.IsMatch(a.Mlfb, Constants.CircuitBreaker3VARegex));

        /// <summary>
        /// Same search as the 3VA fallback, but with the vacuum contactor pattern.
        /// </summary>
        protected static IReadOnlyArticle Get3TFContactorFallBack(IReadOnlyDevice device)
            => Graph.GetArticles()?.
                FirstOrDefault(a =>
                 a.GetDevice()?.Id == device.Id &&
                !string.IsNullOrEmpty(a?.Mlfb) &&
                Regex.IsMatch(a.Mlfb, Constants.VacuumContactorMlfb));

        /// <summary>
        /// Prefers a matching article from the device's own list, which may include rack-plugged
        /// ones. Only if none matches does it scan the Graph for articles on the same device.
        /// </summary>
        protected static IReadOnlyArticle GetOverloadRelayFallback(IEnumerable<IReadOnlyArticle> articles, IReadOnlyDevice device)
            => articles.
               FirstOrDefault(a => a?.Mlfb != null && ArticlePredicates(a)) ??
               Graph.GetArticles().
               FirstOrDefault(a => a.GetDevice()?.Id == device.Id && a.Mlfb != null && ArticlePredicates(a));

        protected static FeederDeviceType GetFeederDeviceType(FeederRole role)
        {
            switch (role)
            {
                case FeederRole.LoadSwitching:
                case FeederRole.FeederSwitching:
                case FeederRole.OperatingSwitching:
                case FeederRole.MainContactor:
                    return FeederDeviceType.Switching;
                // A limiter is typed as short-circuit protection, so it also gets the 3VA
                // fallback.
                case FeederRole.ShortCircuitLimiter:
                case FeederRole.ShortCircuitProtection:
                    return FeederDeviceType.ShortCircuitProtection;
                case FeederRole.OverloadRelay:
                    return FeederDeviceType.OverloadProtection;
            }

            // Any other role maps to None, which triggers no article fallback.
            return FeederDeviceType.None;
        }


        [Obsolete("Will be removed after CPD V3PA2.2, when Extensible Group is added to Device")]
        private static string GetFuseCurrent(IReadOnlyPropertyContainer propertyContainer)
        {
            if (propertyContainer == null)
            {
                return null;
            }

            return propertyContainer.GetProperty(Constants.FuseCurrent);
        }

        [Obsolete("Will be removed after CPD V3PA2.2, when Extensible Group is added to Device")]
        private static string GetFuseClass(IReadOnlyPropertyContainer propertyContainer)
        {

            // The switch is case-sensitive: only "GG" and "AM" are mapped. Anything else,
            // including a missing property or an already converted "gG", becomes an empty string.
            switch (propertyContainer?.GetProperty(Constants.FuseOperatingClass))
            {
                case "GG":
                    return "gG";
                case "AM":
                    return "aM";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// True when the order number matches either the electronic overload relay pattern or the
        /// current-measuring pattern, ignoring case. Callers check Mlfb for null before calling.
        /// </summary>
        internal static bool ArticlePredicates(IReadOnlyArticle article)
         => Regex.IsMatch(article.Mlfb, Constants.ElectronicOverloadRelayTransformerRegex, RegexOptions.IgnoreCase) ||
            Regex.IsMatch(article.Mlfb, Constants.SimocodeProCurrentMeasureRegex, RegexOptions.IgnoreCase);
        #endregion
    }
}
