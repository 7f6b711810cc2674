/*
 * Creates the devices of a UL feeder in its control devices group from a device selection result,
 * and removes them again. Both CreateDevices overloads check their arguments and open a writer on
 * the feeder's control devices group. They add one device per selected article through the base
 * class helpers and set property locks from the matching configurator properties. As the last step
 * they save configuration hashes for the feeder, infeed and group. One overload takes the
 * protection, limiter, switching and overload selection; the other takes a soft starter simulation
 * result.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.FeederDevicesConfiguratorProperties;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederUl.FeederDevicesConfiguratorProperties;

namespace Siemens.Dalrilin.CPD.Product.Objects.FeederUl;

public class FeederDevicesCreatorUl : FeederDevicesCreatorBase, IFeederDevicesCreatorUl
{
	/// <summary>
	/// Also handed to the base constructor; CreateLimiter reads it here for the limiter's locks.
	/// </summary>
	private readonly CircuitBreakerUlConfiguratorProperties m_CircuitBreakerProperties;
	private readonly ContactorUlConfiguratorProperties m_ContactorProperties;
	private readonly OverloadRelayConfiguratorProperties m_OverloadRelayProperties;

	/// <summary>
	/// Builds all three configurator property sets from one technical data provider and chains to
	/// the full constructor.
	/// </summary>
	public FeederDevicesCreatorUl(
		IDeviceFactory deviceFactory,
		INameService nameService,
		ITechnicalDataProvider technicalDataProvider
	) : this(
		deviceFactory,
		nameService,
		new CircuitBreakerUlConfiguratorProperties(technicalDataProvider),
		new ContactorUlConfiguratorProperties(technicalDataProvider),
		new OverloadRelayConfiguratorProperties(technicalDataProvider)
	) { }

	/// <summary>
	/// Only the circuit breaker properties go to the base; contactor and overload relay properties
	/// are kept in this class alone.
	/// </summary>
	public FeederDevicesCreatorUl(
		IDeviceFactory deviceFactory,
		INameService nameService,
		CircuitBreakerUlConfiguratorProperties circuitBreakerProperties,
		ContactorUlConfiguratorProperties contactorProperties,
		OverloadRelayConfiguratorProperties overloadRelayProperties
	) : base(deviceFactory, nameService, circuitBreakerProperties)
	{
		m_CircuitBreakerProperties = circuitBreakerProperties;
		m_ContactorProperties = contactorProperties;
		m_OverloadRelayProperties = overloadRelayProperties;
	}

	public void CreateDevices(
		IFeederUl feeder,
		IInfeedUl infeed,
		UlDeviceSelectorResult ulDeviceSelectorResult,
		IGraph graph
	)
	{
		ArgumentValidator.AssertNotNull(() => feeder);
		ArgumentValidator.AssertNotNull(() => ulDeviceSelectorResult);
		ArgumentValidator.AssertNotNull(() => graph);

		var deviceGroup = graph.GetWriter(feeder.ControlDevicesGroup);

		// Each device kind is created only when its article is present, in the order protection,
		// limiter, contactors, overload relay; with all four null no device is added, but hashes
		// are still saved.
		if (ulDeviceSelectorResult.ShortCircuitProtectionMlfb != null)
		{
			CreateShortCircuitProtectionDevice(ulDeviceSelectorResult.ShortCircuitProtectionMlfb, feeder, infeed, deviceGroup);
		}

		if (ulDeviceSelectorResult.ShortCircuitLimiterMlfb != null)
		{
			CreateLimiter(ulDeviceSelectorResult.ShortCircuitLimiterMlfb, feeder, infeed, deviceGroup);
		}

		if (ulDeviceSelectorResult.SwitchingMlfb != null)
		{
			CreateContactors(ulDeviceSelectorResult.SwitchingMlfb, feeder, infeed, deviceGroup);
		}

		if (ulDeviceSelectorResult.OverloadProtectionMlfb != null)
		{
			CreateOverloadProtection(ulDeviceSelectorResult.OverloadProtectionMlfb, feeder, infeed, deviceGroup);
		}

		// Runs after every device has been added to the group.
		HashCalculatorForDeviceSelection.SaveConfigurationHashes(feeder, infeed, deviceGroup);
	}

	public void CreateDevices(
		IFeederUl feederUl,
		IInfeedUl infeed,
		SoftStarterSimulation.Common.SoftStarterDeviceSelectionResult results,
		IGraph graph
	)
	{
		ArgumentValidator.AssertNotNull(() => feederUl);
		ArgumentValidator.AssertNotNull(() => results);
		ArgumentValidator.AssertNotNull(() => graph);

		var deviceGroup = graph.GetWriter(feederUl.ControlDevicesGroup);

		// Protectors whose device type is the IEC fuse are skipped; all others are created, then
		// the separate semiconductor fuse if one was selected.
		foreach (var device in results.ShortCircuitProtectors)
		{
			if (!Equals(device.DeviceType, CpdDeviceTypes.FuseIec))
			{
				CreateShortCircuitProtectionDevice(device, feederUl, infeed, deviceGroup);
			}
		}

		if (results.SemiconductorFuse != null)
		{
			CreateShortCircuitProtectionDevice(results.SemiconductorFuse, feederUl, infeed, deviceGroup);
		}

		foreach (var contactor in results.Contactors)
		{
			// OrderCount copies are created per contactor, so a count of 2 adds two identical main
			// contactors and a count of zero adds none.
			for (var i = 0; i < contactor.OrderCount; i++)
			{
				CreateContactor(contactor, deviceGroup, FeederRole.MainContactor, feederUl, infeed);
			}
		}

		if (results.SoftStarter != null)
		{
			// The soft starter is created together with its accessories by the base helper.
			CreateSoftStarter(results.SoftStarter, results.SoftStarterAccessories, deviceGroup);
		}
		HashCalculatorForDeviceSelection.SaveConfigurationHashes(feederUl, infeed, deviceGroup);
	}

	public void DeleteDevices(IFeederUl feeder, IGraph graph)
	{
		ArgumentValidator.AssertNotNull(() => feeder);
		ArgumentValidator.AssertNotNull(() => graph);

		// ToArray takes a snapshot of the devices before removal, so the graph is not changed
		// while the group's device sequence is still being read.
		var devicesOfGroup = feeder.ControlDevicesGroup.GetDevices().ToArray();
		graph.Remove(devicesOfGroup);
	}

	/// <summary>
	/// Adds the limiter in the short circuit limiter role; its locks come from the circuit breaker
	/// properties, keyed by article number only.
	/// </summary>
	private void CreateLimiter(
		ComplementedMlfb complementedMlfb,
		IFeederUl feeder,
		IInfeedUl infeed,
		IGroup controlDevicesGroup
	)
	{
		var device = CreateDevice(
			complementedMlfb.DeviceType,
			"ProjectDeviceName_CircuitBreakerLimiter",
			complementedMlfb.ArticleMlfb,
			controlDevicesGroup
		);

		SetDeviceProperties(
			device,
			complementedMlfb,
			FeederRole.ShortCircuitLimiter,
			FeederDeviceType.ShortCircuitProtection
		);

		var propertyLocks = m_CircuitBreakerProperties.GetProperties(feeder, infeed, complementedMlfb.ArticleMlfb);

		SetPropertyLocks(propertyLocks);
	}

	private void CreateContactors(
		ComplementedMlfb complementedMlfb,
		IFeederUl feeder,
		IInfeedUl infeed,
		IGroup writer
	)
	{
		// Locks are computed once and shared by both contactors of a star-delta start.
		var propertyLocks = m_ContactorProperties.GetProperties(feeder, infeed, complementedMlfb);

		CreateContactor(complementedMlfb, writer, propertyLocks, FeederRole.MainContactor);

		// Only star-delta adds a second contactor, also in the main contactor role; every other
		// start type gets one.
		if (feeder.StartType != StartType.StarDelta)
		{
			return;
		}

		CreateContactor(complementedMlfb, writer, propertyLocks, FeederRole.MainContactor);
	}

	private void CreateContactor(ComplementedMlfb complementedMlfb, IGroup writer, System.Collections.Generic.IEnumerable<ConfiguratorProperty> propertyLocks, FeederRole feederRole)
	{
		var device = CreateDevice(
			complementedMlfb.DeviceType,
			"ProjectDeviceName_Contactor",
			complementedMlfb.ArticleMlfb,
			writer
		);

		SetDeviceProperties(
			device,
			complementedMlfb,
			feederRole,
			FeederDeviceType.SemiconductorContactor
		);

		SetPropertyLocks(propertyLocks);
	}

	private void CreateOverloadProtection(
		ComplementedMlfb complementedMlfb,
		IFeederUl feeder,
		IInfeedUl infeed,
		IGroup controlDevicesGroup
	)
	{
		// Additional articles are inserted ahead of the main one: with additional A, B and main M
		// the list is A, B, M.
		var articleMlfbs = new System.Collections.Generic.List<string> { complementedMlfb.ArticleMlfb };
		if (complementedMlfb.AdditionalMlfbs != null)
		{
			articleMlfbs.InsertRange(0, complementedMlfb.AdditionalMlfbs);
		}

		// The name comes from the base helper, based on the selected article.
		var name = GetOverloadRelayName(complementedMlfb);
		var device = CreateDevice(complementedMlfb.DeviceType, name, articleMlfbs, controlDevicesGroup);

		SetDeviceProperties(
			device,
			complementedMlfb,
			FeederRole.OverloadRelay,
			FeederDeviceType.Switching
		);

		var propertyLocks = m_OverloadRelayProperties.GetProperties(feeder, infeed, complementedMlfb);
		SetPropertyLocks(propertyLocks);
	}

	/// <summary>
	/// Soft starter variant: a null component is ignored, the article number alone drives the
	/// locks, and the role is passed as its string name.
	/// </summary>
	private void CreateContactor(
		ISoftStarterFeederComponent deviceDetails,
		IGroup writer,
		FeederRole feederRole,
		IFeederUl feeder,
		IInfeedUl infeed
	)
	{
		if (deviceDetails == null)
		{
			return;
		}

		var device = CreateDevice(
			deviceDetails.DeviceType,
			"ProjectDeviceName_Contactor",
			deviceDetails.ArticleNumber,
			writer
		);

		var propertyLocks = m_ContactorProperties.GetProperties(feeder, infeed, deviceDetails.ArticleNumber);

		SetDeviceProperties(
			device,
			deviceDetails.ArticleNumber,
			feederRole.ToString(),
			FeederDeviceType.SemiconductorContactor
		);

		SetPropertyLocks(propertyLocks);
	}
}
