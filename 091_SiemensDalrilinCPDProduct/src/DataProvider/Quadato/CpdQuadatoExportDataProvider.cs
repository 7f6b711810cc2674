/*
 * Entry point for the Quadato export, routing each query by object kind to sub-providers supplied
 * through Initialize. Devices and articles go to the device-in-feeder provider. Extensible groups
 * are tested as infeed, then feeder, then load feeder, and the first match decides. Interfaces,
 * ports, accessories and unmatched groups get a null value of unit Number. Initialize has to run
 * before any delegating overload is called, since the sub-provider properties stay null until
 * then.
 */
using Cyravex.Plugin;
using Cyravex.Plugin.TstEcad;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder;
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Product.DataProvider.Quadato
{
    public class CpdQuadatoExportDataProvider : IQuadatoExportDataProvider
    {
        private readonly static ValueWithUnit m_NullValue = ValueWithUnit.CreateNull(Unit.Number);

        public InfeedGroupQuadatoExportDataProvider InfeedGroupProvider { get; private set; }
        public ControlDevicesGroupQuadatoExportDataProvider ControlDevicesGroupProvider { get; private set; }
        public DeviceInFeederQuadatoExportProvider DeviceInFeederProvider { get; private set; }
        public LoadFeederGroupQuadatoExportDataProvider LoadFeederGroupQuadatoProvider { get; private set; }
        /// <summary>
        /// Set only by Initialize; none of the Provide overloads check it.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Read by ControlDevicesGroupQuadatoExportDataProvider, which returns no value for feeders
        /// whose load type is not listed here.
        /// </summary>
        public static IReadOnlyList<CpdElectricalLoadType> SupportedLoadTypes { get; } =
        [
            CpdElectricalLoadType.MotorDirectlySwitched
        ];

        /// <summary>
        /// The first argument, despite its parameter name, becomes InfeedGroupProvider. Calling
        /// this again replaces all four sub-providers.
        /// </summary>
        public void Initialize(InfeedGroupQuadatoExportDataProvider loadFeederGroupProvider, ControlDevicesGroupQuadatoExportDataProvider controlDevicesGroupProvider, DeviceInFeederQuadatoExportProvider deviceInFeederProvider, LoadFeederGroupQuadatoExportDataProvider loadFeederGroupQuadatoProvider)
        {
            InfeedGroupProvider = loadFeederGroupProvider;
            ControlDevicesGroupProvider = controlDevicesGroupProvider;
            DeviceInFeederProvider = deviceInFeederProvider;
            LoadFeederGroupQuadatoProvider = loadFeederGroupQuadatoProvider;
            IsInitialized = true;
        }

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyDevice forDevice) => DeviceInFeederProvider.Provide(property, forDevice);

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyArticle forArticle) => DeviceInFeederProvider.Provide(property, forArticle);

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkInterface forInterface) => m_NullValue;

        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyNetworkPort forPort) => m_NullValue;

        /// <summary>
        /// Feeder groups go to the control-devices provider, which then reads data from the parent
        /// load feeder group.
        /// </summary>
        public ValueWithUnit Provide(EcadExportProperty property, IReadOnlyExtensibleGroup extensibleGroup)
        {
            if (extensibleGroup.IsInfeedAnyStandardGroup())
                return InfeedGroupProvider.Provide(property, extensibleGroup);
            if (extensibleGroup.IsFeederAnyStandardGroup())
                return ControlDevicesGroupProvider.Provide(property, extensibleGroup);
            if (extensibleGroup.IsLoadFeederAnyStandardGroup())
                return LoadFeederGroupQuadatoProvider.Provide(property, extensibleGroup);
            return m_NullValue;
        }
        public static ValueWithUnit Provide(EcadExportProperty property, IReadOnlyAccessory forArticle) => m_NullValue;
    }
}
