/*
 * Builds the report pieces for one electrical load. Symbols come back as WPF controls. Settings,
 * periodic operation, advanced, cable, soft starter, Sitop, power socket and Sinamics content come
 * back as TableReportingObject tables. Boolean and KindOfLoad queries classify the device as
 * user-defined, soft starter or UL.
 */
using System.Windows.Controls;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces
{
    public interface IElectricalLoadObjectCreator
    {
        Control CreateElectricLoadSymbol(IReadOnlyDevice load);
        Control CreateTechPreviewSymbol(IReadOnlyDevice load);
        /// <summary>
        /// Unlike the other table builders here, this one takes the infeed group rather than a
        /// device.
        /// </summary>
        TableReportingObject CreateInfeedSettingsTable(IReadOnlyGroup infeed);
        TableReportingObject CreateSettingsTable(IReadOnlyDevice device);
        TableReportingObject CreateParameterPeriodecIntermittentOperationTable(IReadOnlyDevice device);
        TableReportingObject CreateAdvancedSettingsTable(IReadOnlyDevice device);
        TableReportingObject CreateCableCharacteristicsOutsideTable(IReadOnlyDevice device);
        /// <summary>
        /// These queries let a caller decide which of the tables above apply to a load before
        /// building them.
        /// </summary>
        bool IsUserDefinedLoad(IReadOnlyDevice load);
        bool IsSoftstarterLoad(IReadOnlyDevice load);
        KindOfLoad UserDefinedLoadType(IReadOnlyDevice load);
        TableReportingObject CreateSoftStarterBasicTable(IReadOnlyDevice load);
        TableReportingObject CreateSoftStarterMotorTable(IReadOnlyDevice load);
        TableReportingObject CreateSoftStarterLoadTypeTable(IReadOnlyDevice load);
        TableReportingObject CreateSoftStarterAppParamTable(IReadOnlyDevice load);
        TableReportingObject CreateSoftStarterAdditionalFuncTable(IReadOnlyDevice load);
        TableReportingObject CreateSitopSelectionTable(IReadOnlyDevice load);
        TableReportingObject CreatePowerSocketSelectionTable(IReadOnlyDevice load);
        TableReportingObject CreateSinamicsSelectionTable(IReadOnlyDevice load);
        bool IsUlLoad(IReadOnlyDevice load);
    }
}
