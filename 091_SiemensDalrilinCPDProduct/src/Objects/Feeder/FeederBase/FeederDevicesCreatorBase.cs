/*
 * Creates the devices of a load feeder inside a control-devices group and tags them with
 * properties that describe their role. CreateDevice gets a name from the name service for the
 * group and a text id. It builds plugin device types directly in the group and all other types
 * through the device factory, then copies the group's equipment location and unit onto the device.
 * The SetDeviceProperties overloads then write feeder role, device type, initial article number,
 * size and optional fuse data, and SetPropertyLocks hands configurator properties to the same
 * factory. The soft-starter and short-circuit protection methods chain these steps in that order
 * for one component.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommonConstants = Siemens.Dalrilin.CPD.Common.Constants;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase
{
	public class FeederDevicesCreatorBase
	{
		/// <summary>
		/// Shared with subclasses; it builds non-plugin devices and also receives configurator
		/// property values and locks.
		/// </summary>
		protected readonly IDeviceFactory m_DeviceFactory;
		protected readonly INameService m_NameService;
		/// <summary>
		/// Supplies circuit-breaker configurator properties, requested per feeder, infeed and
		/// article number in CreateShortCircuitProtectionDevice.
		/// </summary>
		private readonly FeederDevicesConfiguratorProperties.CircuitBreakerConfiguratorPropertiesBase m_CircuitBreakerProperties;

		protected FeederDevicesCreatorBase(
			IDeviceFactory deviceFactory,
			INameService nameService,
			FeederDevicesConfiguratorProperties.CircuitBreakerConfiguratorPropertiesBase circuitBreakerProperties
        )
        {
            m_DeviceFactory = deviceFactory;
			m_NameService = nameService;
			m_CircuitBreakerProperties = circuitBreakerProperties;
		}

		/// <summary>
		/// Returns a text id for naming an overload relay, chosen by device type id; electronic
		/// relays and 3RB2 share one id, and a null article, a null device type or any unlisted
		/// type keeps the project default id.
		/// </summary>
		protected virtual string GetOverloadRelayName(ComplementedMlfb complementedMlfb)
		{
			// Default value
			var result = "ProjectDeviceName_OverloadRelay";
			if (complementedMlfb?.DeviceType is not null)
			{
				if (complementedMlfb.DeviceType.DeviceTypeId == DeviceType.DalrilinThermalOverloadRelay.DeviceTypeId)
				{
					result = "ThermalOverloadRelayShortName";
				}
				else if (complementedMlfb.DeviceType.DeviceTypeId == DeviceType.DalrilinElectronicOverloadRelay.DeviceTypeId)
				{
					result = "ElectricOverloadRelayShortName";
				}
				else if (complementedMlfb.DeviceType.DeviceTypeId == DeviceType.Dalrilin3RB2.DeviceTypeId)
				{
					result = "ElectricOverloadRelayShortName";
				}
				else if (complementedMlfb.DeviceType.DeviceTypeId == DeviceType.SimocodeProS.DeviceTypeId)
				{
					result = "SimocodeProSShortName";
				}
				else if (complementedMlfb.DeviceType.DeviceTypeId == DeviceType.SimocodeProV.DeviceTypeId)
				{
					result = "SimocodeProVShortName";
				}
			}
			return result;
		}

		/// <summary>
		/// Single-article shortcut: a null or empty article number creates nothing and returns
		/// null, so callers must check the result before using it.
		/// </summary>
		protected IDevice CreateDevice(DeviceType deviceType, string nameTextId, string mlfb, IGroup controlDevicesGroup)
		{
			if (!string.IsNullOrEmpty(mlfb))
			{
				return CreateDevice(deviceType, nameTextId, new[] { mlfb }, controlDevicesGroup);
			}

			return null;
		}

		/// <summary>
		/// The name is resolved from the group and text id first, so both creation paths below
		/// receive the same name.
		/// </summary>
		protected virtual IDevice CreateDevice(DeviceType deviceType, string nameTextId, IEnumerable<string> mlfbs, IGroup controlDevicesGroup)
		{
			var deviceName = m_NameService.CreateName(controlDevicesGroup, nameTextId);
			IDevice device;
			// Plugin device types are created straight in the group, and their articles are added
			// by CreatePluginDevice; every other type is left to the device factory.
			if (deviceType is PluginDeviceType pluginDeviceType)
			{
				device = CreatePluginDevice(mlfbs, controlDevicesGroup, deviceName, pluginDeviceType);
			}
			else
			{
				device = m_DeviceFactory.CreateDevice(deviceType, deviceName, controlDevicesGroup, mlfbs);
			}

			// Equipment location and unit are copied from the group only when it holds a non-empty
			// value; otherwise the device's own value is left untouched.
			var equipmentLocation = controlDevicesGroup?.GetProperty("EquipmentLocation");
			if (!string.IsNullOrEmpty(equipmentLocation))
			{
				device.SetProperty("EquipmentLocation", equipmentLocation);
			}

			var equipmentUnit = controlDevicesGroup?.GetProperty("EquipmentUnit");
			if (!string.IsNullOrEmpty(equipmentUnit))
			{
				device.SetProperty("EquipmentUnit", equipmentUnit);
			}

			return device;
		}

		/// <summary>
		/// The first article number becomes the main article, and its count is how often that
		/// number occurs in the list; e.g. three copies of one fuse number give one main article
		/// with Count 3. Each article number returned by ExceptItem for the main number gets its
		/// own article. An empty list yields a device with no articles.
		/// </summary>
		private static IDevice CreatePluginDevice(
			IEnumerable<string> mlfbs,
			IGroup controlDevicesGroup,
			string name,
			PluginDeviceType pluginDeviceType)
		{
			var device = controlDevicesGroup.CreateDevice(pluginDeviceType, name);
			var mainMlfb = mlfbs.FirstOrDefault();
			if (!string.IsNullOrEmpty(mainMlfb))
			{
				var mainArticle = device.CreateArticle(mainMlfb);
				mainArticle.Count = mlfbs.Count(mlfb => mlfb == mainMlfb);
				mainArticle.SetProperty(CommonConstants.ArticleMainModuleKey, "True");
			}

			foreach (var mlfb in mlfbs.ExceptItem(mainMlfb))
			{
				device.CreateArticle(mlfb);
			}

			return device;
		}

		/// <summary>
		/// A null device is ignored, so the result of CreateDevice can be passed on unchecked. The
		/// initial article key is written even when the article number is null, while size and
		/// validation pattern are written only when non-empty.
		/// </summary>
		protected static void SetDeviceProperties(IDevice device, ComplementedMlfb complementedMlfb, FeederRole feederRole, FeederDeviceType feederDeviceType, string deviceSize = null)
        {
            if (device is null)
            {
                return;
            }

            device.SetProperty("FeederRole", feederRole.ToString());
            device.SetProperty("FeederDeviceType", feederDeviceType.ToString());

            device.SetProperty(CommonConstants.InitialMlfbKey, complementedMlfb?.ArticleMlfb);

            // A size passed in explicitly wins over the size carried by the article.
            deviceSize = deviceSize ?? complementedMlfb?.DeviceSize?.ToString();
            if (!string.IsNullOrEmpty(deviceSize))
            {
                device.SetProperty(CommonConstants.DeviceSize, deviceSize);
            }

            if (!string.IsNullOrEmpty(complementedMlfb?.WildcardMlfb))
            {
                device.SetProperty(CommonConstants.MlfbValidationRegexKey, complementedMlfb.WildcardMlfb);
            }
        }

        protected static void SetDeviceProperties(IDevice device, ComplementedMlfb complementedMlfb, FeederRole feederRole, FeederDeviceType feederDeviceType, IFuseDetails fuseDetails, string deviceSize = null)
		{
			SetDeviceProperties(device, complementedMlfb, feederRole, feederDeviceType, deviceSize);
			AddFuseDetails(device, fuseDetails);
		}

		/// <summary>
		/// Works like the article-based overload but takes the role as text, and it writes the
		/// initial article number only when that number is non-empty.
		/// </summary>
		protected static void SetDeviceProperties(IDevice device, string mlfb, string feederRole, FeederDeviceType feederDeviceType, string deviceSize = null)
		{
            if (device is null)
            {
                return;
            }

			device.SetProperty("FeederRole", feederRole);
			device.SetProperty("FeederDeviceType", feederDeviceType.ToString());

			if (!string.IsNullOrEmpty(mlfb))
			{
				device.SetProperty(CommonConstants.InitialMlfbKey, mlfb);
			}

			if (!string.IsNullOrEmpty(deviceSize))
			{
				device.SetProperty(CommonConstants.DeviceSize, deviceSize);
			}
		}

		protected static void SetDeviceProperties(IDevice device, string mlfb, string feederRole, FeederDeviceType feederDeviceType, IFuseDetails fuseDetails, string deviceSize = null)
		{
			SetDeviceProperties(device, mlfb, feederRole, feederDeviceType, deviceSize);
			AddFuseDetails(device, fuseDetails);
		}

		/// <summary>
		/// Rated current is written with the invariant culture, so half an ampere is stored as
		/// "0.5" whatever the user's locale; null fuse details write nothing.
		/// </summary>
		private static void AddFuseDetails(IPropertyContainer device, IFuseDetails fuseDetails)
		{
			if (fuseDetails is not null)
			{
				device?.SetProperty(CommonConstants.FuseCurrent, fuseDetails.RatedCurrent.AsDouble().ToString(CultureInfo.InvariantCulture));
				device?.SetProperty(CommonConstants.FuseOperatingClass, fuseDetails.OperatingClass.ToString());
			}
		}

		/// <summary>
		/// Every property value is passed to the device factory, then only those marked Locked are
		/// locked; a null sequence writes nothing. Callers invoke this after the device has been
		/// created.
		/// </summary>
		protected virtual void SetPropertyLocks(IEnumerable<FeederDevicesConfiguratorProperties.ConfiguratorProperty> propertyLocks)
		{
			if (propertyLocks is not null)
			{
				m_DeviceFactory.SetProperties(propertyLocks.Select(x => x.PropertyInfo));
				m_DeviceFactory.LockProperties(propertyLocks.Where(x => x.Locked).Select(x => x.PropertyInfo), true);
			}
		}

		/// <summary>
		/// Nothing happens for a null starter or an empty article number. Each accessory becomes
		/// its own article flagged as an accessory container, and the required-accessories property
		/// lists them sorted and counted, e.g. B, A, B gives "A:1,B:2"; no accessories give an
		/// empty string.
		/// </summary>
		protected void CreateSoftStarter(ISoftStarterFeederComponent softStarter, IEnumerable<string>? softStarterAccessories, IGroup controlDevicesGroup)
		{
			if (softStarter is null)
			{
				return;
			}

			var device = CreateDevice(softStarter.DeviceType, "Cpd_SoftStarter", softStarter.ArticleNumber, controlDevicesGroup);
			if (device is null)
			{
				return;
			}
			SetDeviceProperties(device, softStarter.ArticleNumber, CommonConstants.SoftStarterFeederRole, Cyravex.Plugin.Product.LoadFeeder.FeederDeviceType.Softstarter);
			foreach (string article in softStarterAccessories.EmptyIfNull())
			{
				var accessoriesArticle = device.CreateArticle(article);
				accessoriesArticle.SetProperty(CommonConstants.CpdAccessoriesContainerKey, "true");
			}
			string accessoriesProperty = string.Join(",", softStarterAccessories.EmptyIfNull().OrderBy(x => x).GroupBy(x => x).Select(x => $"{x.Key}:{x.Count()}"));
			device.SetProperty(CommonConstants.RequiredAccessories, accessoriesProperty);
		}

		protected void CreateShortCircuitProtectionDevice(
			ComplementedMlfb complementedMlfb,
			ICpdFeeder feeder,
			ICpdInfeed infeed,
			IGroup controlDevicesGroup,
			Func<string, IFuseDetails> fuseSelector = null
		)
		{
			if (complementedMlfb is null)
			{
				// Both arguments are checked before any work, so nothing is created for a null
				// article or feeder.
				throw new ArgumentNullException(nameof(complementedMlfb));
			}
			if (feeder is null)
			{
				throw new ArgumentNullException(nameof(feeder));
			}

			var houseNumberDifferentiaition = "ProjectDeviceName_StarterCircuitBreaker";
            var configuratorProperties = m_CircuitBreakerProperties.GetProperties(feeder, infeed, complementedMlfb.ArticleMlfb);
            var deviceType = complementedMlfb.DeviceType;
            // Overload protection inside the breaker selects the combined breaker type; the fuse
            // branch below overrides this choice.
            var feederDeviceType = feeder.OverloadProtection == CpdOverloadProtection.InMCB
                ? FeederDeviceType.CircuitBreakerWithOverloadProtection
                : FeederDeviceType.CircuitBreaker;
            string[] mlfbsToAdd = [complementedMlfb.ArticleMlfb];
            IFuseDetails fuseDetails = null;
            // The prefix checks run before the device-type check, so an article starting with
            // 3RV20 or 3VA is named as a breaker whatever its device type.
            if (complementedMlfb.ArticleMlfb.StartsWith("3RV20", StringComparison.Ordinal))
            {
                houseNumberDifferentiaition = "ProjectDeviceName_MotorCircuitBreaker";
            }
            else if (complementedMlfb.ArticleMlfb.StartsWith("3VA", StringComparison.Ordinal))
            {
                houseNumberDifferentiaition = "ProjectDeviceName_3VACircuitBreaker";
            }
            else if (complementedMlfb.DeviceType.Equals(DeviceType.DalrilinHrcFuseSystems3Na)
                || complementedMlfb.DeviceType.Equals((DeviceType)CpdDeviceTypes.FuseIec))
            {
                // Fuses are created as the IEC fuse type with three identical articles and no
                // configurator properties. Their fuse details come from the optional selector and
                // stay null when no selector is given.
                houseNumberDifferentiaition = "NHFuseSystems";
                feederDeviceType = FeederDeviceType.Fuse;
                deviceType = CpdDeviceTypes.FuseIec;
                configuratorProperties = [];
                mlfbsToAdd = Enumerable.Repeat(complementedMlfb.ArticleMlfb, 3).ToArray();
                fuseDetails = fuseSelector?.Invoke(complementedMlfb.ArticleMlfb);
            }

            // Creation, property tagging and locking run in this order, so the properties are
            // written onto the newly created device and the locks are set afterwards.
            var device = CreateDevice(deviceType, houseNumberDifferentiaition, mlfbsToAdd, controlDevicesGroup);
            SetDeviceProperties(device, complementedMlfb, FeederRole.ShortCircuitProtection, feederDeviceType, fuseDetails);
            SetPropertyLocks(configuratorProperties);
        }

        protected void CreateShortCircuitProtectionDevice(
            ISoftStarterFeederComponent deviceDetails,
            ICpdFeeder feeder,
            ICpdInfeed infeed,
            IGroup controlDevicesGroup,
            Func<string, IFuseDetails> fuseSelector = null
        )
        {
            // Unlike the article-based overload, a null component returns silently while a null
            // feeder still throws, and the feeder is checked first.
            if (feeder is null)
            {
                throw new ArgumentNullException(nameof(feeder));
            }
            if (deviceDetails is null)
            {
                return;
            }

            // Stays empty when the device type matches none of the branches below, and that empty
            // text id is then passed to the name service.
            var deviceName = string.Empty;
            var deviceMlfbForShortCircuitProtection = deviceDetails.ArticleNumber;
            var deviceType = deviceDetails.DeviceType;
            var feederDeviceType = FeederDeviceType.CircuitBreaker;
            IEnumerable<FeederDevicesConfiguratorProperties.ConfiguratorProperty> configuratorProperties =
                Enumerable.Empty<FeederDevicesConfiguratorProperties.ConfiguratorProperty>();
            IFuseDetails fuseDetails = null;
            // Only motor starter protectors get circuit-breaker configurator properties; every
            // other type passes an empty set to SetPropertyLocks.
            if (deviceDetails.DeviceType.Equals(DeviceType.DalrilinMotorStarterProtector))
            {
                deviceName = "ProjectDeviceName_MotorCircuitBreaker";
                configuratorProperties = m_CircuitBreakerProperties.GetProperties(
                    feeder,
                    infeed,
                    deviceMlfbForShortCircuitProtection
                );
            }
            else if (deviceDetails.DeviceType.Equals(DeviceType.MoldedCaseCircuitBreakers3Va))
            {
                deviceName = "ProjectDeviceName_3VACircuitBreaker";
            }
            else if (
                deviceDetails.DeviceType.Equals(DeviceType.DalrilinHrcFuseSystems3Na)
                || deviceDetails.DeviceType.Equals((DeviceType)CpdDeviceTypes.FuseIec)
            )
            {
                deviceName = "NHFuseSystems";
                feederDeviceType = FeederDeviceType.Fuse;
                deviceType = CpdDeviceTypes.FuseIec;

                // Under IEC the selector supplies the fuse details; otherwise the article number
                // is read as a fuse class, matched without regard to case, e.g. "rk5" gives RK5,
                // and any unlisted text gives None.
                if (feeder.Standard == ElectricalStandard.IEC)
                {
                    fuseDetails = fuseSelector?.Invoke(deviceMlfbForShortCircuitProtection);
                }
                else
                {
                    fuseDetails = new FuseDetails(null!)
                    {
                        OperatingClass = deviceDetails.ArticleNumber.ToUpperInvariant() switch
                        {
                            "J" => FuseOperatingClass.J,
                            "K1" => FuseOperatingClass.K1,
                            "K5" => FuseOperatingClass.K5,
                            "RK1" => FuseOperatingClass.RK1,
                            "RK5" => FuseOperatingClass.RK5,
                            "L" => FuseOperatingClass.L,
                            "CC" => FuseOperatingClass.CC,
                            _ => FuseOperatingClass.None,
                        },
                    };
                }
            }
            // The article number repeats once per ordered unit, so an order count of 3 yields one
            // main article with Count 3 on plugin devices, and a count of 0 adds no articles.
            IEnumerable<string> mlfbsToAdd = Enumerable.Repeat(
                deviceMlfbForShortCircuitProtection,
                deviceDetails.OrderCount
            );
            var device = CreateDevice(
                deviceType,
                deviceName,
                mlfbsToAdd,
                controlDevicesGroup
            );
            var feederRole = Cyravex.Plugin.Product.LoadFeeder.FeederRole.ShortCircuitProtection.ToString();
            // HV HRC fuses keep their description as feeder role instead of the plain protection role.
            if (deviceDetails.Description.Equals(TypeOfFuse.AllRangeFuse.ToString(), StringComparison.InvariantCulture))
            {
                feederRole = deviceDetails.Description;
            }
            SetDeviceProperties(device, deviceMlfbForShortCircuitProtection, feederRole, feederDeviceType, fuseDetails);
            SetPropertyLocks(configuratorProperties);
        }
    }
}
