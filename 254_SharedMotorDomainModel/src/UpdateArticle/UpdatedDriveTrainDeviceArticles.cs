using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Motor.DomainModel.UpdateArticle;

/// <summary>
/// Specialized class for DriveTrain devices that contains new and old motor article information in addition to gearbox article information.
/// </summary>
public class UpdatedDriveTrainDeviceArticles : UpdatedDeviceArticles
{
    /// <summary>
    /// New article for motor primary order number
    /// </summary>
    public ArticleWithQuantity MotorPrimaryOrderNumberNew { get; }
    /// <summary>
    /// Old article for motor primary order number
    /// </summary>
    public ArticleWithQuantity MotorPrimaryOrderNumberOld { get; }
    /// <summary>
    /// New articles for motor secondary order number
    /// </summary>
    public IReadOnlyList<ArticleWithQuantity> MotorSecondaryOrderNumbersNew { get; }
    /// <summary>
    /// Old articles for motor secondary order number
    /// </summary>
    public IReadOnlyList<ArticleWithQuantity> MotorSecondaryOrderNumbersOld { get; }
    /// <summary>
    /// Old configuration consequences for motor
    /// </summary>
    public IConfigurationConsequence MotorConfigurationConsequences { get; }

    /// <inheritdoc cref="UpdatedDeviceArticles"/>
    /// <param name="oldPrimaryOrderNumber">Old article for primary order number</param>
    /// <param name="newPrimaryOrderNumber">New article for primary order number</param>
    /// <param name="configurationConsequences">New configuration consequences</param>
    /// <param name="oldSecondaryOrderNumber">Old articles for secondary order numbers</param>
    /// <param name="newSecondaryOrderNumber">New articles for secondary order numbers</param>
    /// <param name="motorPrimaryOrderNumber">New article for motor primary order number</param>
    /// <param name="motorSecondaryOrderNumbers">New articles for motor secondary order number</param>
    /// <param name="oldMotorPrimaryOrderNumber">Old article for motor primary order number</param>
    /// <param name="oldMotorSecondaryOrderNumbers">Old articles for motor secondary order number</param>
    /// <param name="motorConfigurationConsequences">Old configuration consequences for motor</param>
    /// <param name="deviceId">Id of the device</param>
    /// <param name="axisName">Name of the axis this device belongs to, null if not assigned</param>
    public UpdatedDriveTrainDeviceArticles(string deviceId, string axisName, ArticleWithQuantity oldPrimaryOrderNumber, ArticleWithQuantity newPrimaryOrderNumber, IReadOnlyList<ArticleWithQuantity> oldSecondaryOrderNumber, IReadOnlyList<ArticleWithQuantity> newSecondaryOrderNumber, IConfigurationConsequence configurationConsequences,
                                        ArticleWithQuantity motorPrimaryOrderNumber, IReadOnlyList<ArticleWithQuantity> motorSecondaryOrderNumbers, ArticleWithQuantity oldMotorPrimaryOrderNumber, IReadOnlyList<ArticleWithQuantity> oldMotorSecondaryOrderNumbers, IConfigurationConsequence motorConfigurationConsequences) :
        base(deviceId, axisName, oldPrimaryOrderNumber, newPrimaryOrderNumber, oldSecondaryOrderNumber, newSecondaryOrderNumber, configurationConsequences)
    {
        // The constructor stores the motor lists as given without copying or checking for null;
        // the overrides below read them directly, so a null list or article would fail or be
        // carried into the merged results.
        MotorPrimaryOrderNumberNew = motorPrimaryOrderNumber;
        MotorSecondaryOrderNumbersNew = motorSecondaryOrderNumbers;
        MotorPrimaryOrderNumberOld = oldMotorPrimaryOrderNumber;
        MotorSecondaryOrderNumbersOld = oldMotorSecondaryOrderNumbers;
        MotorConfigurationConsequences = motorConfigurationConsequences;
    }

    /// <inheritdoc />
    public override UpdatedDeviceArticles DeviceArticles()
    {
        // The returned object describes only the motor part: the motor's old and new articles take
        // the place of the base device's, so callers see the motor as an ordinary device. It
        // carries the motor configuration consequences, not the ones given to the base
        // constructor.
        var updatedDeviceArticles = new UpdatedDeviceArticles(DeviceId, AxisName, MotorPrimaryOrderNumberOld,
                                                              MotorPrimaryOrderNumberNew, MotorSecondaryOrderNumbersOld,
                                                              MotorSecondaryOrderNumbersNew, MotorConfigurationConsequences);
        return updatedDeviceArticles;
    }

    /// <inheritdoc />
    public override IDictionary<ArticleContainerType, IReadOnlyList<ArticleWithQuantity>> MergedNewOrderNumbers
    {
        get
        {
            //both property arrays need to be cloned in order to make sure that no additional items are added to the underlying lists
            var primaryArticles = MotorSecondaryOrderNumbersNew.CloneEnumerable().ToList();
            primaryArticles.Add(MotorPrimaryOrderNumberNew);

            // The gearbox side of the dictionary reads the base class's new secondary and primary
            // properties, so the keys map the drive train as motor = Primary and gearbox =
            // Accessory.
            var secondaryArticles = NewSecondaryOrderNumber.CloneEnumerable().ToList();
            secondaryArticles.Add(NewPrimaryOrderNumber);

            return new Dictionary<ArticleContainerType, IReadOnlyList<ArticleWithQuantity>>
            {
                { ArticleContainerType.Motor, primaryArticles.AsReadOnly() },
                { ArticleContainerType.Gearbox, secondaryArticles.AsReadOnly() }
            };
        }
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> MergedOldOrderNumbers
    {
        get
        {
            // Order is base old articles, then motor secondaries, then the motor primary, all
            // appended to a copy. Nothing is removed, so an article found in both parts appears
            // twice.
            var mergedOldOrderNumbers = base.MergedOldOrderNumbers.ToList();
            mergedOldOrderNumbers.AddRange(MotorSecondaryOrderNumbersOld);
            mergedOldOrderNumbers.Add(MotorPrimaryOrderNumberOld);
            return mergedOldOrderNumbers.AsReadOnly();
        }
    }

    /// <inheritdoc />
    public override bool IsPrimaryOrderNumberDifferent()
    {
        // The drive train counts as changed when either the gearbox primary or the motor primary
        // differs. This relies on the Equals of ArticleWithQuantity, so any change in quantity
        // counts only if that Equals compares it.
        return base.IsPrimaryOrderNumberDifferent() || !Equals(MotorPrimaryOrderNumberNew, MotorPrimaryOrderNumberOld);
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> GetRemovedSecondaryOrderNumbers()
    {
        var removedSecondaryOrderNumbers = base.GetRemovedSecondaryOrderNumbers().ToList();
        // Except returns distinct elements, so a motor secondary article listed twice in the old
        // list is reported as removed once, and an article that is still present in the new list
        // is never reported, whatever its quantity.
        removedSecondaryOrderNumbers.AddRange(MotorSecondaryOrderNumbersOld.Except(MotorSecondaryOrderNumbersNew).ToList());
        return removedSecondaryOrderNumbers;
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> GetAddedSecondaryOrderNumbers()
    {
        var addedSecondaryOrderNumbers = base.GetAddedSecondaryOrderNumbers().ToList();
        // Mirrors the removal rule in the other direction: distinct motor secondaries that are new
        // and were not in the old list, appended after the base additions.
        addedSecondaryOrderNumbers.AddRange(MotorSecondaryOrderNumbersNew.Except(MotorSecondaryOrderNumbersOld).ToList());
        return addedSecondaryOrderNumbers;
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> GetAllNewSecondaryOrderNumbers()
    {
        var allNewSecondaryOrderNumbers = base.GetAllNewSecondaryOrderNumbers().ToList();
        // Motor secondaries are appended in full, not compared with the old list, so duplicates
        // are kept here, unlike in the added and removed lists.
        allNewSecondaryOrderNumbers.AddRange(MotorSecondaryOrderNumbersNew);
        return allNewSecondaryOrderNumbers;
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> MergedOldPrimaryArticles
    {
        get
        {
            var mergedOldPrimaryArticles = base.MergedOldPrimaryArticles.ToList();
            // The motor primary is always appended last, after the base primaries; callers that
            // read the list by position depend on this order.
            mergedOldPrimaryArticles.Add(MotorPrimaryOrderNumberOld);
            return mergedOldPrimaryArticles;
        }
    }

    /// <inheritdoc />
    public override IReadOnlyList<ArticleWithQuantity> MergedNewPrimaryArticles
    {
        get
        {
            var mergedNewPrimaryArticles = base.MergedNewPrimaryArticles.ToList();
            // Same order as the old list, so old and new primary lists of equal length pair up by
            // index.
            mergedNewPrimaryArticles.Add(MotorPrimaryOrderNumberNew);
            return mergedNewPrimaryArticles;
        }
    }
}
