/*
 * Lists the accepted source device type names as a fixed sequence of four strings; each
 * enumeration restarts the iterator and yields them in the same order.
 */
using System.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model
{
    public static class PossibleDeviceTypes
    {
        public static IEnumerable<string> PossibleSourceDeviceTypes
        {
            get
            {
                yield return "S7_300";
                yield return "S7_400";
                yield return "ET200_S";
                yield return "ET200_M";
            }
        }
    }
}
