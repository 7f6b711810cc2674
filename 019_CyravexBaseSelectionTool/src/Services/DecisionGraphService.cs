/*
 * Concrete graph service that uses the Id of a catalog item or device family as the key for its
 * filter settings. It owns one FilterSettings instance, created with the object.
 */
using System;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.SelectionTool.Services
{
    public class DecisionGraphService : DecisionGraphServiceBase
    {
        public override Func<ICatalogItem, string> CatalogItemIdSelector => catalogItem => catalogItem.Id;

        public override Func<DeviceFamily, string> DeviceFamilyIdSelector => deviceFamily => deviceFamily.Id;

        public FilterSettings FilterSettings { get; } = new FilterSettings();
    }
}
