/*
 * Sets a motion-enabled device's SynchronizationAxisNumber to 1 when it is present but below 1 and
 * the device has a positive cam disc count. A device is skipped if none of the four cam disc point
 * or segment properties has a value. When marks the rule done, and Then does the per-device work.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.MotionControl;
using Cyravex.SelectionTool.Business.Rules.Base;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.GeneralInitial
{
    public class AutoCompleteSynchronizationAxisNumberDevicePropertyAutoRule : BaseMotionControlAutoRule
    {
        public override void Then()
        {
            base.Then();

            foreach (var device in GetMotionControlSupportedDevices())
            {
                var deviceMotionAnalyzer = new MotionControlDeviceAnalyzer();
                if (deviceMotionAnalyzer.IsMotionEnabled(device))
                {
                    var camDisc1000PointsNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamDisc1000PointsNumber);
                    var camDisc10000PointsNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamDisc10000PointsNumber);
                    var camDisc600PointsNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamDisc600SegmentsNumber);
                    var camDisc6000PointsNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.CamDisc6000SegmentsNumber);
                    var worldMlfbList = new List<int?> { camDisc1000PointsNumber, camDisc10000PointsNumber, camDisc600PointsNumber, camDisc6000PointsNumber };
                    if (worldMlfbList.All(cd => cd == null))
                        continue;

                    var synchronizationAxisNumber = device.GetKeyValueAsInt(DeviceTypePropertyIdentifier.SynchronizationAxisNumber);
                    // A device without the axis property is left untouched. A present value of 0
                    // or less is a candidate for correction.
                    if (synchronizationAxisNumber < 1 && synchronizationAxisNumber != null)
                    {
                        // Sum ignores null entries. For example, {null, 2, null, 0} sums to 2 and
                        // the axis number is set to 1, while all zeros sum to 0 and leave the
                        // value unchanged.
                        if(worldMlfbList.Sum() > 0)
                            device[DeviceTypePropertyIdentifier.SynchronizationAxisNumber] = 1;

                    }
                }
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            MarkAsDone<AutoCompleteSynchronizationAxisNumberDevicePropertyAutoRule>();
            return true;
        }
    }
}
