/*
 * Jumps from an axis in the project tree to its cable-connection module. The command is shown only
 * when the axis has something to connect. That means a frequency converter or motor module with a
 * base-type order number or data id, a drive-system inverter container holding a primary article,
 * or any line-module combi-axis assignment connection. Execution ignores its parameter and always
 * navigates the axis given at construction.
 */
using Desktop.Common.PlugIn.Types;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons;
using System.Linq;

namespace Desktop.Axis.PlugIn.Types.Commands
{
    internal sealed class NavigateToCablesCommand : ProjectTreeCommandBase
    {
        private readonly ISizerModuleResolver _moduleResolver;
        private readonly INavigationService _navigationService;
        private readonly IReadOnlyExtensibleGroup _axis;

        /// <summary>
        /// Property names for the base type; the order number is read first, and the data id is
        /// read only when the order number property is null.
        /// </summary>
        private const string OrderNumber_Basetype = "OrdNmb_Basetype";
        private const string DataIdBasetype = "DataId_Basetype";


        public NavigateToCablesCommand(ISizerModuleResolver moduleResolver, INavigationService navigationService, IReadOnlyExtensibleGroup axis)
        {
            _moduleResolver = moduleResolver;
            _navigationService = navigationService;
            _axis = axis;
        }

        protected override string IconResourceName => "GoToIcon";
        public override string TextId => "ID_NavigateToCables";
        public override bool IsVisible(IReadOnlyExtensibleGroup group)
        {
            IReadOnlyDevice drive = group.GetDeviceOfTypeInAxis(FrequencyConverterDeviceType.SizerDeviceTypeId);
            IReadOnlyDevice motorModule = group.GetDeviceOfTypeInAxis(MotorModuleDeviceType.SizerDeviceTypeId);
            IReadOnlyDevice driveSystem = group.GetDeviceOfTypeInAxis(DriveSystemDeviceType.SizerDeviceTypeId);
            bool combiConnection = group.GetLogicalConnections(LogicalConnectionGuids.LineModuleCombiAxisAssignmentConnection).Any();
            
            return HasBaseType(drive) || HasBaseType(motorModule) || HasDriveSystemInverter(driveSystem) || combiConnection;
        }

        private static bool HasBaseType(IReadOnlyDevice device)
        {
            // The ?? operator falls back only on null. For example, an order number of "" with a
            // data id of "X" gives "", which IsNullOrEmpty rejects, so the device counts as having
            // no base type.
            return device != null && !string.IsNullOrEmpty(device.GetProperty(OrderNumber_Basetype) ?? device.GetProperty(DataIdBasetype));
        }

        private static bool HasDriveSystemInverter(IReadOnlyDevice device)
        {
            // Only the first container whose type is "Inverter" is examined. A missing device,
            // container or article list gives false, as does having no article whose
            // isPrimaryArticle property is "1".
            return device?.GetContainers().FirstOrDefault(x => x.ContainerType == "Inverter")
                ?.GetArticles()?.Any(x => x.GetProperty("isPrimaryArticle") == "1") ?? false;
        }

        protected override void OnCommandExecute(object obj)
        {
            // The command parameter is not used; the target is always the axis passed to the
            // constructor.
            _navigationService.Navigate(_axis, _moduleResolver.ResolveAxisCableConnectionModule());
        }
    }
}
