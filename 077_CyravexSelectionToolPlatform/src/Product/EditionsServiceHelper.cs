/*
 * Filters catalog data for the current edition. In Use mode, each method asks the editions service
 * for its hidden lists once per call and returns a lazy Where over the input. Items are therefore
 * tested only when the result is enumerated, and each enumeration repeats the Contains checks but
 * not the service call. The methods match on different values: groups and device families by Name,
 * catalog items by Mlfb and Id, and plain strings as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services.Editions;

namespace Cyravex.SelectionTool.Platform.Product
{
    /// <summary>
    /// Edition filters for catalog data; each one returns its input unchanged in None mode and
    /// removes hidden entries in Use mode.
    /// </summary>
    public static class EditionsServiceHelper
    {
        public static IEnumerable<IBusinessObject> ApplyEditionsFilterForGroups(IEnumerable<IBusinessObject> businessObjects,
            EditionsFilterMode editionsFilterMode, IEditionsService editionsService)
        {
            switch (editionsFilterMode)
            {
                case EditionsFilterMode.None:
                    return businessObjects;
                case EditionsFilterMode.Use:
                    {
                        // A group is hidden when its Name appears in the hidden device types. For
                        // example, a group named "X" is removed if "X" is in that list.
                        var hiddenDeviceTypes = editionsService.GetHiddenDeviceTypes();
                        return businessObjects.Where(businessObject => !hiddenDeviceTypes.Contains(businessObject.Name));
                    }
                default:
                    // Any mode other than None or Use throws, so a new mode needs a case in every
                    // method here.
                    throw new NotImplementedException();
            }
        }

        public static IEnumerable<CatalogItem> ApplyEditionsFilterForCatalogItem(IEnumerable<CatalogItem> catalogItems,
            EditionsFilterMode editionsFilterMode, IEditionsService editionsService)
        {
            switch (editionsFilterMode)
            {
                case EditionsFilterMode.None:
                    return catalogItems;
                case EditionsFilterMode.Use:
                    {
                        var hiddenMlfbs = editionsService.GetHiddenMlfbs();
                        var hiddenDeviceTypes = editionsService.GetHiddenDeviceTypes();
                        // An item is kept only if its Mlfb is not a hidden article and its Id is
                        // not a hidden device type. A hit in either list removes it.
                        return catalogItems.Where(
                            catalogItem => !hiddenMlfbs.Contains(catalogItem.Mlfb) && !hiddenDeviceTypes.Contains(catalogItem.Id));
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        public static IEnumerable<DeviceFamily> ApplyEditionsFilterForDeviceFamily(IEnumerable<DeviceFamily> deviceFamilys, EditionsFilterMode editionsFilterMode, IEditionsService editionsService)
        {
            switch (editionsFilterMode)
            {
                case EditionsFilterMode.None:
                    return deviceFamilys;
                case EditionsFilterMode.Use:
                    {
                        var hiddenDeviceTypes = editionsService.GetHiddenDeviceTypes();
                        // The family's Name is compared against the hidden device type list, since
                        // there is no separate list of families.
                        return deviceFamilys.Where(deviceFamily => !hiddenDeviceTypes.Contains(deviceFamily.Name));
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        public static IEnumerable<string> ApplyEditionsFilterForDeviceType(IEnumerable<string> deviceTypeIds, EditionsFilterMode editionsFilterMode, IEditionsService editionsService)
        {
            switch (editionsFilterMode)
            {
                case EditionsFilterMode.None:
                    return deviceTypeIds;
                case EditionsFilterMode.Use:
                    {
                        var hiddenDeviceTypes = editionsService.GetHiddenDeviceTypes();
                        // Ids are compared exactly as given, with the default string equality of
                        // the returned collection.
                        return deviceTypeIds.Where(deviceType => !hiddenDeviceTypes.Contains(deviceType));
                    }
                default:
                    throw new NotImplementedException();
            }
        }

        public static IEnumerable<string> ApplyEditionsFilterForMlfb(IEnumerable<string> mlfbs, EditionsFilterMode editionsFilterMode, IEditionsService editionsService)
        {
            switch (editionsFilterMode)
            {
                case EditionsFilterMode.None:
                    return mlfbs;
                case EditionsFilterMode.Use:
                    {
                        var hiddenMlfbs = editionsService.GetHiddenMlfbs();
                        // Unlike the catalog item filter, this one uses only the hidden article
                        // list and ignores hidden device types.
                        return mlfbs.Where(mlfb => !hiddenMlfbs.Contains(mlfb));
                    }
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
