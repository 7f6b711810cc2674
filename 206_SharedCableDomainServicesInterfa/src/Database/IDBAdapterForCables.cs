/*
 * Declares the database lookups that cable selection relies on. Most methods take a motor or
 * converter order number plus its short options string, and return power or signal connections,
 * cables, additional articles or sensor modules. Singular methods return one match and plural ones
 * return all matches. The FromCableOrderNumber variants narrow a connection to one already chosen
 * cable, and the DMS group keys signal connections by encoder type instead of motor data.
 */
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;
using Shared.Cable.DomainModel.Connections;

namespace Shared.Cable.DomainServices.Interfaces.Database;

public interface IDBAdapterForCables
{
    /// <summary>
    /// The singular form gives one connection for the motor, where GetPowerConnections4Motor gives
    /// every candidate.
    /// </summary>
    PowerConnectionMotor GetFirstPowerConnection4Motor(string orderNumber, string shortOptions);
    List<PowerConnectionMotor> GetPowerConnections4Motor(string orderNumber, string shortOptions);
    /// <summary>
    /// The connection is identified by the motor plus both the basic cable and the adapter cable
    /// order numbers.
    /// </summary>
    PowerConnectionMotor GetPowerConnection4MotorFromCableOrderNumber(string orderNumberMotor, string shortOptionsMotor, string basicCableOrderNumber, string adapterCableOrderNumber);

    List <PowerConnectionConverter> GetPowerConnections4Converter(string orderNumber, string shortOptions);
    PowerConnectionConverter GetPowerConnection4ConverterFromCableOrderNumber(string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber);

    /// <summary>
    /// Returns a plain double, so the contract has no null for a motor without tail length data.
    /// </summary>
    double GetPowerCableTailLength4Motor(string orderNumber, string shortOptions);

    /// <summary>
    /// Signal connections need both ends, so motor and converter order numbers and short options
    /// are all passed.
    /// </summary>
    List<SignalConnection> GetSignalConnections(string orderNumberMotor, string shortOptionsMotor, string orderNumberConverter, string shortOptionsConverter);
    SignalConnection GetSignalConnectionFromCableOrderNumber(string orderNumberMotor, string shortOptionsMotor, string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber);
    /// <summary>
    /// Picks the connection by SignalConnectionType, not by cable order number.
    /// </summary>
    SignalConnection GetSignalConnectionOfType(string orderNumberMotor, string shortOptionsMotor, string orderNumberConverter, string shortOptionsConverter, SignalConnectionType connectionType);

    /// <summary>
    /// Lists the encoder types a converter supports for DMS; one of them is passed as
    /// selectedEncoder to the three methods below.
    /// </summary>
    List<EncoderType> GetDmsEncoderTypes(string orderNumberConverter, string shortOptionsConverter);
    List<SignalConnection> GetSignalConnectionsForDms(EncoderType selectedEncoder, string orderNumberConverter, string shortOptionsConverter);
    SignalConnection GetSignalConnectionForDmsFromCableOrderNumber(EncoderType selectedEncoder,string orderNumberConverter, string shortOptionsConverter, string cableOrderNumber);

    SignalConnection GetSignalConnectionOfTypeForDms(EncoderType selectedEncoder,string orderNumberConverter, string shortOptionsConverter, SignalConnectionType connectionType);

    /// <summary>
    /// Each kind of cable has a singular lookup and a list lookup by the same order number.
    /// </summary>
    BasePowerCable GetBasePowerCableFromOrderNumber(string orderNumber);
    AdapterOrExtensionCable GetPowerCableExtensionFromOrderNumber(string orderNumber);
    List<BasePowerCable> GetBasePowerCablesFromOrderNumber(string orderNumber);
    List<AdapterOrExtensionCable> GetPowerCableExtensionsFromOrderNumber(string orderNumber);

    /// <summary>
    /// Additional articles can be listed in full or looked up by order number or by
    /// CableAddArticleType.
    /// </summary>
    List<CableAddArticle> GetCableAdditionalArticles();
    CableAddArticle GetCableAdditionalArticleFromOrderNumber(string orderNumber);
    CableAddArticle GetCableAdditionalArticleOfType(CableAddArticleType type);
    AdapterOrExtensionCable GetAdapterCableFromOrderNumber(string orderNumber);
    List<AdapterOrExtensionCable> GetAdapterCablesFromOrderNumber(string orderNumber);

    List<SensorModule> GetSensorModules();
    SensorModule GetSensorModuleFromOrderNumber(string orderNumber);
    /// <summary>
    /// Resolves several order numbers in one call and returns an array, unlike the List-returning
    /// lookups.
    /// </summary>
    SensorModule[] GetSensorModulesFromOrderNumber(IEnumerable<string> orderNumbers);
    SensorModule GetSensorModuleOfType(CableAddArticleType type);

    /// <summary>
    /// Signal cables have the same pair of order number lookups as power cables.
    /// </summary>
    List<BaseSignalCable> GetSignalCablesFromOrderNumber(string orderNumber);
    BaseSignalCable GetBaseSignalCableFromOrderNumber(string orderNumber);

}
