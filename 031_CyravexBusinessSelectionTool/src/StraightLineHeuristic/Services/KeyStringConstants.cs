// Property keys and article-group names under the names that the straight-line
// calculation helpers use; each one is the catalogue key declared in ArticleProperties, DeviceProperties,
// or ConnectionTypes.
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Business.SelectionTool.StraightLineHeuristic.Services;

/// <summary>
/// Const members whose values are the catalogue keys, so code in this namespace can read product
/// properties without naming ArticleProperties directly. As consts, their values are compiled into
/// the code that uses them. Most come from ArticleProperties.Keys, InstallationPosition from
/// DeviceProperties.Keys and IdentCommunication from ConnectionTypes, while CmModePerformance and
/// CmOperationMode are literals.
/// </summary>
public static class KeyStringConstants
{
    /// <summary>
    /// AddressSpaceIoLinkMaster is spelled with Address while the input and output keys that follow
    /// use Adress, matching their catalogue names. A caller must pick the member, not retype the
    /// text.
    /// </summary>
    public const string AddressSpaceIoLinkMaster = ArticleProperties.Keys.AddressSpaceIoLinkMaster;
    public const string AdressSpaceInput = ArticleProperties.Keys.AdressSpaceInput;
    public const string AdressSpaceOutput = ArticleProperties.Keys.AdressSpaceOutput;
    public const string AnalogInputCount = ArticleProperties.Keys.AnalogInputCount;
    public const string AnalogInputResolution = ArticleProperties.Keys.AnalogInputResolution;
    public const string AnalogOutputCount = ArticleProperties.Keys.AnalogOutputCount;
    public const string AnalogOutputResolution = ArticleProperties.Keys.AnalogOutputResolution;
    public const string AnalogResolution = ArticleProperties.Keys.AnalogResolution;
    /// <summary>
    /// Literal keys with no catalogue counterpart; they match product data only if it uses this
    /// exact text.
    /// </summary>
    public const string CmModePerformance = "CmModePerformance";
    public const string CmOperationMode = "CmOperationMode";
    public const string CurrentConsumptionBackplaneBus = ArticleProperties.Keys.CurrentConsumptionBackplaneBus;
    public const string Depth = ArticleProperties.Keys.Depth;
    public const string DigitalInputCount = ArticleProperties.Keys.DigitalInputCount;
    public const string DigitalOutputCount = ArticleProperties.Keys.DigitalOutputCount;
    public const string Einspeisung = ArticleProperties.Keys.Einspeisung;
    public const string Height = ArticleProperties.Keys.Height;
    /// <summary>
    /// A connection-type name from ConnectionTypes, placed among the property keys.
    /// </summary>
    public const string IdentCommunication = ConnectionTypes.IdentCommunication;
    /// <summary>
    /// A device-level key from DeviceProperties. The temperature keys below come in a general form
    /// plus a horizontal and a vertical installation form, each a separate key.
    /// </summary>
    public const string InstallationPosition = DeviceProperties.Keys.InstallationPosition;
    /// <summary>
    /// MaxSumCurrent500V and MinimumMaxSumCurrent500V are two separate keys, so a value stored
    /// under one is not found under the other.
    /// </summary>
    public const string MaxSumCurrent500V = ArticleProperties.Keys.MaxSumCurrent500V;
    public const string MinimumMaxSumCurrent500V = ArticleProperties.Keys.MinimumMaxSumCurrent500V;
    public const string Parameters = ArticleProperties.Keys.Parameters;
    public const string PowerConsumptionBackplaneBus = ArticleProperties.Keys.PowerConsumptionBackplaneBus;
    public const string PowerLoss = ArticleProperties.Keys.PowerLoss;
    public const string PowerSupplyBackplaneBus = ArticleProperties.Keys.PowerSupplyBackplaneBus;
    public const string SumCurrent = ArticleProperties.Keys.SumCurrent;
    public const string SupplyVoltageConnected = ArticleProperties.Keys.SupplyVoltageConnected;
    public const string TemperatureMax = ArticleProperties.Keys.TemperatureMax;
    public const string TemperatureMaxHorizontalInstallation = ArticleProperties.Keys.TemperatureMaxHorizontalInstallation;
    public const string TemperatureMaxVerticalInstallation = ArticleProperties.Keys.TemperatureMaxVerticalInstallation;
    public const string TemperatureMin = ArticleProperties.Keys.TemperatureMin;
    public const string TemperatureMinHorizontalInstallation = ArticleProperties.Keys.TemperatureMinHorizontalInstallation;
    public const string TemperatureMinVerticalInstallation = ArticleProperties.Keys.TemperatureMinVerticalInstallation;
    public const string Weight = ArticleProperties.Keys.Weight;
    public const string Width = ArticleProperties.Keys.Width;
}

/// <summary>
/// Article-group values under the names these helpers use. Each copies a member of
/// ArticleProperties.Values.ArticleGroup, several of which (AI, AO, DI, DO, DIO, CPU) are renamed
/// here to AnalogInput, AnalogOutput, DigitalInput, DigitalOutput, DigitalInputOutput and Cpu.
/// </summary>
public static class ArticleGroupConstants
{
    public const string AnalogInput = ArticleProperties.Values.ArticleGroup.AI;
    public const string AnalogOutput = ArticleProperties.Values.ArticleGroup.AO;
    public const string BaseUnit = ArticleProperties.Values.ArticleGroup.BaseUnit;
    public const string Cpu = ArticleProperties.Values.ArticleGroup.CPU;
    public const string DigitalInput = ArticleProperties.Values.ArticleGroup.DI;
    public const string DigitalInputOutput = ArticleProperties.Values.ArticleGroup.DIO;
    public const string DigitalOutput = ArticleProperties.Values.ArticleGroup.DO;
    public const string ElectronicModule = ArticleProperties.Values.ArticleGroup.ElectronicModule;
    public const string Interfacemodule = ArticleProperties.Values.ArticleGroup.Interfacemodule;
    public const string IoLinkMaster = ArticleProperties.Values.ArticleGroup.IoLinkMaster;
    /// <summary>
    /// Module400V, Module500V and WithInfeed500V are three distinct group values; code testing for
    /// a voltage class must compare against each value it means to accept.
    /// </summary>
    public const string Module400V = ArticleProperties.Values.ArticleGroup.Module400V;
    public const string Module500V = ArticleProperties.Values.ArticleGroup.Module500V;
    public const string PowerSupply = ArticleProperties.Values.ArticleGroup.PowerSupply;
    public const string PseudoArticle = ArticleProperties.Values.ArticleGroup.PseudoArticle;
    public const string Rack = ArticleProperties.Values.ArticleGroup.Rack;
    public const string Reader = ArticleProperties.Values.ArticleGroup.Reader;
    public const string RedundantBundle = ArticleProperties.Values.ArticleGroup.RedundantBundle;
    public const string TechnologyModule = ArticleProperties.Values.ArticleGroup.TechnologyModule;
    public const string WithInfeed500V = ArticleProperties.Values.ArticleGroup.WithInfeed500V;
}
