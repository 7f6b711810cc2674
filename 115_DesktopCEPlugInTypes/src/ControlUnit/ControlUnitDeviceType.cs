/*
 * Supplies a single, lazily created plugin device type for the control unit, whose display texts
 * and pictures come from a globalization service resolved through the injected Resolver. Resolver
 * must be set before Graphic, Thumbnail, GetText or GetShortText are read. Program modules are
 * handed in from outside through SetModules, and ProgramModules returns null until that call.
 */
namespace Desktop.CE.PlugIn.Types.ControlUnit
{
    #region Usings
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Cyravex.Plugin;
    using Shared;
    using Shared.Base;
    using Shared.Common.Infrastructure.Commons.InstanceProvider;
    using Shared.Common.Infrastructure.Globalization;
    using Desktop.Common.Infrastructure.Globalization;
    #endregion


    public class ControlUnitDeviceType : PluginDeviceType
	{
		public const string DeviceTypeTextId = "ID_ControlUnit";
		/// <summary>
		/// Holds the same id as DeviceTypeTextId, so GetText and GetShortText look up the same
		/// translation.
		/// </summary>
		public const string DeviceTypeShortTextId = "ID_ControlUnit";

		public static readonly Guid SizerDeviceTypeId =
			Shared.Base.GuidPool.Guids4Plugin.ControlUnitDeviceTypeId;

		public override object Graphic
		{
			get
			{
				// Invariant culture is passed, so the picture does not change with the UI culture.
				return this.Resolver.Resolve<ISizerDesktopGlobalization>()
													.GetTranslatedPicture("ID_CU_Device",
																			  CultureInfo.InvariantCulture);
			}
		}


		public override object Thumbnail
		{
			get
			{
				return this.Resolver.Resolve<ISizerDesktopGlobalization>()
													.GetTranslatedPicture("ID_icon_cu",
																			  CultureInfo.InvariantCulture);
			}
		}


		public override IEnumerable<ProgramModule> ProgramModules
		{
			get
			{
				return _modules;
			}
		}

		/// <summary>
		/// Binds the specific device type with its configuration engine variant
		/// </summary>
		protected override Guid PluginDeviceTypeId
		{
			get { return SizerDeviceTypeId; }
		}

		public IInstanceProvider Resolver { get; set; }
		public INameService NameService { get; set; }

		/// <summary>
		/// Private, so the only way to get an instance is GetInstance.
		/// </summary>
		private ControlUnitDeviceType()
		{
		}

		public override PluginDeviceFactory CreateDeviceFactory()
		{
			// Creating this device through the type's factory is not supported, and every call
			// throws.
			throw new NotImplementedException("SIZER device should not be created by TST directly!");
		}

		public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
		{
			//ControlUnit does not provide information on the power draw of the device
			return null;
		}

		public override string GetShortText(CultureInfo culture)
		{
			return ((ISizerGlobalization)this.Resolver.Resolve<ISizerDesktopGlobalization>())
				.GetTranslatedText(DeviceTypeShortTextId, culture, true);
		}


		public override string GetText(CultureInfo culture)
		{
			return ((ISizerGlobalization)this.Resolver.Resolve<ISizerDesktopGlobalization>())
				.GetTranslatedText(DeviceTypeTextId, culture, true);
		}

		public static ControlUnitDeviceType GetInstance()
		{
			// The first call creates and caches the instance, and later calls return that same
			// object, so Resolver, NameService and modules set on it are shared by all callers.
			return _instance ?? (_instance = new ControlUnitDeviceType());
		}

		public void SetModules(params ProgramModule[] modules)
		{
			// Stores the array as given, replacing any earlier set.
			_modules = modules;
		}

		public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
		{
			// Returns a new permission object on each call and ignores the device argument.
			return new ControlUnitPermission();
		}

		#region Members

		private static ControlUnitDeviceType _instance;
		private IEnumerable<ProgramModule> _modules;

		#endregion
	}
}
