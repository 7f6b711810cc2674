using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainModel.GroupDrive;

/// <summary>
/// Input of the group drive limits validation pipeline: the limits of the selected motor series, the number of motors
/// of the group drive and the converter mounting of the portfolio.
/// </summary>
public sealed record GroupDriveLimitsValidationPipeInput(GroupDriveLimits? Limits, int NumberOfMotors, PortfolioFcMounting PortfolioFcMounting);
