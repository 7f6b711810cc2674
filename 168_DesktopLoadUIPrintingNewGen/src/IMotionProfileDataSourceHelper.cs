/*
 * Declares what a per-axis motion profile print helper supplies: string-keyed chart entries that
 * pair a string with bytes, and table rows, both built from a profile and an axis, plus a
 * calculated motion profile result and DirectionType display text.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Load.ApplicationServices.MotionProfile.SS_CalculateMotionProfile;
using Shared.Common.DomainModel.Commons.Printing.MeasurementPoints;

namespace Desktop.Load.UI.PrintingNewGen
{
    public interface IMotionProfileDataSourceHelper
    {
        Dictionary<string, (string, byte[])> GetAllChart(IReadOnlyMotionProfile motionProfile, IReadOnlyAxis axis);

        CalculateMotionProfileResult GetCalculatedMotionProfile();

        List<MotionProfileTableData> GetMotionProfileTableData(IReadOnlyMotionProfile motionProfile, IReadOnlyAxis axis);

        string FormatTypeText(DirectionType type);
    }
}
