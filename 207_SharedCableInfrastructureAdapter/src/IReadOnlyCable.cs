/*
 * Read side of a cable, which ICable extends with its write methods. For each connection (signal,
 * brake, temperature, DRIVE-Signal-Modules 1 and 2, power) it offers an Is...SelectionStored check
 * and getters that mirror the parameters of the matching Set method in ICable. It also has getters
 * that return single articles by role, such as basic, adapter or extension cable. Further members
 * read the validation state and result and resolve endpoint and 24V consumer ids per
 * CableConnectionType.
 */
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

public interface IReadOnlyCable : IReadOnlyNamedIdentifiable
{
    #region Read methods for the signal connection

    /// <summary>
    /// Reports whether a signal selection is stored; the other getters in this region read its
    /// parts.
    /// </summary>
    bool IsSignalConnectionSelectionStored();

    bool SignalConnectionUsesCabinetOptionSmc();

    SignalConnectionType GetSignalConnectionType();

    /// <summary>
    /// The segmentation type and mounting-components flag are nullable here, while the
    /// second-SMx-slot flag is a plain bool.
    /// </summary>
    CableSegmentationType? GetSignalCableSegmentationType();

    bool GetSignalUseSecondSmxSlot();

    bool? GetAddSignalMountingComponents();

    NumericInputValue GetSignalBasicCableMinLength();

    NumericInputValue GetSignalAdapterCableMinLength();

    NumericInputValue GetSignalFirstExtensionCableMinLength();

    NumericInputValue GetSignalSecondExtensionCableMinLength();

    NumericInputValue GetSignalThirdExtensionCableMinLength();

    /// <summary>
    /// Returns the whole article list; the four getters below return one article by role, typed as
    /// nullable.
    /// </summary>
    IEnumerable<CableArticleInformation> GetSignalConnectionArticles();

    CableArticleInformation? GetSignalConnectionBasicCableArticle();

    CableArticleInformation? GetSignalConnectionFirstExtensionCableArticle();

    CableArticleInformation? GetSignalConnectionSecondExtensionCableArticle();

    CableArticleInformation? GetSignalConnectionThirdExtensionCableArticle();

    #endregion

    #region Read methods for the brake connection

    bool IsBrakeConnectionSelectionStored();

    NumericInputValue GetBrakeBasicCableMinLength();

    IEnumerable<CableArticleInformation> GetBrakeConnectionArticles();

    CableArticleInformation? GetBrakeConnectionBasicCableArticle();

    #endregion

    #region Read methods for the temperature, DRIVE-Signal-Modules 1 and 2 connection

    /// <summary>
    /// Only the temperature connection has an article container id getter in this interface.
    /// </summary>
    string GetTemperatureArticleContainerId();

    bool IsTemperatureConnectionSelectionStored();

    EncoderType GetTemperatureEncoderType();

    SignalConnectionType GetTemperatureConnectionType();

    bool GetTemperatureUseSecondSmxSlot();

    CableSegmentationType? GetTemperatureCableSegmentationType();

    bool? GetAddTemperatureMountingComponents();

    NumericInputValue GetTemperatureBasicCableMinLength();

    NumericInputValue GetTemperatureAdapterCableMinLength();

    NumericInputValue GetTemperatureFirstExtensionCableMinLength();

    NumericInputValue GetTemperatureSecondExtensionCableMinLength();

    NumericInputValue GetTemperatureThirdExtensionCableMinLength();

    IEnumerable<CableArticleInformation> GetTemperatureConnectionArticles();

    CableArticleInformation? GetTemperatureConnectionBasicCableArticle();

    CableArticleInformation? GetTemperatureConnectionAdapterCableArticle();

    CableArticleInformation? GetTemperatureConnectionFirstExtensionCableArticle();

    CableArticleInformation? GetTemperatureConnectionSecondExtensionCableArticle();

    CableArticleInformation? GetTemperatureConnectionThirdExtensionCableArticle();

    bool IsDms1ConnectionSelectionStored();

    bool Dms1ConnectionUsesCabinetOptionSmc();

    EncoderType GetDms1EncoderType();

    SignalConnectionType GetDms1ConnectionType();

    CableSegmentationType? GetDms1CableSegmentationType();

    /// <summary>
    /// One of two members of this interface that take a value to store;
    /// SetDms2CableSegmentationType is the other.
    /// </summary>
    void SetDms1CableSegmentationType(CableSegmentationType? value);

    bool GetDms1UseSecondSmxSlot();

    ConnectorType GetDms1ConnectorType();

    bool GetDms1UseAsSingleSafetyEncoder();

    bool GetDms1UseAsDualSafetyEncoder();

    bool? GetAddDms1MountingComponents();

    /// <summary>
    /// The DMS connections have no adapter cable getters, which matches SetDms1ConnectionSelection
    /// taking no adapter length.
    /// </summary>
    NumericInputValue GetDms1BasicCableMinLength();

    NumericInputValue GetDms1FirstExtensionCableMinLength();

    NumericInputValue GetDms1SecondExtensionCableMinLength();

    NumericInputValue GetDms1ThirdExtensionCableMinLength();

    IEnumerable<CableArticleInformation> GetDms1ConnectionArticles();

    CableArticleInformation? GetDms1ConnectionBasicCableArticle();

    CableArticleInformation? GetDms1ConnectionFirstExtensionCableArticle();

    CableArticleInformation? GetDms1ConnectionSecondExtensionCableArticle();

    CableArticleInformation? GetDms1ConnectionThirdExtensionCableArticle();

    bool IsDms2ConnectionSelectionStored();

    bool Dms2ConnectionUsesCabinetOptionSmc();

    EncoderType GetDms2EncoderType();

    SignalConnectionType GetDms2ConnectionType();

    CableSegmentationType? GetDms2CableSegmentationType();

    bool GetDms2UseSecondSmxSlot();

    void SetDms2CableSegmentationType(CableSegmentationType? value);

    bool GetDms2UseAsSingleSafetyEncoder();

    bool GetDms2UseAsDualSafetyEncoder();

    ConnectorType GetDms2ConnectorType();

    bool? GetAddDms2MountingComponents();

    NumericInputValue GetDms2BasicCableMinLength();

    NumericInputValue GetDms2FirstExtensionCableMinLength();

    NumericInputValue GetDms2SecondExtensionCableMinLength();

    NumericInputValue GetDms2ThirdExtensionCableMinLength();

    IEnumerable<CableArticleInformation> GetDms2ConnectionArticles();

    CableArticleInformation? GetDms2ConnectionBasicCableArticle();

    CableArticleInformation? GetDms2ConnectionFirstExtensionCableArticle();

    CableArticleInformation? GetDms2ConnectionSecondExtensionCableArticle();

    CableArticleInformation? GetDms2ConnectionThirdExtensionCableArticle();

    #endregion

    #region Read methods for the power connection

    bool IsPowerConnectionSelectionStored();

    /// <summary>
    /// Nullable like the other power settings, which ICable sets together in
    /// SetPowerConnectionSelection.
    /// </summary>
    int? GetPowerCableAmbientTemperature();

    CableSegmentationType? GetPowerCableSegmentationType();

    bool? GetAddPowerMountingComponents();

    S120MoMoPowerConnectorType? GetPowerConnectorType();

    NumericInputValue GetPowerBasicCableMinLength();

    NumericInputValue GetPowerAdapterCableMinLength();

    NumericInputValue GetPowerFirstExtensionCableMinLength();

    NumericInputValue GetPowerSecondExtensionCableMinLength();

    NumericInputValue GetPowerThirdExtensionCableMinLength();

    IEnumerable<CableArticleInformation> GetPowerConnectionArticles();

    CableArticleInformation? GetPowerConnectionBasicCableArticle();

    CableArticleInformation? GetPowerConnectionAdapterCableArticle();

    CableArticleInformation? GetPowerConnectionFirstExtensionCableArticle();

    CableArticleInformation? GetPowerConnectionSecondExtensionCableArticle();

    CableArticleInformation? GetPowerConnectionThirdExtensionCableArticle();

    #endregion

    #region Read methods for the validation state and result of the cable connections

    ValidationState GetCableConnectionsValidationState();

    /// <summary>
    /// The result is nullable while the state is not, and ICable has a separate delete method for
    /// the result only.
    /// </summary>
    ConnValidationResult4AllConn? GetCableConnectionsValidationResult();

    #endregion

    #region Methods to handle CableConnectionType connections amongst adapters

    /// <summary>
    /// Both lookups take a CableConnectionType and return a string id, one for the DQ endpoint and
    /// one for the 24V consumer.
    /// </summary>
    string GetDqEndpointId(CableConnectionType cableConnectionType);

    string Get24VConsumerId(CableConnectionType cableConnectionType);

    /// <summary>
    /// Takes one axis id and one connection type to leave out of the project-wide
    /// Smc40InfoProvider.
    /// </summary>
    Smc40InfoProvider GetProjectWideSmc40Info(string axisId2Ignore, CableConnectionType cableConnType2Ignore);

    #endregion
}
