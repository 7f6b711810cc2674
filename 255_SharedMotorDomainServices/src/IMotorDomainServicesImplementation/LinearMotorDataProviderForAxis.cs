/*
 * Gives the axis layer a linear motor's series id, rated power and order number.
 * GetMotorDataForSeriesCombination takes the terminal voltage for the stored converter series,
 * looks up product data with the product id and dimension specs, and returns series id and rated
 * power only when that data has operating data; shaft height is always null here.
 * GetMotorOrderNumberWithShortOptions wraps the primary order number with no short options. Clone
 * gives the converter provider and dimension specs their own clones but shares the database
 * adapter. Equality and hashing cover every member except the database adapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
///     General motor information for axis component needs.
/// </summary>
public class LinearMotorDataProviderForAxis : EqualityComparerBase<LinearMotorDataProviderForAxis>,
    IMotorDataProviderForAxis
{
    /// <summary>
    ///     Provides density of data from db.
    /// </summary>
    private IDBAdapterForLinearMotors DbAdapter { get; }

    /// <summary>
    ///     Provides general converter data.
    /// </summary>
    private IConverterDataProvider ConverterDataProvider { get; }

    /// <summary>
    ///     Stores the primary order number.
    /// </summary>
    private string PrimaryOrderNumber { get; }

    /// <summary>
    ///     Motor dimensions.
    /// </summary>
    private LinearMotorDimSpecs DimSpecs { get; }

    /// <summary>
    ///     Motor product data id.
    /// </summary>
    private LinearMotorProductDataId ProductDataId { get; }

    /// <summary>
    ///     The converter series id.
    /// </summary>
    private int ConverterSeriesId { get; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="LinearMotorDataProviderForAxis" /> class.
    /// </summary>
    public LinearMotorDataProviderForAxis(IDBAdapterForLinearMotors dbAdapter,
        IConverterDataProvider converterDataProvider, string primaryOrderNumber,
        LinearMotorDimSpecs dimSpecs, LinearMotorProductDataId productDataId, int converterSeriesId)
    {
        // All values are stored as given, with no null checks.
        DbAdapter = dbAdapter;
        ConverterDataProvider = converterDataProvider;
        PrimaryOrderNumber = primaryOrderNumber;
        DimSpecs = dimSpecs;
        ProductDataId = productDataId;
        ConverterSeriesId = converterSeriesId;
    }

    /// <inheritdoc />
    public IMotorDataProviderForAxis Clone()
    {
        // The converter provider and dimension specs are cloned, the id is rebuilt from its order
        // number (null stays null), and the adapter, order number and series id are passed on
        // unchanged.
        return new LinearMotorDataProviderForAxis(DbAdapter, ConverterDataProvider.Clone(),
            PrimaryOrderNumber, DimSpecs.Clone(),
            ProductDataId == null ? null : new LinearMotorProductDataId(ProductDataId.OrderNumber),
            ConverterSeriesId);
    }

    /// <inheritdoc />
    public (int? seriesId, SZDouble? ratedPower, SZDouble? shaftHeight) GetMotorDataForSeriesCombination(
        CancellationToken cancelToken)
    {
        // When no voltage info exists for the series, 0.0 is used as the terminal voltage and the
        // lookup still runs.
        double terminalVoltage = ConverterDataProvider
            .GetVoltagesForConverterSeriesId(ConverterSeriesId)?.TerminalVoltage ?? 0.0;
        var linearMotorProductData =
            DbAdapter.GetMotorByConditions(ProductDataId, terminalVoltage, DimSpecs);
        // No matching product data means no series or power can be reported.
        if (linearMotorProductData == null)
        {
            return (null, null, null);
        }

        // Rated power lives in the operating data, so product data without it also yields all
        // nulls.
        if (!linearMotorProductData.IsOpDataAvailable)
        {
            return (null, null, null);
        }

        // The rated power is cast to SZDouble; the shaft-height slot is always null.
        return (linearMotorProductData.BasicData.SeriesId, (SZDouble)linearMotorProductData.OpData.P_Rated, null);
    }

    /// <inheritdoc />
    public IOrderNumberWithShortOptions GetMotorOrderNumberWithShortOptions()
    {
        // Without a primary order number there is nothing to wrap, so null is returned.
        if (PrimaryOrderNumber == null)
        {
            return null;
        }

        // there are no short options in linear motor sizing, so use no short options in the creation of an OrderNumberWithShortOptions object
        return new OrderNumberWithShortOptions(PrimaryOrderNumber, null);
    }

    #region EqualityComparer

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not LinearMotorDataProviderForAxis other)
        {
            return false;
        }

        // The static two-argument Equals treats two nulls as equal.
        if (!Equals(ConverterDataProvider, other.ConverterDataProvider))
        {
            return false;
        }

        // string.Equals compares ordinally and case-sensitively, and two null order numbers count
        // as equal.
        if (!string.Equals(PrimaryOrderNumber, other.PrimaryOrderNumber))
        {
            return false;
        }

        if (!Equals(DimSpecs, other.DimSpecs))
        {
            return false;
        }

        if (!Equals(ProductDataId, other.ProductDataId))
        {
            return false;
        }

        if (ConverterSeriesId != other.ConverterSeriesId)
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Hashes exactly the members compared in Equals, so equal instances get equal hash codes.
        return HashCode.Combine(ConverterDataProvider, PrimaryOrderNumber, DimSpecs, ProductDataId,
            ConverterSeriesId);
    }

    #endregion
}
