namespace Shared.Common.Infrastructure.Commons.ChangeListener;

/// <summary>
/// Named change notification codes the brokers register for. The axis codes are those the axis
/// change-set observer raises on the axis id; the converter code is raised on the converter id.
/// </summary>
public static class SZDomainNotifications
{
    /// <summary>A motor was created on the axis.</summary>
    public const int Axis_MotorCreated = 20001;

    /// <summary>A motor (or drive system) was removed from the axis.</summary>
    public const int Axis_MotorRemoved = 20002;

    /// <summary>A converter (frequency converter or motor module) was created on or removed from the axis.</summary>
    public const int Axis_MotorModuleFrequencyConverterCombinationCreated = 20005;

    /// <summary>The main/sub load distribution data of the axis changed.</summary>
    public const int Axis_DataForLoadDistributionMainSubChanged = 20023;

    /// <summary>The axis started or stopped using main/sub load distribution.</summary>
    public const int Axis_DataForLoadDistributionMainSubUsed = 20024;

    /// <summary>The type (selection) of the converter changed.</summary>
    public const int Converter_TypeChanged = 40003;
}
