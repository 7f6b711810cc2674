/*
 * Collects the inputs for one frequency converter configuration run and packages them as a
 * ConfigInput. A shared ContextDictionary is filled in steps: portfolio settings and dimensioning
 * specs are copied in, the controller may add user input, and product data read from the database
 * plus motor technology are written under fixed keys. ReadFromDatabase must succeed before
 * AppendContextWithDatabaseValues, because that step dereferences ProductData without a check.
 * Equality and hashing cover the configuration inputs but not the database adapter, the loaded
 * product data or the built-up context.
 */
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Converter.DomainServices.FrequencyConverter;

public class FreqConvConfigInputBuilderBehaviour : EqualityComparerBase<FreqConvConfigInputBuilderBehaviour>, IConfigInputBuilderBehaviour
{
    private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

    private FreqConvProductDataId ProductDataId { get; set; }
    private IOrderNumbers OrderNumbers { get; }
    private IConfigInputFromController InputFromController { get; }
    public IMotorDataForConverterConfig MotorDataForConverterConfig { get; }
    private IReadOnlyDictionary<string, object> PortfolioSettings { get; }
    private IReadOnlyDictionary<string, object> DimSpecs { get; }
    private CultureInfo CultureInfo { get; }
    private FreqConvProductData ProductData { get; set; }
    /// <summary>
    /// Starts empty for every instance, including clones, so a clone has to rebuild its context. It
    /// is left out of Equals and GetHashCode, so two builders at different stages of filling can
    /// still compare equal.
    /// </summary>
    private Dictionary<string, object> ContextDictionary { get; }

    public FreqConvConfigInputBuilderBehaviour(IDBAdapterForFreqConv db,
        FreqConvProductDataId productDataId,
        IOrderNumbers orderNumbers,
        IConfigInputFromController inputFromController,
        IMotorDataForConverterConfig motorDataForConverterConfig,
        IReadOnlyDictionary<string, object> portfolioSettings,
        IReadOnlyDictionary<string, object> dimSpecs,
        CultureInfo cultureInfo)
    {
        PortfolioSettings = portfolioSettings;
        ProductDataId = productDataId;
        DimSpecs = dimSpecs;
        DbAdapterForFreqConv = db;
        OrderNumbers = orderNumbers;
        InputFromController = inputFromController;
        MotorDataForConverterConfig = motorDataForConverterConfig;
        CultureInfo = cultureInfo;
        ContextDictionary = new Dictionary<string, object>();
    }

    /// <summary>
    /// Shares the database adapter and both settings dictionaries by reference and calls Clone on
    /// the other inputs. ProductData is not carried over, so ReadFromDatabase has to run again on
    /// the clone.
    /// </summary>
    public IConfigInputBuilderBehaviour Clone()
    {
        return new FreqConvConfigInputBuilderBehaviour(this.DbAdapterForFreqConv, this.ProductDataId?.Clone() as FreqConvProductDataId, this.OrderNumbers?.Clone(), this.InputFromController?.Clone(), this.MotorDataForConverterConfig?.Clone(), this.PortfolioSettings, this.DimSpecs, this.CultureInfo?.Clone() as CultureInfo);
    }

    public void SetProductDataId(IProductDataID productDataId)
    {
        // The type pattern also fails for null, so a null id throws here just like an id of
        // another product type.
        if (productDataId is not FreqConvProductDataId freqConvProductDataId)
        {
            throw new ArgumentException(nameof(productDataId));
        }

        ProductDataId = freqConvProductDataId;
    }

    /// <summary>
    /// Checks only the adapter and the order numbers. A missing product id, controller input or
    /// motor data is not caught here.
    /// </summary>
    public bool CheckInputParameters()
    {
        if (DbAdapterForFreqConv == null) return false;
        if (OrderNumbers == null) return false;

        return true;
    }

    /// <summary>
    /// The adapter may return null for an unknown id; IsProductAvailable reports that case.
    /// </summary>
    public void ReadFromDatabase() => ProductData = DbAdapterForFreqConv.GetFrequencyConverterByID(ProductDataId);

    public bool IsProductAvailable() => ProductData != null;

    /// <summary>
    /// Portfolio settings are copied first and dimensioning specs second. If both hold the same
    /// key, the dimensioning spec value is the one kept. For example, "X"=1 in the portfolio and
    /// "X"=2 in the specs leaves "X"=2.
    /// </summary>
    public void AppendContextWithGraphValues()
    {
        if (PortfolioSettings != null)
        {
            // ContainsKey followed by either assignment or Add amounts to overwrite-or-insert, so
            // a key already in the context never throws.
            PortfolioSettings.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                {
                    ContextDictionary[x.Key] = x.Value;
                }
                else
                {
                    ContextDictionary.Add(x.Key, x.Value);
                }
            });
        }

        if (DimSpecs != null)
        {
            DimSpecs.ToList().ForEach(x =>
            {
                if (ContextDictionary.ContainsKey(x.Key))
                {
                    ContextDictionary[x.Key] = x.Value;
                }
                else
                {
                    ContextDictionary.Add(x.Key, x.Value);
                }
            });
        }
    }

    /// <summary>
    /// If there is no controller input, the context is left unchanged.
    /// </summary>
    public void UpdateContextWithControllerValues() => InputFromController?.UpdateContextWithUserInput(ContextDictionary);

    /// <summary>
    /// The indexer assignments overwrite any value already stored under these keys, whichever step
    /// put it there.
    /// </summary>
    public void AppendContextWithDatabaseValues()
    {
        // Missing sub-records fall back to sentinels instead of failing. No general data gives
        // series -1 and IP level 0. No electrical data gives a power and current of 0.0.
        ContextDictionary[ConfigContextList.SeriesID] = ProductData.GeneralData?.SeriesId ?? -1;
        ContextDictionary[ConfigContextList.ConverterRatedPower] = ProductData.ElectricalData?.RatedPower.Value ?? 0.0;
        ContextDictionary[ConfigContextList.ConverterRatedCurrent] = ProductData.ElectricalData?.RatedCurrent.Value ?? 0.0;
        ContextDictionary[ConfigContextList.FrequencyConverterDefaultIpProtectionLevel] = ProductData.GeneralData?.IpProtection ?? 0;
        
        // Motor technology is stored twice: as its integer code, and as a flag that is true only
        // for reluctance motors.
        MotorTechnology motorTechnology = MotorDataForConverterConfig.GetMotorTechnology();
        ContextDictionary[ConfigContextList.MotorTechnology] = motorTechnology.ConvertMotorTechnologyToInt();
        ContextDictionary[ConfigContextList.ReluctanceMotorSupport] = motorTechnology == MotorTechnology.Reluctance;
    }

    public ConfigInput BuildConfigInput()
    {
        // Packages ContextDictionary as it stands at this call, so any context step not yet run
        // adds nothing to the result.
        return new ConfigInput(OrderNumbers, new ConfigContext(ContextDictionary), CultureInfo);
    }

    public string GetPrimaryOrderNumber()
    {
        return OrderNumbers.PrimaryOrderNumber;
    }

    /// <summary>
    /// Compares the product id, order numbers, controller input, motor data, culture, and both
    /// settings dictionaries by content. The adapter, ProductData and ContextDictionary are
    /// ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj)) return true;
        if (obj is not FreqConvConfigInputBuilderBehaviour that) return false;

        if (!EqualityComparer<BaseProductDataId>.Default.Equals(ProductDataId, that.ProductDataId)) return false;
        if (!EqualityComparer<IOrderNumbers>.Default.Equals(OrderNumbers, that.OrderNumbers)) return false;
        if (!EqualityComparer<IConfigInputFromController>.Default.Equals(InputFromController, that.InputFromController)) return false;
        if (!EqualityComparer<IMotorDataForConverterConfig>.Default.Equals(MotorDataForConverterConfig, that.MotorDataForConverterConfig)) return false;
        if (!ObjectExtensions.ReadOnlyDictionariesEqual(PortfolioSettings, that.PortfolioSettings)) return false;
        if (!ObjectExtensions.ReadOnlyDictionariesEqual(DimSpecs, that.DimSpecs))return false;
        if (!EqualityComparer<CultureInfo>.Default.Equals(CultureInfo, that.CultureInfo)) return false;

        return true;
  }

    public override int GetHashCode()
    {
        // Hashes the same members that Equals compares, with the dictionaries hashed by their
        // content, so equal builders produce equal hashes.
        return HashCode.Combine(ProductDataId, OrderNumbers, InputFromController, MotorDataForConverterConfig, PortfolioSettings.GetEnumerableHashCode(), DimSpecs.GetEnumerableHashCode(), CultureInfo);
    }
}
