/*
 * Groups the axes shown together and takes drive and module type from the first axis. Null or
 * empty input gives the enum default for DriveType and Single for MotorModuleType.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.UI.Backend.Models;

public class ConnectedAxesUI
{
    public IEnumerable<AxisInformationUI> AxesInformationUi { get; }

    public AxisDriveType DriveType => AxesInformationUi?.FirstOrDefault()?.DriveType ?? default;

    public MotorModuleType MotorModuleType => AxesInformationUi?.FirstOrDefault()?.MotorModuleType ?? MotorModuleType.Single;

    public ConnectedAxesUI(IEnumerable<AxisInformationUI> axesInformationUi)
    {
        AxesInformationUi = axesInformationUi;
    }
}
