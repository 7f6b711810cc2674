/*
 * Pairs a device type with the property grid container holding its accessory settings, forming one
 * row of choices in the import dialog. Both values are set only by the constructor and cannot be
 * changed from outside.
 */
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Modules.HwConfigAccessoryImport.ViewModel
{
    public class AccessoryChoiceViewModel : ViewModelBase
    {
        #region Public Constructors

        public AccessoryChoiceViewModel(string deviceType, PropertyGridKeyValueContainerNotificationObject settings)
        {
            Settings = settings;
            DeviceType = deviceType;
        }

        #endregion Public Constructors

        #region Public Properties

        public string DeviceType { get; private set; }

        public PropertyGridKeyValueContainerNotificationObject Settings { get; private set; }

        #endregion Public Properties
    }
}
