using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Help;
using System;
using System.Collections.Generic;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvDetails
{
  /// <summary>
  /// Result of the GetFreqConvDetails service
  /// </summary>
  public class GetFreqConvDetailsResult : ConverterDetailsResult<GetFreqConvDetailsResult>, IConverterDetailsResult
  {
    #region Properties

    /// <summary>
    /// Data id of <see cref="CatalogData"/>
    /// </summary>
    public FreqConvProductDataId DataId { get; }

    /// <summary>
    /// The series of the catalog data
    /// </summary>
    public string Series { get; }

    /// <summary>
    /// The product id used when retrieving the dimensioning results
    /// </summary>
    public FreqConvProductId ProductId { get; }

    /// <summary>
    /// Complete dimensioning data resulting from the dimensioning
    /// </summary>
    public FreqConvCompleteDimensioningData CompleteDimensioningData { get; }

    /// <summary>
    /// The dimensioning data adjusted by the custom operating conditions, if any were given. Otherwise it references the catalog data.
    /// </summary>
    public DimensioningData AdjustedData { get; }

    /// <summary>
    /// The catalog data corresponding to the dimensioning data and display parameters
    /// </summary>
    public FrequencyConverterCatalogData CatalogData { get; }

    /// <summary>
    /// Current check for the used motor, if a motor was given
    /// </summary>
    public ICurrentCheckForMotor CurrentCheckForMotor { get; }

    /// <summary>
    /// Data containing the links to the web links for the product
    /// </summary>
    public ConfigurableLinkData ConfigurableLinkData { get; }

    /// <summary>
    /// Bool containing information on whether there is a successor catalog product available from CatalogData.
    /// </summary>
    public bool HasSuccessorProduct { get; }

    /// <summary>
    /// Flag indicating whether 'Gantry sides' selection(control unit and main/sub selection) is matching for booksize HO drive.
    /// </summary>
    public bool GantrySidesMatch { get; }

    /// <summary>
    /// Determines if Main and sub side are equal. For Gantry sides, main side is encoding, and sub side is control unit.
    /// </summary>
    public bool MainSubSidesMatch { get; }

    /// <summary>
    /// Checks if a custom braking resistor has been selected
    /// </summary>
    public bool CustomBrakingResistorSelected => CompleteDimensioningData?.BrakingResistorDimensioningResults?.CustomBrakingResistorSelected ?? false;

    /// <summary>
    /// Checks if the catalog data for the available braking resistor is present
    /// </summary>
    public bool HasBrakingResistorCatalogData => CompleteDimensioningData?.BrakingResistorAdjustedData is not null;

    #endregion

    #region Constructors

    /// <summary>
    /// Creates a new instance
    /// </summary>
    public GetFreqConvDetailsResult()
    {
    }

    /// <summary>
    /// Creates a new instance holding only the product id, the product availability and the successor information
    /// </summary>
    public GetFreqConvDetailsResult(FreqConvProductId productId, bool? productAvailableInDatabase, bool hasSuccessorProduct) : base(productAvailableInDatabase)
    {
      // This constructor sets only the product id, availability and successor flag. DataId, the
      // dimensioning and catalog data, the motor check and the links stay null, and both
      // side-match flags stay false.
      ProductId = productId;
      // Series is taken from the product id here, while the full constructor takes it as a
      // separate argument. A null product id gives a null series.
      Series = productId?.Series;
      HasSuccessorProduct = hasSuccessorProduct;
    }

    /// <summary>
    /// Creates a new instance
    /// </summary>
    public GetFreqConvDetailsResult(FreqConvProductDataId dataId, string series, FreqConvProductId productId,
      FreqConvCompleteDimensioningData completeDimensioningData, DimensioningData adjustedData,
      FrequencyConverterCatalogData catalogData, bool? productAvailableInDatabase, ICurrentCheckForMotor currentCheckForMotor,
      Frequencies frequencies, ConfigurableLinkData configurableLinkData, bool hasSuccessorProduct, bool gantrySidesMatch, bool mainSubSidesMatch) : base(productAvailableInDatabase,
                                                                                                                                                          ((CompleteDimensioningData)completeDimensioningData)?.AmbientConditionLimits,
                                                                                                                                                          frequencies)
    {
      DataId = dataId;
      Series = series;
      ProductId = productId;
      // The ambient condition limits passed to the base come from this same object, read through
      // its CompleteDimensioningData type. Passing null gives null limits rather than an
      // exception.
      CompleteDimensioningData = completeDimensioningData;
      // AdjustedData may be the same instance as the catalog data when no custom operating
      // conditions were given. A change made through one reference then shows through the other.
      AdjustedData = adjustedData;
      CatalogData = catalogData;
      CurrentCheckForMotor = currentCheckForMotor;
      ConfigurableLinkData = configurableLinkData;
      HasSuccessorProduct = hasSuccessorProduct;
      GantrySidesMatch = gantrySidesMatch;
      MainSubSidesMatch = mainSubSidesMatch;
    }

    #endregion

    #region Methods

    /// <inheritdoc />
    public override GetFreqConvDetailsResult Clone()
    {
      // Each reference member is cloned through its null-conditional call, so a result built by
      // the short constructor clones without throwing. DataId is cast to BaseProductDataId to
      // reach its Clone and cast back with "as", so a clone that is not a FreqConvProductDataId
      // ends up null.
      return new GetFreqConvDetailsResult(((BaseProductDataId)DataId)?.Clone() as FreqConvProductDataId,
                                          Series,
                                          ProductId?.Clone(),
                                          CompleteDimensioningData?.Clone(),
                                          AdjustedData?.Clone(),
                                          CatalogData?.Clone(),
                                          ProductAvailableInDatabase,
                                          ((ICloneable<ICurrentCheckForMotor>)CurrentCheckForMotor)?.Clone(),
                                          Frequencies?.Clone(),
                                          ConfigurableLinkData?.Clone(),
                                          HasSuccessorProduct,
                                          GantrySidesMatch,
                                          MainSubSidesMatch);
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
      // The null check and the reference check come before the type test, so comparing a result
      // with itself skips the member-by-member comparison.
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      if (!(obj is GetFreqConvDetailsResult other))
      {
        return false;
      }

      // ObjectsEqual is called on members that may be null. This relies on it being an extension
      // method that can handle a null receiver.
      if (!DataId.ObjectsEqual(other.DataId))
      {
        return false;
      }

      if (!string.Equals(Series, other.Series))
      {
        return false;
      }

      // The default comparer covers a null product id on either side. Two null ids count as equal.
      if (!EqualityComparer<FreqConvProductId>.Default.Equals(ProductId, other.ProductId))
      {
        return false;
      }

      if (!CompleteDimensioningData.ObjectsEqual(other.CompleteDimensioningData))
      {
        return false;
      }

      if (!AdjustedData.ObjectsEqual(other.AdjustedData))
      {
        return false;
      }

      if (!CatalogData.ObjectsEqual(other.CatalogData))
      {
        return false;
      }

      if (!CurrentCheckForMotor.ObjectsEqual(other.CurrentCheckForMotor))
      {
        return false;
      }

      if (!ConfigurableLinkData.ObjectsEqual(other.ConfigurableLinkData))
      {
        return false;
      }

      if (!Equals(HasSuccessorProduct, other.HasSuccessorProduct))
      {
        return false;
      }

      if (!Equals(GantrySidesMatch, other.GantrySidesMatch))
      {
        return false;
      }

      if (!Equals(MainSubSidesMatch, other.MainSubSidesMatch))
      {
        return false;
      }

      // The base comparison runs last, so it is reached only when every member declared here
      // matches.
      return base.Equals(obj);
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
      var hash = new HashCode();
      hash.Add(base.GetHashCode());
      // Members are hashed in the same set that Equals compares, together with the base hash. If a
      // member is added to Equals, it must also be added here so that equal results keep equal
      // hash codes.
      hash.Add(DataId);
      hash.Add(Series);
      // A null product id adds a null value to the hash instead of throwing, matching the
      // null-tolerant comparison in Equals.
      hash.Add(ProductId?.GetHashCode());
      hash.Add(CompleteDimensioningData);
      hash.Add(AdjustedData);
      hash.Add(CatalogData);
      hash.Add(CurrentCheckForMotor);
      hash.Add(ConfigurableLinkData);
      hash.Add(HasSuccessorProduct);
      hash.Add(GantrySidesMatch);
      hash.Add(MainSubSidesMatch);
      return hash.ToHashCode();
    }
    #endregion
  }
}
