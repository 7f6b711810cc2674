/*
 * Creates the devices that a device selection chose for a feeder inside the feeder's control
 * devices group of the graph, and removes them again. Four entry points each accept a different
 * kind of result: standard IEC, hybrid starter, user-defined load or soft starter. Each one gets a
 * writer for feeder.ControlDevicesGroup, creates devices through inherited helpers, and takes
 * property locks from the circuit breaker, contactor and overload relay providers. Each one
 * finishes by saving configuration hashes. The hybrid path instead plugs a starter article into a
 * rack slot of a station device, choosing the slot and base unit from neighbouring slots.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;



namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec
{
    public class FeederDevicesCreatorIec : FeederDevicesCreatorBase, IFeederDevicesCreatorIec
    {
        /// <summary>
        /// Provides the locks for limiters and user-defined devices whose MLFB starts with 3RV; the
        /// same instance is also handed to the base constructor.
        /// </summary>
        private readonly CircuitBreakerIecConfiguratorProperties m_CircuitBreakerProperties;
        /// <summary>
        /// Yields the locks for every contactor created here, whether it is given as a
        /// ComplementedMlfb or as a plain soft-starter article number.
        /// </summary>
        private readonly ContactorIecConfiguratorProperties m_ContactorProperties;
        private readonly OverloadRelayConfiguratorProperties m_OverloadRelayProperties;
        /// <summary>
        /// Sets hybrid starter properties after a starter is plugged, and strips them when a
        /// non-hybrid feeder's devices are deleted.
        /// </summary>
        private readonly IHybridStarterHelper m_HybridStarterHelper;
        /// <summary>
        /// Looks up fuse details by article number; passed as a method group to short-circuit
        /// protection creation and called directly for user-defined fuses.
        /// </summary>
        private readonly IIecFuseSelector m_IecFuseSelector;

        #region Constructors
        /// <summary>
        /// Builds the three configurator property providers from one technical data provider and
        /// chains to the full constructor.
        /// </summary>
        public FeederDevicesCreatorIec(IDeviceFactory deviceFactory, INameService nameService, ITechnicalDataProvider technicalDataProvider,
            ITextProvider textProvider, IHybridStarterHelper hybridStarterHelper, IIecFuseSelector iecFuseSelector)
            : this(deviceFactory, nameService, textProvider, hybridStarterHelper, iecFuseSelector,
                   new CircuitBreakerIecConfiguratorProperties(technicalDataProvider), new ContactorIecConfiguratorProperties(technicalDataProvider),
                   new OverloadRelayConfiguratorProperties(technicalDataProvider))
        {
        }

        /// <summary>
        /// Lets callers inject the property providers; circuitBreakerProperties is shared with the
        /// base class, so both use the same lock source.
        /// </summary>
        public FeederDevicesCreatorIec(IDeviceFactory deviceFactory, INameService nameService, ITextProvider textProvider, IHybridStarterHelper hybridStarterHelper, IIecFuseSelector iecFuseSelector,
            CircuitBreakerIecConfiguratorProperties circuitBreakerProperties, ContactorIecConfiguratorProperties contactorProperties, OverloadRelayConfiguratorProperties overloadRelayProperties)
            : base(deviceFactory, nameService, circuitBreakerProperties)
        {
            m_IecFuseSelector = iecFuseSelector;
            m_CircuitBreakerProperties = circuitBreakerProperties;
            m_ContactorProperties = contactorProperties;
            m_OverloadRelayProperties = overloadRelayProperties;
            m_HybridStarterHelper = hybridStarterHelper;
        }
        #endregion

        #region CreateDevices
        /// <summary>
        /// Creates all control devices which belong to the feeder
        /// </summary>
        /// <param name="feeder"> The feeder for which to create the devices. </param>
        /// <param name="infeed"> The infeed belonging to the feeder. </param>
        /// <param name="iecDeviceSelectorResult"> Contains the selected article numbers. </param>
        /// <param name="graph"> The graph to which all the devices are plugged. </param>
        public void CreateDevices(IFeederIec feeder, IInfeedIec infeed, IecDeviceSelectorResult iecDeviceSelectorResult, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => iecDeviceSelectorResult);
            ArgumentValidator.AssertNotNull(() => graph);

            // Every device on this path is created through this writer, so all of them land in the
            // feeder's control devices group.
            IExtensibleGroup writer = graph.GetWriter(feeder.ControlDevicesGroup);
            // The flag suppresses only short-circuit protection; the limiter, contactors and
            // overload relay below are still created.
            if (!feeder.AdditionalHardwareCannotBeConfigured)
            {
                // With no protection article but a positive fuse rating, only fuse properties are
                // written. If Feeder is null, the lifted comparison null > 0 is false and the next
                // check also fails, so no protection is created.
                if (iecDeviceSelectorResult.ShortCircuitProtectionMlfb == null && iecDeviceSelectorResult.Feeder?.FuseRatedCurrent > 0)
                {
                    CreateFusePropertiesWithoutDevice(iecDeviceSelectorResult, writer);
                }
                else if (iecDeviceSelectorResult.ShortCircuitProtectionMlfb != null)
                {
                    CreateShortCircuitProtectionDevice(iecDeviceSelectorResult.ShortCircuitProtectionMlfb, feeder, infeed, writer, m_IecFuseSelector.GetFuseDetails);
                }
            }

            if (iecDeviceSelectorResult.ShortCircuitLimiterMlfb != null)
            {
                CreateLimiter(iecDeviceSelectorResult.ShortCircuitLimiterMlfb, feeder, infeed, writer);
            }
            if (iecDeviceSelectorResult.SwitchingMlfb != null)
            {
                CreateContactors(iecDeviceSelectorResult.SwitchingMlfb, iecDeviceSelectorResult.SwitchingWyeMlfb, feeder, infeed, writer);
            }
            if (iecDeviceSelectorResult.OverloadProtectionMlfb != null)
            {
                CreateOverloadProtection(iecDeviceSelectorResult.OverloadProtectionMlfb, feeder, infeed, writer);
            }

            // Runs after all creation steps, even when no device was created, so the stored hashes
            // reflect the feeder and infeed as configured now.
            HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, writer);
        }

        /// <summary>
        /// Writes the rating with invariant culture, so 2.5 is stored as "2.5" whatever the UI
        /// culture is. A null result or Feeder returns early, and a null writer skips both writes.
        /// </summary>
        private static void CreateFusePropertiesWithoutDevice(IecDeviceSelectorResult iecDeviceSelectorResult, IPropertyContainer writer)
        {
            if (iecDeviceSelectorResult?.Feeder == null)
            {
                return;
            }

            writer?.SetProperty(Constants.FuseCurrent, iecDeviceSelectorResult.Feeder.FuseRatedCurrent.ToString(CultureInfo.InvariantCulture));
            writer?.SetProperty(Constants.FuseOperatingClass, iecDeviceSelectorResult.Feeder.FuseOperatingClass.ToString());
        }

        public void CreateDevicesForHybridResult(IFeederIec feeder, IInfeedIec infeed, BaseET200SPStarterFilterResult hybridResult, IReadOnlySlot selectedSlot, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => hybridResult);
            ArgumentValidator.AssertNotNull(() => graph);

            IExtensibleGroup writer = graph.GetWriter(feeder.ControlDevicesGroup);
            // An empty or missing MLFB creates no starter, but the hashes are still saved below.
            if (!string.IsNullOrEmpty(hybridResult?.Mlfb))
            {
                CreateHybridStarter(hybridResult, feeder, selectedSlot, graph);
            }

            HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, writer);
        }

        public void CreateDevicesForUserDefinedLoadResult(IFeederIec feeder, IInfeedIec infeed, IDeviceFilterResult deviceFilterResult, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => deviceFilterResult);
            ArgumentValidator.AssertNotNull(() => graph);

            IExtensibleGroup writer = graph.GetWriter(feeder.ControlDevicesGroup);
            // Stays empty unless the 3RV branch fills it, so the other device families set no
            // locks.
            IEnumerable<ConfiguratorProperty> propertyLocks = Enumerable.Empty<ConfiguratorProperty>();

            if (!string.IsNullOrEmpty(deviceFilterResult.Mlfb))
            {
                var displayMlfb = new List<string>();
                string formattedMlfb = Mlfb.Format(deviceFilterResult.Mlfb);
                string deviceName = string.Empty;
                DeviceType deviceType = null;
                IFuseDetails fuseDetails = null;
                // The formatted MLFB's prefix picks the device name key and type, and the first
                // matching branch wins. Without a match, the empty name and null type set above
                // are passed on unchanged.
                if (formattedMlfb.StartsWith("3RV", StringComparison.Ordinal))
                {
                    deviceName = "ProjectDeviceName_MotorCircuitBreaker";
                    deviceType = DeviceType.DalrilinMotorStarterProtector;
                    propertyLocks = m_CircuitBreakerProperties.GetProperties(feeder, infeed, formattedMlfb);
                    displayMlfb.Add(formattedMlfb);
                }
                else if (formattedMlfb.StartsWith("3VA", StringComparison.Ordinal))
                {
                    deviceName = "ProjectDeviceName_3VACircuitBreaker";
                    deviceType = DeviceType.MoldedCaseCircuitBreakers3Va;
                    displayMlfb.Add(formattedMlfb);
                }
                else if (formattedMlfb.StartsWith("5SY", StringComparison.Ordinal))
                {
                    deviceName = "ProjectDeviceName_5SY_MinCircuitBreakers";
                    deviceType = DeviceType.SentronCircuitBreaker;
                    // One display entry per device: DeviceCount 3 gives three copies of the MLFB,
                    // and 0 gives an empty list.
                    displayMlfb = Enumerable.Repeat(formattedMlfb, deviceFilterResult.DeviceCount).ToList();
                }
                else if (formattedMlfb.StartsWith("5SU", StringComparison.Ordinal) || formattedMlfb.StartsWith("5SV", StringComparison.Ordinal))
                {
                    deviceName = "ProjectDeviceName_Rcbo";
                    deviceType = DeviceType.Rcd;
                    displayMlfb.Add(formattedMlfb);
                }
                else if (formattedMlfb.StartsWith("3NA", StringComparison.Ordinal))
                {
                    deviceName = "ProjectDeviceName_3NAFuse";
                    deviceType = CpdDeviceTypes.FuseIec;
                    displayMlfb = Enumerable.Repeat(formattedMlfb, deviceFilterResult.DeviceCount).ToList();
                    // Only this branch looks up fuse details; the null-conditional skips the
                    // lookup when no selector was injected.
                    fuseDetails = m_IecFuseSelector?.GetFuseDetails(formattedMlfb);
                }

                IDevice device = CreateDevice(deviceType, deviceName, displayMlfb, writer);
                device.SetProperty(Constants.IsUserDefinedControlDevice, bool.TrueString);

                IEnumerable<IArticle> articles = device.GetArticles();
                if (!articles.IsNullOrEmpty())
                {
                    // Only the first article of the device is marked as its main module.
                    Enumerable.First(articles)?.SetProperty(Constants.ArticleMainModuleKey, "True");
                }
                
                // Every user-defined device gets the short-circuit protection role and device
                // type, whichever family the prefix selected.
                SetDeviceProperties(device, formattedMlfb, FeederRole.ShortCircuitProtection.ToString(), FeederDeviceType.ShortCircuitProtection, fuseDetails, null);
                SetPropertyLocks(propertyLocks);
            }

            HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, writer);
        }

        public void CreateDevices(IFeederIec feeder, IInfeedIec infeed, SoftStarterDeviceSelectionResult softStarterResults, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => softStarterResults);
            ArgumentValidator.AssertNotNull(() => graph);

            IExtensibleGroup writer = graph.GetWriter(feeder.ControlDevicesGroup);

            // Each protector in the list gets its own device; the semiconductor fuse, if present,
            // follows with the same fuse-detail lookup.
            foreach (ISoftStarterFeederComponent feederComponent in softStarterResults.ShortCircuitProtectors)
            {
                CreateShortCircuitProtectionDevice(feederComponent, feeder, infeed, writer, m_IecFuseSelector.GetFuseDetails);
            }
            if (softStarterResults.SemiconductorFuse != null)
            {
                CreateShortCircuitProtectionDevice(softStarterResults.SemiconductorFuse, feeder, infeed, writer, m_IecFuseSelector.GetFuseDetails);
            }

            foreach (ISoftStarterFeederComponent feederComponent in softStarterResults.Contactors)
            {
                // Creates OrderCount identical main contactors for the component: 2 gives two
                // devices, 0 gives none.
                for (int i = 0; i < feederComponent.OrderCount; i++)
                {
                    CreateContactor(feederComponent, writer, FeederRole.MainContactor, feeder, infeed);
                }
            }

            if (softStarterResults.SoftStarter != null)
            {
                // The soft starter is created last, together with its accessories, once the
                // protection and switching devices exist.
                CreateSoftStarter(softStarterResults.SoftStarter, softStarterResults.SoftStarterAccessories, writer);
            }

            HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, writer);
        }
        #endregion

        #region DeleteDevices
        public void DeleteDevices(IFeederIec feeder, IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => graph);

            IEnumerable<IReadOnlyDevice> devices = feeder.ControlDevicesGroup.GetDevices();

            // Hybrid feeders keep their navigation device, matched by device type id. Other
            // feeders first have their hybrid properties removed, and then every device in the
            // group is deleted.
            if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                devices = devices.Where(d => !Utility.GuidEqualsString(Constants.HybridStarterNavigationDeviceTypeId, d.DeviceType.DeviceTypeId));
            }
            else
            {
                m_HybridStarterHelper.RemoveHybridPropertiesFromFeeder(feeder, graph);
            }

            // ToArray runs the lazy query before Remove, so the group is not being enumerated
            // while devices are taken out of it.
            graph.Remove(devices.ToArray());
        }
        #endregion

        private void CreateHybridStarter(BaseET200SPStarterFilterResult hybridResult, ICpdFeeder feeder, IReadOnlySlot selectedSlot, IGraph graph)
        {
            IDevice et200SpDevice = null;
            // Reuses the station whose id is stored on the feeder; a missing property or an
            // unknown id leaves the device null, so a new station is created.
            string et200SpDeviceId = feeder.GetProperty(Constants.ET200SPStationIdKey);
            if (et200SpDeviceId != null)
            {
                et200SpDevice = graph.GetDevice(et200SpDeviceId);
            }

            if (et200SpDevice == null)
            {
                // A new station goes into the grandparent group of the load feeder group, named by
                // the name service from the base text "ET 200SP".
                IGroup hybridStarterFeederGroup = graph.GetWriter(feeder.LoadFeederGroup.GetParent().GetParent());
                string name = m_NameService.CreateName(hybridStarterFeederGroup, "ET 200SP");
                et200SpDevice = m_DeviceFactory.CreateDevice(DeviceType.Et200Sp, name, hybridStarterFeederGroup);
            }

            // Slots are taken from the first rack article of the station.
            IReadOnlySlot[] allSlots = Enumerable.FirstOrDefault(et200SpDevice.GetArticles().OfType<IRack>()).GetSlots().ToArray();
            string mlfb = Mlfb.Format(hybridResult.Mlfb);

            GetStarterSlotAndBaseUnit(hybridResult, feeder, allSlots, selectedSlot, out IReadOnlySlot slotToUse, out string baseUnitMlfb);

            if (slotToUse != null)
            {
                // Unplugging empties the chosen slot so that a starter already in it is replaced.
                // The check below throws when no slot was found or the slot still holds an
                // article.
                graph.GetWriter(slotToUse).Unplug();
            }
            if (slotToUse == null || slotToUse.GetPluggedArticle() != null)
            {
                CPDLogger.Warn("No slot available");
                throw new TranslatableException("No slot available", "DeviceCreationErrorNoET200SPSlotsAvailable");
            }

            // The starter is plugged first because both accessories hang off it. The fan accessory
            // records the starter's article id.
            IArticle motorStarterArticle = graph.GetWriter(slotToUse).Plug(mlfb, false);
            motorStarterArticle.CreateAccessory(baseUnitMlfb, false);
            if (!string.IsNullOrEmpty(hybridResult.MlfbFan))
            {
                IAccessory accessory = motorStarterArticle.CreateAccessory(Mlfb.Format(hybridResult.MlfbFan), false);
                accessory.SetProperty(Constants.HybridStarterArticleId, motorStarterArticle.Id);
            }

            m_HybridStarterHelper.SetHybridStarterProperties(feeder, motorStarterArticle, graph);

            IExtensibleGroup feederControlDevicesGroup = graph.GetWriter(feeder.ControlDevicesGroup);
            string factoryMLFB = m_NameService.CreateName(feederControlDevicesGroup, "MotorStarterShortName");
            // Adds the navigation device type that DeleteDevices keeps for hybrid feeders.
            feederControlDevicesGroup.CreateDevice(CpdDeviceTypes.HybridStarterNavigation, factoryMLFB);
        }

        private void GetStarterSlotAndBaseUnit(BaseET200SPStarterFilterResult hybridResult, ICpdFeeder feeder, IReadOnlySlot[] slots, IReadOnlySlot selectedSlot, out IReadOnlySlot slotToUse, out string baseUnitMlfb)
        {
            // There are three cases. If the selected slot already holds an article, that slot and
            // its plugged base unit are reused; without a base unit, both outputs stay null and
            // the caller throws. If no slot is selected, the next free slot is used with the
            // with-infeed base unit. If the selected slot is empty, it is used with the
            // without-infeed base unit.
            baseUnitMlfb = null;
            slotToUse = null;
            IReadOnlyArticle pluggedArticle = selectedSlot?.GetPluggedArticle();
            if (pluggedArticle != null)
            {
                string pluggedBaseUnitMlfb = pluggedArticle.GetAccessories().FirstOrDefault(a => a.Is3RKMotorStarterBaseUnit())?.Mlfb;
                if (pluggedBaseUnitMlfb != null)
                {
                    baseUnitMlfb = pluggedBaseUnitMlfb;
                    slotToUse = selectedSlot;
                }
            }
            else
            {
                if (selectedSlot == null)
                {
                    slotToUse = GetNextAvailableSlot(slots);
                    baseUnitMlfb = Mlfb.Format(hybridResult.MlfbBaseUnitWithInfeed);
                }
                else
                {
                    slotToUse = selectedSlot;
                    baseUnitMlfb = Mlfb.Format(hybridResult.MlfbBaseUnitWithoutInfeed);
                    // For fail-safe feeders, the FDI-infeed base unit variant replaces the default
                    // unless the previous slot's base unit is fail-safe.
                    if (feeder.HasFailSafeSupport && !IsPreviousSlotForwardingFDIToThisSlot(slotToUse, slots))
                    {
                        baseUnitMlfb = Mlfb.Format(hybridResult.MlfbBaseUnitWithout500VInfeedWithFDIInfeed);
                    }
                }
            }
        }

        private static IReadOnlySlot GetNextAvailableSlot(IReadOnlySlot[] slots)
        {
            // Positions 0 and 1 are never chosen. The result is the first empty slot whose right
            // neighbour does not continue a load group, or null if there is none.
            return slots.FirstOrDefault(slot => slot.Position > 1 &&
                                                slot.GetPluggedArticle() == null &&
                                                !DoesNextSlotContinueThisLoadGroup(slot, slots));
        }

        private static bool DoesNextSlotContinueThisLoadGroup(IReadOnlySlot slot, IEnumerable<IReadOnlySlot> allSlots)
        {
            // The neighbour is found by indexing the sequence with Position + 1, so the sequence
            // order must match slot positions. Past the end, the lookup yields null and the method
            // returns false.
            IReadOnlyArticle nextArticle = allSlots.ElementAtOrDefault(slot.Position + 1)?.GetPluggedArticle();
            IReadOnlyAccessory nextBaseUnit = nextArticle?.GetAccessories().FirstOrDefault(a => a.Is3RKMotorStarterBaseUnit());

            string nextBaseUnitMlfb = nextBaseUnit?.Mlfb;
            return nextBaseUnitMlfb != null && DeviceDataET200SPStarter.DoesBaseUnitContinueLoadGroup(nextBaseUnitMlfb);
        }

        private static bool IsPreviousSlotForwardingFDIToThisSlot(IReadOnlySlot slot, IEnumerable<IReadOnlySlot> allSlots)
        {
            // A slot at position 0 or below has no predecessor to forward anything.
            if (slot.Position <= 0)
            {
                return false;
            }

            IReadOnlyArticle previousArticle = allSlots.ElementAtOrDefault(slot.Position - 1)?.GetPluggedArticle();
            IReadOnlyAccessory previousBaseUnit = previousArticle?.GetAccessories().FirstOrDefault(a => a.Is3RKMotorStarterBaseUnit());

            // True only when the previous slot holds a starter whose base unit is fail-safe; an
            // empty slot or a missing base unit gives false.
            if (previousBaseUnit != null && DeviceDataET200SPStarter.IsFailSafeBaseUnit(previousBaseUnit.Mlfb))
            {
                return true;
            }

            return false;
        }

        #region Creating devices  
        private void CreateLimiter(ComplementedMlfb complementedMlfb, IFeederIec feeder, IInfeedIec infeed, IGroup controlDevicesGroup)
        {
            // Creates the limiter with role ShortCircuitLimiter, then applies locks from the
            // circuit breaker properties for its article MLFB.
            SetDeviceProperties(CreateDevice(complementedMlfb.DeviceType, "ProjectDeviceName_CircuitBreakerLimiter", complementedMlfb.ArticleMlfb, controlDevicesGroup),
                complementedMlfb, FeederRole.ShortCircuitLimiter, FeederDeviceType.ShortCircuitProtection);

            IEnumerable<ConfiguratorProperty> propertyLocks = m_CircuitBreakerProperties.GetProperties(feeder, infeed, complementedMlfb.ArticleMlfb);
            SetPropertyLocks(propertyLocks);
        }
        
        private void CreateContactors(ComplementedMlfb mainContactorMlfb, ComplementedMlfb starContactorMlfb, IFeederIec feeder, IInfeedIec infeed, IGroup writer)
        {
            // The main contactor locks are computed once and applied to every contactor built from
            // the main MLFB.
            IEnumerable<ConfiguratorProperty> propertyLocks = m_ContactorProperties.GetProperties(feeder, infeed, mainContactorMlfb);

            // Direct gives one main contactor and Reversing gives two identical ones. StarDelta
            // gives delta and line contactors from the main MLFB, plus a star contactor from the
            // wye MLFB with its own locks. Other start types create none, and Direct and Reversing
            // exclude each other.
            if (feeder.StartType == StartType.Direct)
            {
                CreateContactor(mainContactorMlfb, writer, propertyLocks, FeederRole.MainContactor);
            }
            if (feeder.StartType == StartType.Reversing)
            {
                CreateContactor(mainContactorMlfb, writer, propertyLocks, FeederRole.MainContactor);
                CreateContactor(mainContactorMlfb, writer, propertyLocks, FeederRole.MainContactor);
            }
            else if (feeder.StartType == StartType.StarDelta)
            {
                CreateContactor(mainContactorMlfb, writer, propertyLocks, FeederRole.DeltaContactor);
                CreateContactor(mainContactorMlfb, writer, propertyLocks, FeederRole.LineContactor);

                IEnumerable<ConfiguratorProperty> contactorLocksWye = m_ContactorProperties.GetProperties(feeder, infeed, starContactorMlfb);
                CreateContactor(starContactorMlfb, writer, contactorLocksWye, FeederRole.StarContactor);
            }
        }
        
        private void CreateContactor(ComplementedMlfb complementedMlfb, IGroup writer, IEnumerable<ConfiguratorProperty> propertyLocks, FeederRole feederRole)
        {
            SetDeviceProperties(CreateDevice(complementedMlfb.DeviceType, "ProjectDeviceName_Contactor", complementedMlfb.ArticleMlfb, writer), 
                                complementedMlfb, feederRole, FeederDeviceType.Contactor);

            SetPropertyLocks(propertyLocks);
        }
       
        private void CreateOverloadProtection(ComplementedMlfb complementedMlfb, IFeederIec feeder, IInfeedIec infeed, IGroup controlDevicesGroup)
        {
            var displayMlfbs = new List<string> { complementedMlfb.ArticleMlfb };

            if (complementedMlfb.AdditionalMlfbs != null)
            {
                // The first additional MLFB goes before the article and the rest follow it:
                // article A with additional MLFBs [X, Y, Z] gives [X, A, Y, Z].
                displayMlfbs.Insert(0, complementedMlfb.AdditionalMlfbs[0]);
                
                for (int i = 1; i < complementedMlfb.AdditionalMlfbs.Count; i++)
                {
                    displayMlfbs.Add(complementedMlfb.AdditionalMlfbs[i]);
                }
            }
            string deviceName = GetOverloadRelayName(complementedMlfb);

            SetDeviceProperties(CreateDevice(complementedMlfb.DeviceType, deviceName, displayMlfbs, controlDevicesGroup), 
                complementedMlfb, FeederRole.OverloadRelay, FeederDeviceType.OverloadRelay);

            IEnumerable<ConfiguratorProperty> propertyLocks = m_OverloadRelayProperties.GetProperties(feeder, infeed, complementedMlfb);

            SetPropertyLocks(propertyLocks);
        }

        private void CreateContactor(ISoftStarterFeederComponent deviceDetails, IGroup writer, FeederRole feederRole, IFeederIec feeder, IInfeedIec infeed)
        {
            // A null component creates nothing, so callers can pass list entries without checking
            // them.
            if (deviceDetails == null)
            {
                return;
            }
            IDevice device = CreateDevice(deviceDetails.DeviceType, "ProjectDeviceName_Contactor", deviceDetails.ArticleNumber, writer);
            // Locks come from the plain article number, unlike the ComplementedMlfb overload, and
            // are set after the device properties.
            IEnumerable<ConfiguratorProperty> configuratorProperties = m_ContactorProperties.GetProperties(feeder, infeed, deviceDetails.ArticleNumber);

            SetDeviceProperties(device, deviceDetails.ArticleNumber, feederRole.ToString(), FeederDeviceType.Contactor);
            SetPropertyLocks(configuratorProperties);
        }
        #endregion
    }
}
