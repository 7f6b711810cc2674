/*
 * Immutable value that says what to do with a cached accessory selection: reuse the cache, plug a
 * given list of article numbers, or open the configurator. Only UseSpecific carries article
 * numbers; the other two kinds get an empty list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.DeviceCreation.AccessorySelection
{
    public sealed class AccessorySelectionContextAction
    {
        public AccessorySelectionContextActionType Type { get; }
        public IReadOnlyList<string> MlfbsToPlug { get; }

        public static AccessorySelectionContextAction UseCached()
        {
            return new AccessorySelectionContextAction(AccessorySelectionContextActionType.UseCached);
        }

        public static AccessorySelectionContextAction UseSpecific(IEnumerable<string> mlfbs)
        {
            return UseSpecific(mlfbs.ToArray());
        }

        /// <summary>
        /// The params form allows a call with no arguments, which yields UseSpecific with an empty
        /// list.
        /// </summary>
        public static AccessorySelectionContextAction UseSpecific(params string[] mlfbs)
        {
            return new AccessorySelectionContextAction(mlfbs);
        }

        public static AccessorySelectionContextAction OpenConfigurator()
        {
            return new AccessorySelectionContextAction(AccessorySelectionContextActionType.OpenConfigurator);
        }


        private AccessorySelectionContextAction(AccessorySelectionContextActionType type)
        {
            Type = type;
            MlfbsToPlug = new List<string>();
        }

        /// <summary>
        /// Copies the input into a new list, so later changes to the caller's array do not reach
        /// MlfbsToPlug.
        /// </summary>
        private AccessorySelectionContextAction(IEnumerable<string> mlfbsToPlug)
        {
            MlfbsToPlug = mlfbsToPlug.ToList();
            Type = AccessorySelectionContextActionType.UseSpecific;
        }
    }
}
