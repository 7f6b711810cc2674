/*
 * Yields a fixed set of system property keys: creation and last write time, id, device type id,
 * order number, and the networking placement, position and visibility values. The keys are
 * produced lazily.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.File
{
    public class PropertiesBlackList
    {
        /// <summary>
        /// Static and built from an iterator, so each enumeration yields the same ten keys again in
        /// the same order.
        /// </summary>
        public static IEnumerable<string> PropertyKeys
        {
            get
            {
                yield return SystemPropertyNames.CreationTime;
                yield return SystemPropertyNames.DeviceTypeId;
                yield return SystemPropertyNames.Id;
                yield return SystemPropertyNames.LastWriteTime;
                yield return SystemPropertyNames.Mlfb;
                yield return SystemPropertyNames.NetworkingPlacement;
                yield return SystemPropertyNames.NetworkingPositionX;
                yield return SystemPropertyNames.NetworkingPositionY;
                yield return SystemPropertyNames.NetworkingPositionZ;
                yield return SystemPropertyNames.NetworkingVisibility;
            }
        }
    }
}
