/*
 * A selectable list item that can stand for a motor module with several axes, carrying its drive
 * type, module type and child axes. IdList gives the ids of all child axes, or only the item's own
 * Id when there is no ContentGroup. IsFilled is true only for a grouped item with more than one
 * child: a grouped item with two axes is filled, and one with a single axis is not.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.DataTypes;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.UI.Frontend.ViewModels
{
    public class SelectableGroupedItemWithInfo : SelectableItemWithInfo
    {
        private IEnumerable<SelectableItemWithInfo> _contentGroup;
        public IEnumerable<SelectableItemWithInfo> ContentGroup
        {
            get => _contentGroup;
            set => SetProperty(ref _contentGroup, value);
        }

        public IEnumerable<string> IdList => ContentGroup?.Select(x => x.Id) ?? new List<string> { Id };

        private AxisDriveType _driveType;

        public AxisDriveType DriveType
        {
            get => _driveType;
            set => SetProperty(ref _driveType, value);
        }

        private MotorModuleType _motorModuleType;
        public MotorModuleType MotorModuleType
        {
            get => _motorModuleType;
            set => SetProperty(ref _motorModuleType, value);
        }

        private bool _isGrouped;
        public bool IsGrouped
        {
            get => _isGrouped;
            set => SetProperty(ref _isGrouped, value);
        }

        public bool IsFilled
        {
            get
            {
                if (IsGrouped == false)
                    return false;

                return (ContentGroup?.Count() ?? 0) > 1;
            }
        }
    } 
}
