using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainServices.UpdateArticles;

/// <summary>
/// Updates the articles of a drive train (geared motor): the gearbox is the device's own article,
/// the motor is updated alongside; the result carries both (<see cref="UpdatedDriveTrainDeviceArticles"/>).
/// </summary>
public class UpdateableDriveTrainArticle : UpdateableArticle
{
    public ConfigInput? MotorInput { get; }

    private UpdateableArticle MotorArticle { get; }

    public UpdateableDriveTrainArticle(ConfigInput? gearboxConfigInput, ConfigInput? motorConfigInput, string? deviceId,
        IConfigurator configurator) : base(gearboxConfigInput, deviceId, configurator, "")
    {
        MotorInput = motorConfigInput;
        MotorArticle = new UpdateableArticle(motorConfigInput, deviceId, configurator, "");
    }

    protected override (UpdatedDeviceArticles?, List<string>) CollectArticleViaKeepConfig()
    {
        // A gearbox or motor in error yields only its error list and no articles.
        var (gearboxArticles, gearboxErrors) = base.CollectArticleViaKeepConfig();
        if (gearboxArticles is null)
        {
            return (null, gearboxErrors);
        }

        var (motorArticles, motorErrors) = MotorArticle.UpdateArticle(CancellationToken);
        if (motorArticles is null)
        {
            return (null, motorErrors);
        }

        return (new UpdatedDriveTrainDeviceArticles(DeviceId, AxisName,
            gearboxArticles.OldPrimaryOrderNumber, gearboxArticles.NewPrimaryOrderNumber,
            gearboxArticles.OldSecondaryOrderNumber, gearboxArticles.NewSecondaryOrderNumber, gearboxArticles.ConfigurationConsequences,
            motorArticles.NewPrimaryOrderNumber, motorArticles.NewSecondaryOrderNumber,
            motorArticles.OldPrimaryOrderNumber, motorArticles.OldSecondaryOrderNumber, motorArticles.ConfigurationConsequences),
            new List<string>());
    }
}
