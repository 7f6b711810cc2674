/*
 * Collects context values for configuring a converter for a mains motor and wraps them with the
 * converter order numbers into a ConfigInput. A motor product record is looked up using the stored
 * product id, the dimensioning specifications and the terminal voltages from the converter data
 * provider. Context entries are layered into one shared dictionary: portfolio settings, dimension
 * specs, controller user input, then the series id from the loaded motor data. Later writes
 * overwrite earlier keys. The steps rely on this order, because the database steps dereference
 * earlier results with the null-forgiving operator.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;

namespace Shared.Motor.DomainServices.UpdateArticles.ConfigInputBuilder.DriveSystem;

public class ConfigInputDriveSystemBuilderBehaviour :
    EqualityComparerBase<ConfigInputDriveSystemBuilderBehaviour>,
    IConfigInputBuilderBehaviour
{
    private IDBAdapterForMotors DbAdapterForMotors { get; }
    private CultureInfo Culture { get; }
    /// <summary>
    /// Built up by the Append and Update methods and handed to BuildConfigInput; it starts empty
    /// and Clone does not carry it over.
    /// </summary>
    private Dictionary<string, object> ContextDictionary { get; }
    private IConverterDataProvider ConverterDataProvider { get; }
    /// <summary>
    /// Null until ReadFromDatabase assigns it; IsProductAvailable tests it before
    /// AppendContextWithDatabaseValues relies on it.
    /// </summary>
    private MotorProductData? MotorProductData { get; set; }
    private IOrderNumbers ConverterOrderNumbers { get; }
    private IDictionary<string, object>? PortfolioSettings { get; }
    private IDictionary<string, object>? DimSpecs { get; }
    private MotorDimensioningSpecifications? DimensioningSpecifications { get; }
    private MotorProductDataId? MotorProductDataId { get; set; }
    private IEnumerable<IConfigInputFromController> ControllerInput { get; }

    public ConfigInputDriveSystemBuilderBehaviour(
        IDBAdapterForMotors dbAdapterForMotors, 
        IConverterDataProvider converterDataProvider, 
        IOrderNumbers orderNumber, 
        MotorProductDataId? motorProductDataId, 
        MotorDimensioningSpecifications? dimensioningSpecifications,
        IDictionary<string, object> portfolio, 
        IDictionary<string, object> dimSpec,
        IEnumerable<IConfigInputFromController> controllerInput, 
        CultureInfo culture)
    {
        ConverterOrderNumbers = orderNumber;
        DbAdapterForMotors = dbAdapterForMotors;
        ConverterDataProvider = converterDataProvider;
        MotorProductDataId = motorProductDataId;
        DimensioningSpecifications = dimensioningSpecifications;
        PortfolioSettings = portfolio;
        DimSpecs = dimSpec;
        Culture = culture;
        ControllerInput = controllerInput;
        ContextDictionary = new Dictionary<string, object>();
    }

    public void SetProductDataId(IProductDataID productDataId)
    {
        // The type pattern also fails for null, so a null id throws ArgumentException as well.
        if (productDataId is not MotorProductDataId motorProductDataId)
        {
            throw new ArgumentException(nameof(productDataId));
        }
        MotorProductDataId = motorProductDataId;
    }

    /// <summary>
    /// A missing adapter throws, whereas a missing product id only returns false; ReadFromDatabase
    /// needs that id.
    /// </summary>
    public bool CheckInputParameters()
    {
        if (DbAdapterForMotors == null)
        {
            throw new ArgumentNullException(nameof(DbAdapterForMotors));
        }

        if (MotorProductDataId == null)
        {
            return false;
        }

        return true;
    }

    public void ReadFromDatabase()
    {
        var voltages = ConverterDataProvider.GetVoltagesForConverterSeriesId();
        IMotorOrDriveSystemVoltageInformation driveSystemVoltageInformation = 
            new DriveSystemVoltageInformation(voltages.TerminalVoltage, voltages.TerminalVoltageWithStf);
        
        // MotorProductDataId is dereferenced with !, so it must be set, as CheckInputParameters
        // verifies.
        MotorProductData = DbAdapterForMotors
            .GetDriveSystemMotorByConditions(MotorProductDataId!.MotorBaseTypeId,
            driveSystemVoltageInformation, DimensioningSpecifications, MotorSolution.MainsMotorAtConverter);
    }

    public bool IsProductAvailable()
    {
        // True only when data was loaded and it reports operational data available.
        return (MotorProductData is { IsOperationalDataAvailable: true });
    }

    public void AppendContextWithGraphValues()
    {
        // Portfolio entries go in first and dimension specs second, so a key present in both ends
        // with the dimension-spec value.
        var portfolioSettingsDictionary = PortfolioSettings;
        portfolioSettingsDictionary?.ToList().ForEach(x =>
        {
            if (ContextDictionary.ContainsKey(x.Key))
            {
                ContextDictionary[x.Key] = x.Value;
            }
            else
            {
                ContextDictionary.Add(
                    x.Key,
                    x.Value);
            }
        });

        var dimSpecsDictionary = DimSpecs;
        dimSpecsDictionary?.ToList().ForEach(x =>
        {
            if (ContextDictionary.ContainsKey(x.Key))
            {
                ContextDictionary[x.Key] = x.Value;
            }
            else
            {
                ContextDictionary.Add(
                    x.Key,
                    x.Value);
            }
        });
    }

    public void UpdateContextWithControllerValues()
    {
        // Each controller input may read and rewrite the shared context; it runs after the graph
        // values and can override them.
        ControllerInput?.ForEach(input => input.UpdateContextWithUserInput(ContextDictionary));
    }

    public void AppendContextWithDatabaseValues()
    {
        // Assumes ReadFromDatabase loaded a product with operational data; the indexer overwrites
        // any SeriesID set by earlier steps.
        ContextDictionary[ConfigContextList.SeriesID] =
            MotorProductData!.OperationalData!.FreqConvSeriesId;
    }

    public ConfigInput BuildConfigInput()
    {
        return new ConfigInput(
            ConverterOrderNumbers,
            new ConfigContext(ContextDictionary),
            Culture);
    }

    public string GetPrimaryOrderNumber()
    {
        return ConverterOrderNumbers.PrimaryOrderNumber;
    }

    /// <summary>
    /// Shares the database adapter and controller input with this instance and clones the rest; the
    /// context and loaded product data are not carried over, so the copy must repeat the build
    /// steps.
    /// </summary>
    public IConfigInputBuilderBehaviour Clone()
    {
        var result = new ConfigInputDriveSystemBuilderBehaviour(
            DbAdapterForMotors,
            ConverterDataProvider?.Clone(),
            ConverterOrderNumbers?.Clone(),
            (MotorProductDataId?.Clone() as MotorProductDataId),
            DimensioningSpecifications?.Clone(),
            PortfolioSettings.CloneDictionary(s => s, o => o),
            DimSpecs.CloneDictionary(s => s, o => o),
            ControllerInput,
            (Culture?.Clone() as CultureInfo)!);

        return result;
    }

    /// <summary>
    /// Compares constructor inputs and the product id, but not the context dictionary or the loaded
    /// product data, matching what Clone carries over.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (obj is not ConfigInputDriveSystemBuilderBehaviour other)
        {
            return false;
        }

        if (!Equals(Culture, other.Culture))
        {
            return false;
        }

        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
        {
            return false;
        }

        if (ConverterOrderNumbers == null || other.ConverterOrderNumbers == null)
        {
            if (ConverterOrderNumbers != null || other.ConverterOrderNumbers != null)
            {
                return false;
            }
        }
        else if (!ConverterOrderNumbers.Equals(other.ConverterOrderNumbers))
        {
            return false;
        }

        if (!PortfolioSettings.DictionariesEqual(other.PortfolioSettings))
        {
            return false;
        }

        if (!DimSpecs.DictionariesEqual(other.DimSpecs))
        {
            return false;
        }

        if (!Equals(DimensioningSpecifications, other.DimensioningSpecifications))
        {
            return false;
        }

        if (!Equals(MotorProductDataId, other.MotorProductDataId))
        {
            return false;
        }

        // The controller input collections must have the same runtime type before their elements
        // are compared in sequence.
        if (ControllerInput?.GetType() != other.ControllerInput?.GetType())
        {
            return false;
        }

        if (!ControllerInput.SequenceEqualSafe(other.ControllerInput))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode()
    {
        // Dictionary entries are folded with XOR, which ignores entry order; controller inputs are
        // combined in sequence, which depends on order.
        var hash = 17;
        hash += Culture?.GetHashCode() ?? 0;
        hash += ConverterDataProvider?.GetHashCode() ?? 0;
        hash += ConverterOrderNumbers?.GetHashCode() ?? 0;
        hash += MotorProductDataId?.GetHashCode() ?? 0;
        hash += PortfolioSettings?.Aggregate(hash, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
        hash += DimensioningSpecifications?.GetHashCode() ?? 0;
        hash += DimSpecs?.Aggregate(hash, (prev, cur) => prev ^ HashCode.Combine(cur.Key, cur.Value)) ?? 0;
        hash += ControllerInput?.Aggregate(hash, (prev, cur) => HashCode.Combine(prev, cur)) ?? 0;
        return hash;
    }
}
