using System;
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    /// <summary>
    /// Defines the <see cref="PowerSupply24VDeviceType" />
    /// </summary>
    public class PowerSupply24VDeviceType : PluginDeviceType
    {
        /// <summary>
        /// The SizerDeviceTypeId of the device created by SIZER
        /// </summary>
        public static readonly Guid SizerDeviceTypeId = Guids4Plugin.PowerSupply24VDeviceTypeId;

        /// <summary>
        /// Single shared instance. It is created on the first GetInstance call and never replaced.
        /// </summary>
        private static PowerSupply24VDeviceType _instance;

        /// <summary>
        /// Gets or sets the name service.
        /// </summary>
        public INameService NameService { get; set; }
        
        /// <summary>
        /// Resolves registered services.
        /// </summary>
        public IInstanceProvider Resolver { get; set; }

        /// <summary>
        /// Gets the device graphic
        /// </summary>
        public override object Graphic => null;

        /// <summary>
        /// Gets the device thumbnail
        /// </summary>
        public override object Thumbnail => null;

        /// <summary>
        /// Gets an <see cref="IEnumerable{T}" /> of ProgramModules.
        /// </summary>
        public override IEnumerable<ProgramModule> ProgramModules => Array.Empty<ProgramModule>();

        /// <summary>
        /// Gets the PluginDeviceTypeId
        /// </summary>
        protected override Guid PluginDeviceTypeId => SizerDeviceTypeId;

        /// <summary>
        /// Prevents a default instance of the <see cref="PowerSupply24VDeviceType" /> class from being created.
        /// </summary>
        private PowerSupply24VDeviceType()
        {
        }

        /// <summary>
        /// The CreateDeviceFactory
        /// </summary>
        /// <returns>The <see cref="PluginDeviceFactory"/></returns>
        public override PluginDeviceFactory CreateDeviceFactory()
        {
            // Always throws, so any path that asks this type for a device factory fails.
            throw new NotImplementedException("SIZER device should not be created by TST directly!");
        }

        /// <summary>
        /// The ElectricalDataProvider
        /// </summary>
        /// <param name="services">The services<see cref="IServiceContainer"/></param>
        /// <returns>The <see cref="IElectricalDataProvider"/></returns>
        public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
        {
            // Callers must accept a null provider from this type.
            return null;
        }

        /// <summary>
        /// The GetShortText
        /// </summary>
        /// <param name="culture">The culture<see cref="CultureInfo"/></param>
        /// <returns>The <see cref="string"/></returns>
        public override string GetShortText(CultureInfo culture)
        {
            // Empty text for every culture, so nothing readable is shown for this type.
            return "";
        }

        /// <summary>
        /// The GetText
        /// </summary>
        /// <param name="culture">The culture<see cref="CultureInfo"/></param>
        /// <returns>The <see cref="string"/></returns>
        public override string GetText(CultureInfo culture)
        {
            return "";
        }

        /// <summary>
        /// The GetInstance
        /// </summary>
        /// <returns>The <see cref="PowerSupply24VDeviceType"/></returns>
        public static PowerSupply24VDeviceType GetInstance()
        {
            // The constructor is private, so this is the only way to get an instance, and every
            // call returns the same object.
            return _instance ??= new PowerSupply24VDeviceType();
        }
    }
}
