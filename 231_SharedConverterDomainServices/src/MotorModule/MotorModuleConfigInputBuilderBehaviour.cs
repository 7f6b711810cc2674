/*
 * Builds the input for a motor module configuration run from several sources. A base order number
 * comes from the constructor or from SetProductDataId, is checked by CheckInputParameters and is
 * used by ReadFromDatabase to load product data. The context steps then fill one dictionary from
 * the given context data, from controller input and from that product data, and BuildConfigInput
 * wraps that dictionary with the order numbers and culture. The dictionary and the product data
 * are mutable state shared by these steps, so ReadFromDatabase must run before
 * AppendContextWithDatabaseValues, or its product entries come out null. Equality and hashing
 * cover the inputs and the order number, but not the database adapter, the loaded product data or
 * the built dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.MotorModule;

/// <summary>
/// Update configurator - class MotorModuleConfigInputBuilderBehaviour
/// </summary>
public class MotorModuleConfigInputBuilderBehaviour : EqualityComparerBase<MotorModuleConfigInputBuilderBehaviour>, IConfigInputBuilderBehaviour
{
    /// <summary>
    /// Constructor
    /// </summary>
    public MotorModuleConfigInputBuilderBehaviour(IDBAdapterForMotorModules db,
                                                  IOrderNumbers? orderNumbers,
                                                  IConfigInputFromController? inputFromController,
                                                  IMotorDataForConverterConfig? motorDataForConverterConfig,
                                                  IReadOnlyDictionary<string, object> contextData,
                                                  DefaultVPM defaultVPM,
                                                  CultureInfo cultureInfo)
    {
        ContextData = contextData;
        DbAdapterForMotorModules = db;
        OrderNumbers = orderNumbers;
        InputFromController = inputFromController;
        MotorDataForConverterConfig = motorDataForConverterConfig;
        DefaultVPM = defaultVPM;
        CultureInfo = cultureInfo;
        // The dictionary starts empty and is filled only by the append and update steps;
        // BuildConfigInput passes it on as it stands at call time.
        ContextDictionary = new Dictionary<string, object>();

        // OrderNumber takes the base type order number, but only when a non-blank primary order
        // number exists; otherwise it stays null until SetProductDataId sets it, and
        // CheckInputParameters returns false.
        if (!string.IsNullOrWhiteSpace(orderNumbers?.PrimaryOrderNumber))
        {
            OrderNumber = orderNumbers?.BaseTypeOrderNumber;
        }
    }

    /// <summary>
    /// Creates a deep copy
    /// </summary>
    /// <returns></returns>
    public IConfigInputBuilderBehaviour Clone()
    {
        // The database adapter and the context data are passed on as the same references, so the
        // copy shares them with this instance, while the other inputs are cloned where present;
        // OrderNumber is derived again by the constructor, so a value set through SetProductDataId
        // is not carried into the copy.
        return new MotorModuleConfigInputBuilderBehaviour(DbAdapterForMotorModules,
                                                          OrderNumbers?.Clone(),
                                                          InputFromController?.Clone(),
                                                          MotorDataForConverterConfig?.Clone(),
                                                          ContextData,
                                                          DefaultVPM?.Clone(),
                                                          (CultureInfo)CultureInfo?.Clone());
    }

    private IDBAdapterForMotorModules DbAdapterForMotorModules { get; }
    private IOrderNumbers OrderNumbers { get; }
    private IConfigInputFromController InputFromController { get; }
    public IMotorDataForConverterConfig? MotorDataForConverterConfig { get; }
    private IReadOnlyDictionary<string, object> ContextData { get; }
    private DefaultVPM DefaultVPM { get; }
    private CultureInfo CultureInfo { get; }
    private MotorModuleProductData? ProductData { get; set; }
    private Dictionary<string, object> ContextDictionary { get; }
    private string? OrderNumber { get; set; }

    /// <inheritdoc/>
    public void SetProductDataId(IProductDataID productDataId)
    {
        // Only a motor module product data id is accepted; any other id type, and null, fails the
        // pattern and throws.
        if (productDataId is not MotorModuleProductDataId id)
        {
            throw new ArgumentException(nameof(productDataId));
        }

        OrderNumber = id.OrderNumber;
    }

    /// <summary>
    /// CheckInputParameters
    /// </summary>
    /// <returns> status</returns>
    public bool CheckInputParameters()
    {
        if (DbAdapterForMotorModules == null)
        {
            return false;
        }

        if (OrderNumbers == null)
        {
            return false;
        }

        if (OrderNumber == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Read from database
    /// </summary>
    public void ReadFromDatabase()
    {
        // A null result leaves ProductData null, which IsProductAvailable then reports as not
        // available.
        ProductData = DbAdapterForMotorModules.GetConverter(OrderNumber, ControlUnitGeneration.None);
    }

    /// <summary>
    /// Product available
    /// </summary>
    /// <returns> status</returns>
    public bool IsProductAvailable()
    {
        return ProductData != null;
    }

    /// <summary>
    /// AppendContextWithGraphValues
    /// </summary>
    public void AppendContextWithGraphValues()
    {
        // Entries are copied with add-or-overwrite, so calling this again, or after other steps,
        // resets those keys to the given context values.
        ContextData.ForEach(x =>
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

    /// <summary>
    /// Update context with controller values.
    /// </summary>
    public void UpdateContextWithControllerValues()
    {
        // This step is skipped when there is no controller input; otherwise the controller edits
        // the shared dictionary in place.
        InputFromController?.UpdateContextWithUserInput(ContextDictionary);
    }

    /// <summary>
    /// Append context with database values
    /// </summary>
    public void AppendContextWithDatabaseValues()
    {
        SZDouble? maxDcLinkVoltage = ProductData?.ElectricalData?.MaxDCLinkVoltage;
        var isVPM = false;
        // Default_VPM is true only when DefaultVPM is set and the maximum DC link voltage matches
        // one of two values; for example, a voltage of 820 takes DefaultVPM.VPM820, while 600 or a
        // missing voltage leaves it false.
        if ((DefaultVPM != null) && maxDcLinkVoltage.HasValue)
        {
            if (maxDcLinkVoltage.Value.IsEqual(410))
            {
                isVPM = DefaultVPM.VPM410;
            }
            else if (maxDcLinkVoltage.Value.IsEqual(820))
            {
                isVPM = DefaultVPM.VPM820;
            }
        }

        // Written with the indexer, so these keys replace any value set by a graph or controller
        // step run earlier; missing product data gives null entries rather than absent keys.
        ContextDictionary[ConfigContextList.SeriesID] = ProductData?.GeneralData?.SeriesId;
        ContextDictionary[ConfigContextList.ConverterRatedCurrent] = ProductData?.ElectricalData?.RatedCurrent;
        ContextDictionary[ConfigContextList.ConverterRatedPower] = ProductData?.ElectricalData?.RatedPower;
        ContextDictionary[ConfigContextList.ConverterWidth] = ProductData?.GeneralData?.ProductDimensions?.Width;
        ContextDictionary[ConfigContextList.Default_VPM] = isVPM;

        // The motor technology is stored twice: once as an integer code, and once as a flag that
        // is true only for reluctance motors.
        var motorTechnology = MotorDataForConverterConfig.GetMotorTechnology();
        ContextDictionary[ConfigContextList.MotorTechnology] = CommonConverterCalculations.ConvertMotorTechnologyToInt(motorTechnology);
        ContextDictionary[ConfigContextList.ReluctanceMotorSupport] = motorTechnology == MotorTechnology.Reluctance;
    }

    /// <summary>
    /// Build config input
    /// </summary>
    public ConfigInput BuildConfigInput()
    {
        // The null-forgiving operator relies on CheckInputParameters having returned true first.
        return new ConfigInput(OrderNumbers!, new ConfigContext(ContextDictionary), CultureInfo);
    }

    /// <summary>
    /// Get primary order number
    /// </summary>
    /// <returns> primary order number</returns>
    public string GetPrimaryOrderNumber()
    {
        return OrderNumbers.PrimaryOrderNumber!;
    }

    /// <inheritdoc />
    public override bool Equals(object? obj)
    {
        if (this == obj)
        {
            return true;
        }

        // Fail fast, also prevents casting null to type MotorModuleConfigInputBuilderBehaviour
        if (obj is not MotorModuleConfigInputBuilderBehaviour other)
        {
            return false;
        }

        if (!EqualityComparer<IOrderNumbers>.Default.Equals(OrderNumbers, other.OrderNumbers))
        {
            return false;
        }

        if (!EqualityComparer<IConfigInputFromController>.Default.Equals(InputFromController, other.InputFromController))
        {
            return false;
        }

        if (!EqualityComparer<IMotorDataForConverterConfig>.Default.Equals(MotorDataForConverterConfig, other.MotorDataForConverterConfig))
        {
            return false;
        }

        // The context data is compared by content rather than by reference, and the hash below
        // uses its enumerable hash, so instances that compare equal also hash alike.
        if (!ContextData.ReadOnlyDictionariesEqual(other.ContextData))
        {
            return false;
        }

        if (!EqualityComparer<CultureInfo>.Default.Equals(CultureInfo, other.CultureInfo))
        {
            return false;
        }

        if (!EqualityComparer<DefaultVPM>.Default.Equals(DefaultVPM, other.DefaultVPM))
        {
            return false;
        }

        if (OrderNumber != other.OrderNumber)
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(OrderNumbers, InputFromController, MotorDataForConverterConfig, ContextData.GetEnumerableHashCode(), DefaultVPM, OrderNumber, CultureInfo);
    }
}
