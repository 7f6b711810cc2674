/*
 * Builds the update result for a drive-system article, where a motor and its frequency converter
 * are handled together. The base class covers the motor from the motor config input, and this
 * subclass adds the converter on top. ConverterConfiguration is set only in CallKeepConfiguration.
 * Until then, or when no converter number is found, the new converter order numbers equal the old
 * ones. The inverter mounting decides where the converter primary number comes from and which
 * converter data is reported.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;


namespace Shared.Motor.DomainServices.UpdateArticles;

public class UpdateableDriveSystemArticle : UpdateableArticle
{
    public ConfigInput? ConverterInput { get; }

    /// <summary>
    /// Property is an exception to our current properties because
    /// it is set by assigning the result of a method call. 
    /// </summary>
    private IConfiguration? ConverterConfiguration { get; set; }

    private InverterMounting InverterMounting { get; }

    /// <summary>
    /// Empty while the motor configuration is Invalid. Otherwise it is the converter number found
    /// in the motor consequences, which can be empty or null. The value is recomputed on every
    /// read.
    /// </summary>
    private string? ConverterBaseTypeOrderNumber
    {
        get
        {
            var orderNumber = "";

            if (Configuration.ResultStatus.State != ResultState.Invalid)
            {
                orderNumber = ExtractOrderNumberFromMotorConsequences();
            }

            return orderNumber;
        }
    }

    private string? ConverterPrimaryOrderNumber
    {
        get
        {
            // A motor-mounted converter takes the number derived from the motor consequences. Any
            // other mounting keeps the primary number from the converter input.
            return InverterMounting == InverterMounting.MotorMounted
                ? ConverterBaseTypeOrderNumber
                : ConverterInput?.OrderNumbers?.PrimaryOrderNumber;
        }
    }

    private List<IOrderNumberWithQuantity>? ConverterSecondaryOrderNumbers => ConverterInput?.OrderNumbers?.SecondaryOrderNumbers;

    /// <summary>
    /// The motor input goes to the base class, and the converter input is kept here. Later steps
    /// read the converter input assuming it is set.
    /// </summary>
    public UpdateableDriveSystemArticle(ConfigInput? motorConfigInput, ConfigInput? converterConfigInput, InverterMounting inverterMounting,
        string? deviceId, IConfigurator configurator) : base(motorConfigInput, deviceId, configurator, "")
    {
        ConverterInput = converterConfigInput;
        InverterMounting = inverterMounting;
    }

    protected override void CallKeepConfiguration()
    {
        // The base step runs first because the converter number below is read from Configuration's
        // state and consequences. An empty number and a null number both skip the converter,
        // leaving ConverterConfiguration null.
        base.CallKeepConfiguration();

        if (!string.IsNullOrEmpty(ConverterBaseTypeOrderNumber))
        {
            // The converter is configured with the converter input's context but with the motor
            // input's culture.
            ConverterConfiguration = Configurator.StartConfiguration(
                new OrderNumbers(ConverterPrimaryOrderNumber!, ConverterSecondaryOrderNumbers!, ConverterBaseTypeOrderNumber),
                ConverterInput!.ConfigContext, ConfigInput!.CultureInfo, CancellationToken);
        }
    }

    protected override ResultState CallGetStatusAndGetResultState()
    {
        // The motor state decides the outcome only when it is Invalid. Otherwise the converter's
        // GetStatus state is returned on its own, so a motor state other than Invalid, paired with
        // an Invalid converter state, yields Invalid.
        var motorState = base.CallGetStatusAndGetResultState();

        if (motorState == ResultState.Invalid)
        {
            return motorState;
        }

        return Configurator.GetStatus(ConverterInput!.OrderNumbers!, ConverterInput.ConfigContext, ConfigInput!.CultureInfo, CancellationToken)
            .ResultStatus.State;
    }

    protected override (UpdatedDeviceArticles?, List<string>) CollectArticleViaKeepConfig()
    {
        // An Invalid motor configuration stops here with no articles and the errors from
        // GetErrorList.
        if (Configuration.ResultStatus.State ==  ResultState.Invalid)
        {
            return (null, GetErrorList(Configuration));
        }

        // The error list from the base collection is discarded, and only its motor articles are
        // used.
        var (motorArticles, _) = base.CollectArticleViaKeepConfig();
        var (newConverterPrimaryOrderNumber, newConverterSecondaryOrderNumbers) = NewConverterOrderNumber();
        var newConverterSecondaryOrderNumberList = newConverterSecondaryOrderNumbers?.ToList();
        // Old secondary numbers are rebuilt with quantity 1 each, whatever the input held. A null
        // OrderNumbers leaves the list empty.
        var oldConverterSecondaryOrderNumbers = new List<ArticleWithQuantity>();
        ConverterInput!.OrderNumbers?.SecondaryOrderNumbers.ForEach(x =>
        {
            oldConverterSecondaryOrderNumbers.Add(new ArticleWithQuantity(x.OrderNumber, ArticleType.AdditionalProduct, 1));
        });

        // Converter primary order numbers and consequences are only reported for a wall mounted converter
        if (InverterMounting == InverterMounting.WallMounted)
        {
            var oldConverterPrimaryOrderNumber = new ArticleWithQuantity(ConverterInput.OrderNumbers!.PrimaryOrderNumber, ArticleType.PrimaryProduct, 1);

            return ((new UpdatedDriveSystemDeviceArticles(DeviceId!, AxisName, InverterMounting, motorArticles!.OldPrimaryOrderNumber,
                    motorArticles.NewPrimaryOrderNumber,
                    motorArticles.OldSecondaryOrderNumber, motorArticles.NewSecondaryOrderNumber,
                    Configuration!.ConfigConsequence, oldConverterPrimaryOrderNumber, newConverterPrimaryOrderNumber!,
                    oldConverterSecondaryOrderNumbers, newConverterSecondaryOrderNumberList!, ConverterConfiguration?.ConfigConsequence)), new List<string>());
        }

        // For any other mounting, the converter primary numbers go in as default and both
        // consequences as null, so only the converter secondary numbers are reported.
        return ((new UpdatedDriveSystemDeviceArticles(DeviceId!, AxisName, InverterMounting, motorArticles!.OldPrimaryOrderNumber,
                motorArticles.NewPrimaryOrderNumber,
                motorArticles.OldSecondaryOrderNumber, motorArticles.NewSecondaryOrderNumber,
                null, default, default, oldConverterSecondaryOrderNumbers, newConverterSecondaryOrderNumberList!, null)),
            new List<string>());
    }

    protected override (UpdatedDeviceArticles?, List<string>) CollectArticleViaGetStatus()
    {
        // The motor numbers are passed as both old and new, so this path reports no motor change,
        // and the same secondary list object fills both slots.
        var (oldPrimaryOrderNumber, oldSecondaryOrderNumbers) = OldOrderNumber();
        var (oldConverterPrimaryOrderNumber, oldConverterSecondaryOrderNumbers) = OldConverterOrderNumber();
        // Only the converter can differ between old and new, depending on whether
        // ConverterConfiguration was set.
        var (newConverterPrimaryOrderNumber, newConverterSecondaryOrderNumbers) = NewConverterOrderNumber();
        var newOrderNumbers = oldSecondaryOrderNumbers?.ToList();

        // ReSharper disable once AssignNullToNotNullAttribute
        return ((new UpdatedDriveSystemDeviceArticles(DeviceId!, AxisName, InverterMounting, oldPrimaryOrderNumber!, oldPrimaryOrderNumber!, newOrderNumbers!,
            newOrderNumbers!,
            Configuration?.ConfigConsequence!,
            oldConverterPrimaryOrderNumber!, newConverterPrimaryOrderNumber!,
            oldConverterSecondaryOrderNumbers!.ToList(), newConverterSecondaryOrderNumbers?.ToList()!,
            ConverterConfiguration?.ConfigConsequence)), new List<string>());
    }

    private (ArticleWithQuantity? converterPrimaryOrderNumber, IEnumerable<ArticleWithQuantity>? converterSecondaryOrderNumbers)
        NewConverterOrderNumber()
    {
        var primaryOrderNumberType = ArticleType.PrimaryProduct;
        var secondaryOrderNumberType = ArticleType.AdditionalProduct;
        // Without a ConverterConfiguration started by CallKeepConfiguration the converter is not
        // configured again, so its old order numbers stay the new ones.
        if (ConverterConfiguration == null)
        {
            return OldConverterOrderNumber();
        }

        var newConverterOrderNumbers = ConverterConfiguration.OrderNumbers;
        // The primary quantity is fixed at 1. Secondary items keep the quantity and manufacturer
        // from the converter configuration, and a null secondary list yields null rather than an
        // empty list.
        var newConverterPrimaryOrderNumbers =
            new ArticleWithQuantity(newConverterOrderNumbers.PrimaryOrderNumber, primaryOrderNumberType, 1);

        var newConverterSecondaryOrderNumbers = newConverterOrderNumbers.SecondaryOrderNumbers?
            .Select(article => new ArticleWithQuantity(article.OrderNumber, secondaryOrderNumberType, article!.Quantity, article.Manufacturer))
            .ToList();

        return (newConverterPrimaryOrderNumbers, newConverterSecondaryOrderNumbers);
    }

    private (ArticleWithQuantity? converterPrimaryOrderNumber, IEnumerable<ArticleWithQuantity>? converterSecondaryOrderNumbers)
        OldConverterOrderNumber()
    {
        var primaryOrderNumberType = ArticleType.PrimaryProduct;
        var secondaryOrderNumberType = ArticleType.AdditionalProduct;
        // This needs ConverterInput and its OrderNumbers to be set. Every item, primary and
        // secondary, gets quantity 1 regardless of its source quantity, and no manufacturer is
        // carried over.
        var oldConverterPrimaryOrderNumber =
            new ArticleWithQuantity(ConverterInput!.OrderNumbers!.PrimaryOrderNumber, primaryOrderNumberType, 1);

        var oldConverterSecondaryOrderNumbers = new List<ArticleWithQuantity>();
        ConverterInput.OrderNumbers!.SecondaryOrderNumbers.ForEach(x =>
        {
            oldConverterSecondaryOrderNumbers.Add(new ArticleWithQuantity(x.OrderNumber, secondaryOrderNumberType, 1));
        });

        return (oldConverterPrimaryOrderNumber, oldConverterSecondaryOrderNumbers);
    }

    private string ExtractOrderNumberFromMotorConsequences()
    {
        var converterOrderNumber = string.Empty;

        // Looks up the FrequencyConverter entry among the motor's primary consequences. A missing
        // key returns an empty string, and a value that is not a string becomes null through the
        // as cast.
        if (Configuration.ConfigConsequence.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.FrequencyConverter,
                out object? frequencyConverterOrderNumber))
        {
            converterOrderNumber = frequencyConverterOrderNumber as string;
        }

        return converterOrderNumber!;
    }
}
