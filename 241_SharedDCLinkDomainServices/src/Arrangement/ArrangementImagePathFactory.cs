/*
 * Maps an arrangement item to the resource path of the XAML image that draws it, and picks cable
 * images for the left or right side of an item. GetImagePathForRackItem switches on the item's
 * main type and hands off to private helpers. These build the path from a base location, a family
 * segment (Single, Multi.S120, Multi.S220 or Accessories) and, in most cases, a name made from the
 * item's width and height scaled by MULTIPLIER. Closed forms are built first, and an opened form
 * is made by swapping "Closed" for "Opened". The class keeps no state, so calls can come in any
 * order.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Shared.DCLink.DomainServices.Arrangement
{
    public static class ArrangementImagePathFactory
    {
        /// <summary>
        /// These are the tokens that GetImagePathForRackItem and ToOpened swap. A path without
        /// CLOSED has no opened form and comes back unchanged.
        /// </summary>
        private const string CLOSED = "Closed";
        private const string OPENED = "Opened";
        /// <summary>
        /// Width and Height are multiplied by this before they go into file names, so the names
        /// carry the scaled numbers rather than the raw dimensions.
        /// </summary>
        private const int MULTIPLIER = 1000;

        /// <summary>
        /// Only the capacitor and control supply helpers use this prefix. The other helpers repeat
        /// the same text as literals, so a change here must also be made there.
        /// </summary>
        private const string BasePath = @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink";

        /// <summary>
        /// Returns an empty string for a null item or for a main type not listed below. Otherwise
        /// it returns the closed path, or the opened form when isOpened is true.
        /// </summary>
        public static string GetImagePathForRackItem(ArrangementItem? item, bool isOpened)
        {
            if (item == null)
            {
                return string.Empty;
            }

            string imagePath = string.Empty;

            switch (item.TypeInfo.MainType)
            {
                case ArrangementItemType.FrequencyConverter:
                    imagePath = GetImageForSingleAxis(item.FrameSize);
                    break;
                case ArrangementItemType.LineModule:
                case ArrangementItemType.MotorModule:
                case ArrangementItemType.BrakingModule:
                case ArrangementItemType.ActiveInterfaceModule:
                case ArrangementItemType.BasicLineFilter:
                    imagePath = GetImageForMultiAxis(item);
                    break;
                case ArrangementItemType.Splitter:
                case ArrangementItemType.Clearance:
                    imagePath = GetImageForAccessories(item);
                    break;
                case ArrangementItemType.ControlSupplyModule:
                    imagePath = GetImageForCsm(item);
                    break;
                case ArrangementItemType.CapacitorModule:
                    imagePath = GetImageForCapacitorModule(item);
                    break;
                default:
                    return string.Empty;
            }

            // Replace changes every occurrence. ClearanceJumperClosed.xaml becomes
            // ClearanceJumperOpened.xaml, but Chassis, Combi, AIM, BLF, single-axis and plain
            // clearance paths have no Closed token and stay the same.
            if (isOpened)
            {
                imagePath = imagePath.Replace(CLOSED, OPENED);
            }

            return imagePath;
        }

        public static string ToOpened(string path)
        {
            return path.Replace(CLOSED, OPENED);
        }

        private static string GetImageForCapacitorModule(ArrangementItem item)
        {
            return $@"{BasePath}.Multi.CapacitorModule.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
        }

        private static string GetImageForCsm(ArrangementItem item)
        {
            return $@"{BasePath}.Multi.Csm.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
        }

        /// <summary>
        /// Any alignment other than Left gets the right-hand images. A Clearance item with a Jumper
        /// subtype gets the cable image, and any other Clearance gets the splitter image. A null
        /// item or a non-Clearance item gets the plain cable image.
        /// </summary>
        public static string GetImagePathForCable(ArrangementItem? item, CableAlignment alignment)
        {
            if (alignment == CableAlignment.Left)
            {
                if (item != null)
                {
                    return item.TypeInfo.MainType == ArrangementItemType.Clearance
                               ? item.TypeInfo.SubType is ClearanceType.Jumper
                                     ? @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisLeftCable.xaml"
                                     : @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisLeftSplitter.xaml"
                               : @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisLeftCable.xaml";
                }
                else
                {
                    return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisLeftCable.xaml";
                }
            }

            if (item != null)
            {
                return item.TypeInfo.MainType == ArrangementItemType.Clearance ?  item.TypeInfo.SubType is ClearanceType.Jumper 
                           ? @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisRightCable.xaml" 
                           : @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisRightSplitter.xaml"
                           : @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisRightCable.xaml";
            }
            else
            {
                return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisRightCable.xaml";
            }
        }

        /// <summary>
        /// A Splitter always maps to the right splitter image. A Clearance with a Jumper subtype
        /// gets the jumper image. Every other subtype, including null or a value that is not a
        /// ClearanceType, falls back to the plain clearance image.
        /// </summary>
        private static string GetImageForAccessories(ArrangementItem item)
        {
            if (item.TypeInfo.MainType == ArrangementItemType.Splitter)
            {
                return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.MultiAxisRightSplitter.xaml";
            }

            if (item.TypeInfo.SubType is ClearanceType type)
            {
                if (type == ClearanceType.Jumper)
                {
                    return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.ClearanceJumperClosed.xaml";
                }
            }

            return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Accessories.Clearance.xaml";
        }

        /// <summary>
        /// S220 items use the S220 branch unless IsAimOrBlf returns true for their main type. Items
        /// with no series, any other series, or excluded by IsAimOrBlf use the S120 branch.
        /// </summary>
        private static string GetImageForMultiAxis(ArrangementItem item)
        {
            if (item.TypeInfo.SeriesType.HasValue
             && item.TypeInfo.SeriesType.Value == SeriesType.S220
             && !item.TypeInfo.MainType.IsAimOrBlf())
            {
                return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Multi.S220" + GetImageForS220(item);
            }

            return @"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Multi.S120" + GetImageForS120(item);
        }

        /// <summary>
        /// Line modules get an SLM name and motor modules get an MM name. Any other type gets a
        /// bare width_height name directly under the S220 segment.
        /// </summary>
        private static string GetImageForS220(ArrangementItem item)
        {
            if (item.TypeInfo.MainType.IsLineModule())
            {
                return $".SLM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
            }

            // Only when the scaled width is exactly 100 is the rated current added as a third name
            // part. Two such modules of equal size but different current then map to different
            // files.
            if (item.TypeInfo.MainType.IsMotorModule())
            {
                return item.Dimensions.Width * MULTIPLIER == 100
                           ? $".MM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_{item.ElectricalData.RatedCurrent}_Closed.xaml"
                           : $".MM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
            }

            return $".{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
        }

        /// <summary>
        /// Unknown construction is treated as Booksize. Chassis and Combi names have no Closed
        /// suffix, so they have no opened form.
        /// </summary>
        private static string GetImageForS120(ArrangementItem item)
        {
            TypeOfConstruction typeOfConstruction = item.TypeInfo.TypeOfConstruction;
            switch (typeOfConstruction)
            {
                case TypeOfConstruction.Booksize:
                case TypeOfConstruction.BooksizeCompact:
                case TypeOfConstruction.Unknown:
                    return ".Booksize" + GetImageForBooksize(item);
                case TypeOfConstruction.Chassis:
                case TypeOfConstruction.Chassis_2:
                    return $".Chassis.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}.xaml";
                case TypeOfConstruction.Combi:
                    return $".Combi.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}.xaml";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Braking, line and motor modules get a Closed suffix here, but AIM and BLF names do not.
        /// </summary>
        private static string GetImageForBooksize(ArrangementItem item)
        {
            switch (item.TypeInfo.MainType)
            {
                case ArrangementItemType.MotorModule:
                    return GetMotorModuleImage(item);
                case ArrangementItemType.LineModule:
                    return GetLineModuleImage(item);
                case ArrangementItemType.BrakingModule:
                    return $".BM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
                case ArrangementItemType.ActiveInterfaceModule:
                    return $".AIM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}.xaml";
                case ArrangementItemType.BasicLineFilter:
                    return $".BLF.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}.xaml";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only the Active and Smart subtypes produce a name. A missing subtype, one of another
        /// enum type, or any other LineModule value gives an empty string.
        /// </summary>
        private static string GetLineModuleImage(ArrangementItem item)
        {
            if (item.TypeInfo.SubType is LineModule type)
            {
                switch (type)
                {
                    case LineModule.Active:
                        return $".ALM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
                    case LineModule.Smart:
                        return $".SLM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
                    default:
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Single and Double subtypes map to SMM and DMM. Anything else gives an empty string.
        /// </summary>
        private static string GetMotorModuleImage(ArrangementItem item)
        {
            if (item.TypeInfo.SubType is MotorModuleType type)
            {
                switch (type)
                {
                    case MotorModuleType.Single:
                        return $".SMM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
                    case MotorModuleType.Double:
                        return $".DMM.{item.Dimensions.Width * MULTIPLIER}_{item.Dimensions.Height * MULTIPLIER}_Closed.xaml";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The frame size is inserted as the file name exactly as given, with no scaling and no
        /// Closed suffix.
        /// </summary>
        private static string GetImageForSingleAxis(string frameSize)
        {
            return $@"Siemens.Sizer.Desktop.Common.Infrastructure.UIResources\XamlImages.DcLink.Single.{frameSize}.xaml";
        }
    }
}
