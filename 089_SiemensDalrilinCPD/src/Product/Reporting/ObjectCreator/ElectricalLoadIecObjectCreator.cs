/*
 * Builds the IEC-side report tables and symbols for an electrical load or an infeed. A null
 * device, or a model that is not an ElectricalLoadIecModel or InfeedIecModel, gives an empty
 * TableReportingObject, or null for a symbol. Each public method looks the model up through the
 * base class's GetElectricalLoad or GetInfeed, checks its concrete type, and hands it to one of
 * seven per-kind creators. The creator is chosen by LoadType or by flags such as
 * IsPowerSupplyLoad. Those creators are built once in the constructor and are only read
 * afterwards, so the class holds no other state and its methods can be called in any order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Controls;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;





using Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.ElectricalLoad.Iec.SinamicsControlled;



namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;

/// <summary>
///     The class generates the reporting tables for the IEC electrical load
/// </summary>
[SuppressMessage("ReSharper", "StringLiteralTypo")]
[SuppressMessage("ReSharper", "CommentTypo")]
internal class ElectricalLoadIecObjectCreator : ObjectCreatorBase, IElectricalLoadObjectCreator
{
    /// <summary>
    /// One creator per load kind. Each gets the same service pair as this class, and because the
    /// fields are readonly they are assigned only in the constructor.
    /// </summary>
    private readonly ElectricalLoadUserDefinedIecObjectCreator m_IecUserDefined;
    private readonly ElectricalLoadPowerSupplyIecObjectCreator m_IecPowerSupply;
    private readonly ElectricalLoadPowerSocketIecObjectCreator m_IecPowerSocket;
    /// <summary>
    /// Serves the tables that do not depend on the load kind: the outside-cabinet cable table and
    /// the infeed settings table.
    /// </summary>
    private readonly ElectricalLoadIecCommonObjectCreator m_IecCommon;
    /// <summary>
    /// Used for any LoadType not matched in the switches below. It is also the only source of the
    /// periodic intermittent operation table, and of symbols for loads that are neither
    /// user-defined nor power supply.
    /// </summary>
    private readonly ElectricalLoadMotorDirectOnlineIecObjectCreator m_IecMotorDirect;
    private readonly ElectricalLoadMotorSoftStartedObjectCreator m_IecMotorSoftStarted;
    private readonly ElectricalLoadSinamicsControlledObjectCreator m_IecSinamics;

    /// <summary>
    /// All seven creators are created eagerly, so every field is non-null once construction
    /// finishes.
    /// </summary>
    public ElectricalLoadIecObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
    {
        m_IecUserDefined = new ElectricalLoadUserDefinedIecObjectCreator(service, cpdService);
        m_IecCommon = new ElectricalLoadIecCommonObjectCreator(service, cpdService);
        m_IecMotorDirect = new ElectricalLoadMotorDirectOnlineIecObjectCreator(service, cpdService);
        m_IecMotorSoftStarted = new ElectricalLoadMotorSoftStartedObjectCreator(service, cpdService);
        m_IecPowerSupply = new ElectricalLoadPowerSupplyIecObjectCreator(service, cpdService);
        m_IecPowerSocket = new ElectricalLoadPowerSocketIecObjectCreator(service, cpdService);
        m_IecSinamics = new ElectricalLoadSinamicsControlledObjectCreator(service, cpdService);
    }

        /// <inheritdoc />
        public TableReportingObject CreateAdvancedSettingsTable(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new TableReportingObject();
        }

        // The model must be the concrete ElectricalLoadIecModel; a UL model or any other model
        // falls through to the empty table at the end.
        if (GetElectricalLoad(device) is ElectricalLoadIecModel ecModel)
        {
            switch (ecModel.LoadType)
            {
                case CpdElectricalLoadType.UserDefinedLoad:
                    return m_IecUserDefined.CreateAdvancedSettings(ecModel);
                case CpdElectricalLoadType.PowerSupply:
                    return m_IecPowerSupply.CreateAdvancedSettings(ecModel);
                case CpdElectricalLoadType.PowerSocket:
                    return m_IecPowerSocket.CreateAdvancedSettings(ecModel);
                // Soft-started motor loads take their advanced settings from the soft started motor creator.
                case CpdElectricalLoadType.MotorSoftStarted:
                    return m_IecMotorSoftStarted.CreateAdvancedSettings(ecModel);
                case CpdElectricalLoadType.MotorSinamicsControlled:
                    return m_IecSinamics.CreateAdvancedSettings(ecModel);
                // Every load type without its own case, direct-online motors included, is reported
                // with the direct-online motor creator's tables, so a new LoadType gets those
                // unless a case is added here.
                default:
                    return m_IecMotorDirect.CreateAdvancedSettings(ecModel);
            }
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateCableCharacteristicsOutsideTable(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new TableReportingObject();
        }
        if (GetElectricalLoad(device) is ElectricalLoadIecModel iecLoad)
        {
            // Whether the table is shown depends on the load kind and location, as decided in
            // ShowCableCharacteristics; otherwise the empty table below is returned.
            if (ShowCableCharacteristics(iecLoad))
            {
                return m_IecCommon.CreateCableCharacteristicsOutsideTableIec(iecLoad);
            }
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public Control CreateElectricLoadSymbol(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return null;
        }

        // No IEC type check is made here. GetIecSymbols returns null for a non-IEC model, and
        // ElectricalLoadObjectCreator takes that null as the cue to ask the UL creator.
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        return GetIecSymbols(loadModel);
    }

    /// <inheritdoc />
    public Control CreateTechPreviewSymbol(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return null;
        }
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        // A null model gives no badge. So does a null CpdService, because the null-conditional
        // chain yields null and the ?? false turns that into "not tech preview".
        if (loadModel is not null && (CpdService?.DisclaimerService.IsLoadTypeTechPreview(loadModel.LoadType) ?? false))
        {
            return new TechPreviewBadge();
        }
        return null;
    }

    /// <inheritdoc />
    public TableReportingObject CreateInfeedSettingsTable(IReadOnlyGroup infeed)
    {
        if (infeed == null)
        {
            return new TableReportingObject();
        }

        // Only an InfeedIecModel is handled, and its table is built from its InfeedSettings alone.
        if (GetInfeed(infeed) is InfeedIecModel infeedModel)
        {
            return m_IecCommon.CreateInfeedSettingsTable(infeedModel.InfeedSettings);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSettingsTable(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new TableReportingObject();
        }

        if (GetElectricalLoad(device) is ElectricalLoadIecModel ecModel)
        {
            switch (ecModel.LoadType)
            {
                case CpdElectricalLoadType.UserDefinedLoad:
                    return m_IecUserDefined.CreateSettingsTable(ecModel);
                case CpdElectricalLoadType.PowerSupply:
                    return m_IecPowerSupply.CreateSettingsTable(ecModel);
                case CpdElectricalLoadType.PowerSocket:
                    return m_IecPowerSocket.CreateSettingsTable(ecModel);
                case CpdElectricalLoadType.MotorSoftStarted:
                    // A soft-started motor has no settings table of its own; its data is reported through the
                    // soft starter tables.
                    return new TableReportingObject();
                case CpdElectricalLoadType.MotorSinamicsControlled:
                    return m_IecSinamics.CreateSettingsTable(ecModel);
                default:
                    return m_IecMotorDirect.CreateSettingsTable(ecModel);
            }
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateParameterPeriodecIntermittentOperationTable(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new TableReportingObject();
        }

        if (GetElectricalLoad(device) is ElectricalLoadIecModel ecModel)
        {
            // The LoadType is not checked, so every IEC load, whatever its kind, is handed to the
            // direct-online motor creator for this table.
            return m_IecMotorDirect.CreateParameterPeriodecIntermittentOperationTable(ecModel);
        }
        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterBasicTable(IReadOnlyDevice load)
    {
        // Unlike the other methods, a null device is not answered with an empty table here or in
        // the other soft starter methods; it is handed to ArgumentValidator.AssertNotNull.
        ArgumentValidator.AssertNotNull(() => load);

        // The LoadType is not checked here. ElectricalLoadObjectCreator filters with
        // IsSoftstarterLoad before calling, but a direct caller gets soft starter tables for any
        // IEC load.
        if (GetElectricalLoad(load) is ElectricalLoadIecModel ecModel)
        {
            return m_IecMotorSoftStarted.CreateSoftStarterBasicTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterMotorTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        if (GetElectricalLoad(load) is ElectricalLoadIecModel ecModel)
        {
            return m_IecMotorSoftStarted.CreateSoftStarterMotorTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterLoadTypeTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        if (GetElectricalLoad(load) is ElectricalLoadIecModel ecModel)
        {
            return m_IecMotorSoftStarted.CreateSoftStarterLoadTypeTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterAppParamTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        if (GetElectricalLoad(load) is ElectricalLoadIecModel ecModel)
        {
            return m_IecMotorSoftStarted.CreateSoftStarterAppParamTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterAdditionalFuncTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);

        if (GetElectricalLoad(load) is ElectricalLoadIecModel ecModel)
        {
            return m_IecMotorSoftStarted.CreateSoftStarterAdditionalFuncTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSitopSelectionTable(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return new TableReportingObject();
        }

        // The property pattern requires IsPowerSupplyLoad to be true, so other IEC loads get an
        // empty table and never reach the power supply creator.
        if (GetElectricalLoad(load) is ElectricalLoadIecModel { IsPowerSupplyLoad: true } ecModel)
        {
            return m_IecPowerSupply.CreateSitopSelectionTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreatePowerSocketSelectionTable(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return new TableReportingObject();
        }

        if (GetElectricalLoad(load) is ElectricalLoadIecModel { IsPowerSocketLoad: true } ecModel)
        {
            return m_IecPowerSocket.CreatePowerSocketSelectionTable(ecModel);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSinamicsSelectionTable(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return new TableReportingObject();
        }

        // Only a load whose LoadType is MotorSinamicsControlled gets the drive selection table;
        // every other IEC load gets an empty one.
        if (GetElectricalLoad(load) is ElectricalLoadIecModel { LoadType:CpdElectricalLoadType.MotorSinamicsControlled} ecModel)
            {
                return m_IecSinamics.CreateDriveSelectionPropertiesTable(ecModel);
            }

        return new TableReportingObject();
        }

        /// <inheritdoc />
        public bool IsUlLoad(IReadOnlyDevice load)
    {
        // This creator never reports a UL load, whatever the device. ElectricalLoadObjectCreator
        // answers IsUlLoad itself instead of delegating here.
        return false;
    }

    /// <summary>
    /// Picks the symbol creator by flags rather than by LoadType: user-defined first, then power
    /// supply. Every other IEC load, power sockets and Sinamics motors included, gets the
    /// direct-online motor symbol. A model that is not IElectricalLoadIec, null included, yields
    /// null.
    /// </summary>
    private Control GetIecSymbols(ICpdElectricalLoad loadModel)
    {
        if (loadModel is IElectricalLoadIec ecLoad)
        {
            if (loadModel.IsUserDefinedLoad)
            {
                return m_IecUserDefined.GetLoadSymbol(ecLoad);
            }

            if (ecLoad.IsPowerSupplyLoad)
            {
                return m_IecPowerSupply.GetLoadSymbol(ecLoad);
            }

            return m_IecMotorDirect.GetLoadSymbol(ecLoad);
        }

        return null;
    }

    /// <summary>
    /// The checks run in order and the first match wins. A Sinamics motor outside the cabinet
    /// returns true at the third check, and one inside returns false at the fourth. A direct-online
    /// motor returns true at the fifth check whatever its location. A user-defined load is true
    /// only when it is outside the cabinet and its kind is not Conveying.
    /// </summary>
    private static bool ShowCableCharacteristics(IElectricalLoadIec iecLoad)
    {
        if (iecLoad.IsPowerSupplyLoad || iecLoad.IsPowerSocketLoad)
        {
            return false;
        }

        if (iecLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
        {
            return false;
        }

        // A Sinamics load whose LoadLocation is neither of these two values falls through to the
        // user-defined checks below.
        if (iecLoad is { LoadType: CpdElectricalLoadType.MotorSinamicsControlled, LoadLocation: LoadLocation.OutsideCabinet})
        {
            return true;
        }

        if (iecLoad is { LoadType: CpdElectricalLoadType.MotorSinamicsControlled, LoadLocation: LoadLocation.InsideCabinet })
        {
            return false;
        }

        if (iecLoad.IsUserDefinedLoad is false)
        {
            return true;
        }

        // If UserDefinedLoad is null, the ?. yields null, which counts as "not Conveying". So a
        // user-defined load outside the cabinet with no user-defined data still shows the table.
        if (iecLoad.LoadLocation is LoadLocation.OutsideCabinet && iecLoad.UserDefinedLoad?.KindOfLoad is not KindOfLoad.Conveying &&
            iecLoad.UserDefinedLoad?.KindOfLoad is not KindOfLoad.Conveying)
        {
            return true;
        }
            
        return false;
    }
}
