/*
 * Write side of a cable: extends IReadOnlyCable with methods that store, update or remove the
 * selection of each connection (power, signal, brake, temperature and the two
 * DRIVE-Signal-Modules), plus the validation state and result of all connections. Each Set method
 * receives the whole selection in one call, usually a segmentation choice, a mounting-component
 * flag, minimum lengths as NumericInputValue and the list of chosen CableArticleInformation. Each
 * Remove method takes no arguments, and each Update method takes one article.
 */
using Shared.Cable.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

public interface ICable : IReadOnlyCable, IReadOnlyNamedIdentifiable
{
    #region Write methods for the power connection

    /// <summary>
    /// The five minimum lengths cover the basic cable, the adapter cable and up to three
    /// extensions. Among the Set methods, only the power selection also carries an ambient
    /// temperature and a power connector type.
    /// </summary>
    void SetPowerConnectionSelection(int powerCableAmbientTemperature, CableSegmentationType cableSegmentationType, bool addMountingComponents, 
        S120MoMoPowerConnectorType powerConnectorType,
        NumericInputValue basicCableMinLength, NumericInputValue adapterCableMinLength, 
        NumericInputValue extension1MinLength, NumericInputValue extension2MinLength, 
        NumericInputValue extension3MinLength, IEnumerable<CableArticleInformation> connectionArticles);

    /// <summary>
    /// Receives a single article rather than a list, unlike SetPowerConnectionSelection.
    /// </summary>
    void UpdatePowerConnectionSelectionArticle(CableArticleInformation connectionArticleToUpdate);

    void RemovePowerConnectionSelection();

    #endregion

    #region Write methods for the validation state and result of the cable connections

    void SetCableConnectionsValidationState(ValidationState validationState);

    /// <summary>
    /// ConnValidationResult4AllConn covers all connections at once and is kept apart from the state
    /// passed to SetCableConnectionsValidationState.
    /// </summary>
    void SetCableConnectionsValidationResult(ConnValidationResult4AllConn validationResult);

    void DeleteCableConnectionsValidationResult();

    #endregion

    #region Write methods for the signal connection

    /// <summary>
    /// Takes the same length parameters as the power selection, plus the signal connection type and
    /// the second-SMx-slot flag.
    /// </summary>
    void SetSignalConnectionSelection(SignalConnectionType signalConnectionType, bool useSecondSmxSlot, CableSegmentationType cableSegmentationType, 
        bool addMountingComponents,
        NumericInputValue basicCableMinLength, NumericInputValue adapterCableMinLength, 
        NumericInputValue extension1MinLength, NumericInputValue extension2MinLength, 
        NumericInputValue extension3MinLength, IEnumerable<CableArticleInformation> connectionArticles);

    void RemoveSignalConnectionSelection();

    void UpdateSignalConnectionSelectionArticle(CableArticleInformation connectionArticleToUpdate);

    /// <summary>
    /// Dms1 and Dms2 each have their own update method, and each takes only a basic-cable article.
    /// </summary>
    void UpdateDms1ConnectionBasicCableArticle(CableArticleInformation connectionBasicCableArticleToUpdate);

    void UpdateDms2ConnectionBasicCableArticle(CableArticleInformation connectionBasicCableArticleToUpdate);

    #endregion

    #region Write methods for the brake connection

    /// <summary>
    /// The brake selection has only a basic cable length and the articles, with no segmentation,
    /// adapter or extension inputs.
    /// </summary>
    void SetBrakeConnectionSelection(NumericInputValue basicCableLength, IEnumerable<CableArticleInformation> connectionArticles);

    void RemoveBrakeConnectionSelection();

    #endregion

    #region Write methods for the temperature, DRIVE-Signal-Modules 1 and 2 connection

    /// <summary>
    /// The temperature selection adds the encoder type to the signal-style parameters.
    /// </summary>
    void SetTemperatureConnectionSelection(EncoderType encoderType, SignalConnectionType signalConnectionType, 
        bool useSecondSmxSlot, CableSegmentationType cableSegmentationType, bool addMountingComponents, 
        NumericInputValue basicCableMinLength, NumericInputValue adapterCableMinLength, NumericInputValue extension1MinLength, 
        NumericInputValue extension2MinLength, NumericInputValue extension3MinLength, IEnumerable<CableArticleInformation> connectionArticles);

    void RemoveTemperatureConnectionSelection();

    /// <summary>
    /// Sets the DRIVE-Signal-Module 1 and temperature selections in one call. The parameters form
    /// two groups, suffixed Dms1 and Temperature, and only the temperature group has an adapter
    /// cable minimum length.
    /// </summary>
    void SetDms1AndTemperatureConnectionSelection(EncoderType encoderTypeDms1, SignalConnectionType signalConnectionTypeDms1, 
        bool useSecondSmxSlotDms1, ConnectorType connectorTypeDms1, bool useAsSingleSafetyEncoderDms1, bool useAsDualSafetyEncoderDms1, 
        CableSegmentationType cableSegmentationTypeDms1, bool addMountingComponentsDms1, 
        NumericInputValue basicCableMinLengthDms1, NumericInputValue extension1MinLengthDms1, NumericInputValue extension2MinLengthDms1, 
        NumericInputValue extension3MinLengthDms1, IEnumerable<CableArticleInformation> connectionArticlesDms1, 
        EncoderType encoderTypeTemperature, SignalConnectionType signalConnectionTypeTemperature, 
        bool useSecondSmxSlotTemperature, CableSegmentationType cableSegmentationTypeTemperature, bool addMountingComponentsTemperature, 
        NumericInputValue basicCableMinLengthTemperature, NumericInputValue adapterCableMinLengthTemperature, NumericInputValue extension1MinLengthTemperature, 
        NumericInputValue extension2MinLengthTemperature, NumericInputValue extension3MinLengthTemperature, IEnumerable<CableArticleInformation> connectionArticlesTemperature);

    void RemoveDms1AndTemperatureConnectionSelection();

    /// <summary>
    /// DMS selections add the connector type and the single and dual safety encoder flags, and they
    /// have no adapter cable length; removeTemperatureConnection appears only on Dms1.
    /// </summary>
    void SetDms1ConnectionSelection(EncoderType encoderType, SignalConnectionType signalConnectionType, 
        bool useSecondSmxSlot, ConnectorType connectorType, bool useAsSingleSafetyEncoder, bool useAsDualSafetyEncoder, 
        CableSegmentationType cableSegmentationType, bool addMountingComponents, 
        NumericInputValue basicCableMinLength, NumericInputValue extension1MinLength, NumericInputValue extension2MinLength, 
        NumericInputValue extension3MinLength, IEnumerable<CableArticleInformation> connectionArticles, bool removeTemperatureConnection);

    void RemoveDms1ConnectionSelection();

    /// <summary>
    /// The parameters match SetDms1ConnectionSelection without removeTemperatureConnection.
    /// </summary>
    void SetDms2ConnectionSelection(EncoderType encoderType, SignalConnectionType signalConnectionType, 
        bool useSecondSmxSlot, ConnectorType connectorType, bool useAsSingleSafetyEncoder, bool useAsDualSafetyEncoder,
        CableSegmentationType cableSegmentationType, bool addMountingComponents, 
        NumericInputValue basicCableMinLength, NumericInputValue extension1MinLength, NumericInputValue extension2MinLength, 
        NumericInputValue extension3MinLength, IEnumerable<CableArticleInformation> connectionArticles);

    void RemoveDms2ConnectionSelection();

    #endregion
}
