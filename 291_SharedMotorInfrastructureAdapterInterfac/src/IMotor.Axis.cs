// Members of the motor adapter that the axis adapter (100) calls, as the plug-in motor (180) declares them.
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

public partial interface IMotor
{
    bool IsDriveSystemCustomBrakingResistorSelected();

    DefaultVPM GetDefaultVPM();

    MotorBasicData GetMotorBasicData();

    /// <summary>
    /// The IsUpdateNeeded4 checks take the same values as SetBaseTypeInformationInTransaction,
    /// SetDeviceNameInTransaction and SetLoadFactorsForSimpleSelectionInTransaction, so a caller
    /// can test first and write only on true.
    /// </summary>
    bool IsUpdateNeeded4MotorBaseTypeInformation(MotorBasetypeInformation baseTypeInformation);

    bool IsUpdateNeeded4DeviceName(string newDeviceName);

    bool IsUpdateNeeded4SimpleSelectionFactors(LoadFactorsForSimpleSelection loadFactorsForSimpleSelection);

    /// <summary>
    /// The InTransaction setters take their IGraph from the caller, so several of them can be
    /// called against the same graph.
    /// </summary>
    void SetDeviceNameInTransaction(IGraph writableGraph, string newDeviceName);

    void SetBaseTypeInformationInTransaction(IGraph writableGraph, MotorBasetypeInformation baseTypeInformation);

    void UpdateArticlesInTransaction(string containerName, List<ArticleWithQuantity> articles, IGraph graph);

    /// <summary>
    /// Accepts a null LoadFactorsForSimpleSelection, while IsUpdateNeeded4SimpleSelectionFactors
    /// takes a non-nullable one.
    /// </summary>
    void SetLoadFactorsForSimpleSelectionInTransaction(IGraph writableGraph, LoadFactorsForSimpleSelection? loadFactorsForSimpleSelection);

    void SetBrakeRequiredInTransaction(IGraph writableGraph, bool brakeRequired);

    void SetGearboxTypeInTransaction(IGraph writableGraph, GearboxType value);

    void SetMigratedMotorProductInTransaction(IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle);

    void SetMigratedGearedMotorProductInTransaction(IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle);

    /// <summary>
    /// Unlike the other migration setters, this one also takes the writable motor IDevice, along
    /// with separate motor and gearbox article strings.
    /// </summary>
    void SetMigratedAdapterGearedMotorProductInTransaction(IDevice writableMotor, IGraph graphAccessor, string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticleMotor, string migratedFullArticleGearbox);

    void SetUpdatedArticlesInTransaction(UpdatedDeviceArticles updatedDeviceArticles, IGraph graphAccessor);

    void DeleteSelectedMotorAndOptionsInTransaction(IDevice writableDevice, IGraph graph);
}
