/*
 * Exposes the DC link's line-side settings: supply system, line and DC link voltages, fluctuation
 * flag and calculated minimum undervoltage. It also exposes the cooling method, line module type,
 * validation result and assigned axes, with AssignmentChanged signalling updates.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.Enums;

namespace Desktop.DCLink.UI.Backend
{
    public interface IDCLinkController : IController
    {
        event EventHandler AssignmentChanged;

        StandardSupplySystem SupplySystem { get; }
        double? CalculatedMinUndervoltage { get; }
        double? LineVoltage { get; }
        bool? FluctuationEnabled { get; }
        double? DcLinkVoltage { get;  }
        CoolingMethod CoolingMethod { get; }
        LineModule LineModuleType { get; }
        ValidationResult ValidationResult { get; }
        IEnumerable<ConnectedAxesUI> AssignedAxes { get; }

        int GetNumberOfAssignedAxes();
    }
}
