/*
 * Describes the constant-load device type to the plugin host: its display texts, tree permissions
 * and the two program modules shown for it. One shared instance is created lazily by GetInstance.
 * SetModules, NameService and Resolver are filled in from outside, and Resolver must be set before
 * any text or permission is requested. This type never creates devices itself; LoadAdapter builds
 * constant-load devices through ConstantLoadDeviceFactory.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types.Extensions;

using System;
using System.Collections.Generic;
using System.Globalization;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Load.DomainModel.MechanicalSystems;

namespace Desktop.Load.PlugIn.Types;

public class ConstantLoadDeviceType : PluginDeviceType
{
	private ProgramModule _configurationModule;

	private PluginModule _devicePropertiesWithContent;

	private static ConstantLoadDeviceType _Instance;

	public static readonly Guid SizerDeviceTypeId = Guids4Plugin.ConstantLoadDeviceTypeId;

	protected override Guid PluginDeviceTypeId { get; } = Guids4Plugin.ConstantLoadDeviceTypeId;

	public ConstantLoadDeviceType()
	{
	}

	/// <summary>
	/// Must run before ProgramModules is enumerated, or the enumeration yields null entries.
	/// </summary>
	public void SetModules(ProgramModule configurationModule, PluginModule devicePropertiesWithContent)
	{
		_configurationModule = configurationModule;
		_devicePropertiesWithContent = devicePropertiesWithContent;
	}

	public INameService NameService { get; set; }

	public IInstanceProvider Resolver { get; set; }

	/// <summary>
	/// Returns the same instance on every call after the first, but the public constructor still
	/// allows separate instances.
	/// </summary>
	public static ConstantLoadDeviceType GetInstance()
	{
		return _Instance ?? (_Instance = new ConstantLoadDeviceType());
	}

	public override PluginDeviceFactory CreateDeviceFactory()
	{
		throw new NotImplementedException("SIZER device should not be created by TST directly!");
	}

	public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
	{
		return null;
	}

	/// <summary>
	/// Permissions are computed per device, using the mechanical systems loader taken from
	/// Resolver.
	/// </summary>
	public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
	{
		return new LoadDevicePermission(
			device,
			Resolver.Resolve<IMechanicalSystemsLoader>());
	}

	/// <summary>
	/// The short text and the full text use the same translation key, so they are identical.
	/// </summary>
	public override string GetShortText(CultureInfo culture)
	{
		return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_ConstantLoad", culture, true);
	}

	public override string GetText(CultureInfo culture)
	{
		return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_ConstantLoad", culture, true);
	}

	/// <summary>
	/// Yields the device-properties module first and the configuration module second, in that
	/// order.
	/// </summary>
	public override IEnumerable<ProgramModule> ProgramModules
	{
		get
		{
			yield return _devicePropertiesWithContent;
			yield return _configurationModule;
		}
	}

	public override object Graphic => null;

	public override object Thumbnail => null;
}
