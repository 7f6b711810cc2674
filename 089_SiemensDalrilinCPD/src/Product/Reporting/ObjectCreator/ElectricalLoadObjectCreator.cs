/*
 * Routes each report table and symbol request for an electrical load or infeed to either the IEC
 * creator or the UL creator, depending on whether the model from GetElectricalLoad or GetInfeed is
 * an IEC or UL type. Both creators are built once in the constructor and only read afterwards; no
 * other state is kept. A null device gives an empty TableReportingObject or a null control, except
 * in the soft starter methods, which pass it to ArgumentValidator.AssertNotNull. Every routing
 * method tests IEC first, so a model of neither kind gets an empty table or null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Controls;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;



namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;

/// <summary>
///     The class generates the reporting tables for the electrical load
/// </summary>
[SuppressMessage("ReSharper", "StringLiteralTypo")]
[SuppressMessage("ReSharper", "CommentTypo")]
[SuppressMessage("ReSharper", "IdentifierTypo")]
internal class ElectricalLoadObjectCreator : ObjectCreatorBase, IElectricalLoadObjectCreator
{
    /// <summary>
    /// The two standard-specific creators. Both get the same service pair as this class, and being
    /// readonly they are set only in the constructor.
    /// </summary>
    private readonly ElectricalLoadIecObjectCreator m_IecObjectCreator;
    private readonly ElectricalLoadUlObjectCreator m_UlObjecCreator;

    public ElectricalLoadObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
    {
        m_IecObjectCreator = new ElectricalLoadIecObjectCreator(service, cpdService);
        m_UlObjecCreator = new ElectricalLoadUlObjectCreator(service, cpdService);
    }

    /// <inheritdoc />
    public TableReportingObject CreateInfeedSettingsTable(IReadOnlyGroup infeed)
    {
        if (infeed == null)
        {
            return new TableReportingObject();
        }

        // The infeed model is looked up here only to choose the creator; the chosen creator looks
        // it up again from the group it is given.
        InfeedBaseModel infeedModel = GetInfeed(infeed);
        if (infeedModel is InfeedIecModel)
        {
            return m_IecObjectCreator.CreateInfeedSettingsTable(infeed);
        }

        if (infeedModel is InfeedUlModel)
        {
            return m_UlObjecCreator.CreateInfeedSettingsTable(infeed);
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

        // Only the interface decides the route. The IEC creator then checks for the concrete
        // ElectricalLoadIecModel and returns an empty table for any other IEC implementation.
        ICpdElectricalLoad loadModel = GetElectricalLoad(device);
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateSettingsTable(device);
        }

        if (loadModel is IElectricalLoadUl)
        {
            return m_UlObjecCreator.CreateSettingsTable(device);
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

        ICpdElectricalLoad loadModel = GetElectricalLoad(device);

        // There is no UL branch, so a UL load always gets an empty table here.
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateParameterPeriodecIntermittentOperationTable(device);
        }
        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateAdvancedSettingsTable(IReadOnlyDevice device)
    {
        if (device == null)
        {
            return new TableReportingObject();
        }

        ICpdElectricalLoad loadModel = GetElectricalLoad(device);
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateAdvancedSettingsTable(device);
        }

        if (loadModel is IElectricalLoadUl )
        {
            return m_UlObjecCreator.CreateAdvancedSettingsTable(device);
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

        ICpdElectricalLoad loadModel = GetElectricalLoad(device);
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateCableCharacteristicsOutsideTable(device);
        }

        // A UL user-defined load gets no cable table. For IEC loads the same kind of decision is
        // left to ShowCableCharacteristics in the IEC creator.
        if (loadModel is IElectricalLoadUl ulLoad && ulLoad.IsUserDefinedLoad == false)
        {
            return m_UlObjecCreator.CreateCableCharacteristicsOutsideTable(device);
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

        // The IEC creator returns null for any model that is not IElectricalLoadIec, and that null
        // is what sends the request to the UL creator. An IEC load whose symbol creator itself
        // returns null also ends up asking the UL creator.
        Control iecControl = m_IecObjectCreator.CreateElectricLoadSymbol(load);
        if (iecControl == null)
        {
            Control ulControl = m_UlObjecCreator.CreateElectricLoadSymbol(load);
            return ulControl;
        }

        return iecControl;
    }

    /// <inheritdoc />
    public Control CreateTechPreviewSymbol(IReadOnlyDevice load)
    {
        if (load == null)
        {
            return null;
        }

        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateTechPreviewSymbol(load);
        }

        if (loadModel is IElectricalLoadUl )
        {
            return m_UlObjecCreator.CreateTechPreviewSymbol(load);
        }
        return null;
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterBasicTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        // The IsSoftstarterLoad check is made here because the IEC creator does not check the load
        // type; calling that creator directly skips this filter. The same pattern repeats in the
        // four soft starter methods below.
        if (loadModel is IElectricalLoadIec && IsSoftstarterLoad(load))
        {
            return m_IecObjectCreator.CreateSoftStarterBasicTable(load);
        }

        if (loadModel is IElectricalLoadUl && IsSoftstarterLoad(load))
        {
            return m_UlObjecCreator.CreateSoftStarterBasicTable(load);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterMotorTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        // Same routing and soft starter filter as CreateSoftStarterBasicTable, here for the motor
        // table.
        if (loadModel is IElectricalLoadIec && IsSoftstarterLoad(load))
        {
            return m_IecObjectCreator.CreateSoftStarterMotorTable(load);
        }

        if (loadModel is IElectricalLoadUl && IsSoftstarterLoad(load))
        {
            return m_UlObjecCreator.CreateSoftStarterMotorTable(load);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterLoadTypeTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        if (loadModel is IElectricalLoadIec && IsSoftstarterLoad(load))
        {
            return m_IecObjectCreator.CreateSoftStarterLoadTypeTable(load);
        }

        if (loadModel is IElectricalLoadUl && IsSoftstarterLoad(load))
        {
            return m_UlObjecCreator.CreateSoftStarterLoadTypeTable(load);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterAppParamTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        // Same routing and filter; a load that is not a soft starter load gets an empty table
        // whatever its standard.
        if (loadModel is IElectricalLoadIec && IsSoftstarterLoad(load))
        {
            return m_IecObjectCreator.CreateSoftStarterAppParamTable(load);
        }

        if (loadModel is IElectricalLoadUl && IsSoftstarterLoad(load))
        {
            return m_UlObjecCreator.CreateSoftStarterAppParamTable(load);
        }

        return new TableReportingObject();
    }

    /// <inheritdoc />
    public TableReportingObject CreateSoftStarterAdditionalFuncTable(IReadOnlyDevice load)
    {
        ArgumentValidator.AssertNotNull(() => load);
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        if (loadModel is IElectricalLoadIec && IsSoftstarterLoad(load))
        {
            return m_IecObjectCreator.CreateSoftStarterAdditionalFuncTable(load);
        }

        if (loadModel is IElectricalLoadUl && IsSoftstarterLoad(load))
        {
            return m_UlObjecCreator.CreateSoftStarterAdditionalFuncTable(load);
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

        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        // The IEC creator additionally requires IsPowerSupplyLoad, so other IEC loads still get an
        // empty table.
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateSitopSelectionTable(load);
        }

        if (loadModel is IElectricalLoadUl )
        {
            return m_UlObjecCreator.CreateSitopSelectionTable(load);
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

        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        // Only IEC loads can produce a power socket table; a UL load falls through to the empty
        // table.
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreatePowerSocketSelectionTable(load);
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
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);

        // The IEC creator additionally requires LoadType MotorSinamicsControlled before building
        // the table.
        if (loadModel is IElectricalLoadIec)
        {
            return m_IecObjectCreator.CreateSinamicsSelectionTable(load);
        }

        if (loadModel is IElectricalLoadUl)
        {
            return m_UlObjecCreator.CreateSinamicsSelectionTable(load);
        }
        return new TableReportingObject();
    }

    /// <inheritdoc />
    public bool IsUlLoad(IReadOnlyDevice load)
    {
        // Unlike the IEC creator's IsUlLoad, which always returns false, this checks the model and
        // returns true exactly when it implements IElectricalLoadUl.
        if (load == null)
        {
            return false;
        }
        ICpdElectricalLoad loadModel = GetElectricalLoad(load);
        if (loadModel is IElectricalLoadUl)
        {
            return true;
        }
        return false;
    }
}
