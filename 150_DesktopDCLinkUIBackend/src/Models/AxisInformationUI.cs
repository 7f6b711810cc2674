/*
 * Immutable UI record of one axis: id, label, drive type, module type and message ids, all set
 * once by the full constructor.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.UI.Backend.Models;

public class AxisInformationUI
{
    public string Id { get; }
    public string Label { get; }
    public IEnumerable<string> MessageIds { get; }
    public AxisDriveType DriveType { get; }
    public MotorModuleType MotorModuleType { get; }

    /// <summary>
    /// Leaves Id, Label and MessageIds null and both enums at their default values.
    /// </summary>
    public AxisInformationUI()
    {
    }

    public AxisInformationUI(string id, string label, AxisDriveType driveType, MotorModuleType motorModuleType, IEnumerable<string> messageIds)
    {
        Id = id;
        Label = label;
        DriveType = driveType;
        MotorModuleType = motorModuleType;
        MessageIds = messageIds;
    }
}
