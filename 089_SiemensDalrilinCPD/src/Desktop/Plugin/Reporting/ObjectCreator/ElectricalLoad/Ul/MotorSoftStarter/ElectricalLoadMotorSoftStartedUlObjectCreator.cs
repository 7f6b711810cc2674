/*
 * Builds the report tables for a UL load started through a soft starter, plus the load's symbol
 * control. Each table method returns an empty TableReportingObject for a null load. Otherwise it
 * creates ElectricalLoadUlSettingsResources, StsElectricalLoadSettingsResources or both from the
 * load and collects label/value rows. It passes them, the Settings/Value headings and a title from
 * the resources to TableReportingObjectCreator.CreateTable. General load data such as type,
 * location and rated current comes from the UL resources, while soft-starter labels and values
 * come from the Sts resources, which are also given CpdService. Flags on the Sts resources decide
 * which optional rows are added, so the row count varies from load to load, and each call builds
 * fresh resource objects.
 */
using Siemens.Dalrilin.CPD.Product.Common;
using System.Collections.Generic;
using System.Windows.Controls;


using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;

using Siemens.Dalrilin.CPD.CpdAssistant;

using Siemens.Dalrilin.CPD.Product.Reporting;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

using Siemens.Dalrilin.CPD.Product.Objects.Load;


using Siemens.Dalrilin.CPD.SLD;
using Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses;
using Siemens.Dalrilin.CPD.SLD.ViewModels;
using Siemens.Dalrilin.CPD.SLD.Views;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.ElectricalLoad.Ul.MotorSoftStarter
{
    /// <summary>
    /// ObjectCreator for eletricalLoad UL MotorStartet
    /// </summary>
    internal class ElectricalLoadMotorSoftStartedUlObjectCreator : ObjectCreatorBase
    {
        //// Table header
        private const string m_Header1 = "Settings";
        /// <summary>
        /// Column headings shared by every table in this class: m_Header1 heads the label column
        /// and this one the value column, both passed to CreateTable before the title.
        /// </summary>
        private const string m_Header2 = "Value";

        /// <summary>
        /// Initializes a new instance of <see cref="ElectricalLoadMotorSoftStartedUlObjectCreator"/> class
        /// </summary>
        /// <param name="service"></param>
        /// <param name="cpdService"></param>
        public ElectricalLoadMotorSoftStartedUlObjectCreator(ICpdServiceContainer service, ICpdService cpdService) : base(service, cpdService)
        {
        }

        /// <summary>
        /// Create symbol element
        /// </summary>
        /// <param name="load">load from document</param>
        /// <returns></returns>
        public Control GetUlLoadSymbol(IElectricalLoadUl load)
        {
            // Under unit tests a bare Control is returned, so no LoadFactory or LoadTypeView is
            // built.
            if (TestDetector.IsUnitTest)
            {
                return new Control();
            }

            //// create StartingDeviceViewModel with factory
            var sldConfigViewModel = new LoadFactory(CpdService).GetLoadTypeSymbol(load);

            //// return UserControlView with data context
            LoadTypeView view = new LoadTypeView();
            // The symbol view model becomes the view's data context, which is where the view's
            // bindings read from.
            view.DataContext = sldConfigViewModel;
            return view;
        }

        /// <summary>
        /// Basic soft starter table, holding a single load type row from the UL resources.
        /// </summary>
        internal TableReportingObject CreateSoftStarterBasicTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                ElectricalLoadUlSettingsResources electricalLoadUlSettingsResources = new(this.Service, load);

                // The Sts resources are created here only to supply the table title.
                StsElectricalLoadSettingsResources stsElectricalLoadSettingsResources = new (this.Service, load, this.CpdService);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_TypeOfLoad, electricalLoadUlSettingsResources.Value_TypeOfLoad));

                // The title comes from the Sts resources while the only row comes from the UL
                // resources.
                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, stsElectricalLoadSettingsResources.Text_SoftStarterBasicSettings, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        internal TableReportingObject CreateSoftStarterMotorTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                StsElectricalLoadSettingsResources stsElectricalLoadSettingsResources = new (this.Service, load, this.CpdService);
                ElectricalLoadUlSettingsResources electricalLoadUlSettingsResources = new(this.Service, load);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // The first row states how the motor was chosen;
                // StsRatedCurrentRadioButtonIsChecked then picks whether the rated power or the
                // rated current row follows.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_SoftStarterMotorSelection, stsElectricalLoadSettingsResources.Value_SoftStarterMotorSelection));

                // When the rated-current choice is not checked, rated power is reported. In either
                // branch, a second row with an empty label carries the matching error message if
                // the Sts resources flag an error.
                if (!stsElectricalLoadSettingsResources.StsRatedCurrentRadioButtonIsChecked)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsRatedPower, stsElectricalLoadSettingsResources.Value_StsRatedPower));

                    if (stsElectricalLoadSettingsResources.RatedPowerError)
                    {
                        // The empty label leaves the first column blank, so the message sits under
                        // the rated power value as a note.
                        tableRows.Add(new TableRowReportingObject(string.Empty, stsElectricalLoadSettingsResources.Value_GetRatedPowerErrorMessage));
                    }
                }
                else
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsRatedCurrent, stsElectricalLoadSettingsResources.Value_StsRatedCurrent));

                    if (stsElectricalLoadSettingsResources.RatedCurrentError)
                    {
                        tableRows.Add(new TableRowReportingObject(string.Empty, stsElectricalLoadSettingsResources.Value_GetRatedCurrentErrorMessage));
                    }
                }

                // Nine rows follow whichever branch ran above. With the selection row and one
                // rated row the table has at least 11 rows; adding an error row and both optional
                // torque rows gives at most 14.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_NumberOfPoles, stsElectricalLoadSettingsResources.Value_NumberOfPoles));
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_UsedServiceFactor, stsElectricalLoadSettingsResources.Value_UsedServiceFactor));
                // Article number, efficiency class and manufacturer take their labels from the UL
                // resources but their values from the Sts resources.
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_ArticleNumber, stsElectricalLoadSettingsResources.Value_StsArticleNumber));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_LoadUlEfficiencyClass, stsElectricalLoadSettingsResources.Value_StsEfficiencyClass));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_Manufacturer, stsElectricalLoadSettingsResources.Value_StsManufacturer));
                // The appended space makes these label strings differ from the Text_StsRatedPower
                // and Text_StsRatedCurrent labels used in the earlier row; the values here are the
                // motor's own rated power and current.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsRatedPower + ' ', stsElectricalLoadSettingsResources.Value_StsMotorRatedPower));
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsRatedCurrent + ' ', stsElectricalLoadSettingsResources.Value_StsMotorRatedCurrent));
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RatedTorque, stsElectricalLoadSettingsResources.Value_StsMotorRatedTorque));
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RelativeStartingTorque, stsElectricalLoadSettingsResources.Value_RelativeStartingTorqueul));

                // Breakdown and pull-up torque rows each appear only when their own visibility
                // flag on the Sts resources is set.
                if (stsElectricalLoadSettingsResources.IsRelativeBreakdownTorqueVisible)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RelativeBreakdownTorque, stsElectricalLoadSettingsResources.Value_RelativeBreakdownTorqueValue));
                }

                if (stsElectricalLoadSettingsResources.IsRelativePullupTorqueVisible)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RelativePullUpTorque, stsElectricalLoadSettingsResources.Value_RelativePullupTorque));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, stsElectricalLoadSettingsResources.Text_SoftStarterMotorConfiguratorHeader, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Load type table, whose layout depends on whether the simulation is based on a load
        /// class.
        /// </summary>
        internal TableReportingObject CreateSoftStarterLoadTypeTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                StsElectricalLoadSettingsResources stsElectricalLoadSettingsResources = new(this.Service, load, this.CpdService);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // The first row shows the load selection; IsSimulationBasedOnLoadClass then picks
                // between the detailed load description and the load class summary.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_SoftStarterLoadSelection, stsElectricalLoadSettingsResources.Value_SoftStarterLoadSelection));

                if (!stsElectricalLoadSettingsResources.IsSimulationBasedOnLoadClass)
                {
                    // The detailed branch lists load type, torque at rated speed, calculation
                    // method, moment of inertia and the three protection and certification rows,
                    // making 8 rows with the selection row.
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsLoadType, stsElectricalLoadSettingsResources.Value_StsLoadType));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StsTorqueAtRatedSpeed, stsElectricalLoadSettingsResources.Value_StsTorqueAtRatedSpeed));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_CalculationMethod, stsElectricalLoadSettingsResources.Value_CalculationMethod));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_MomentOfInertia, stsElectricalLoadSettingsResources.Value_MomentOfInertia));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_MotorOverLoadProtection, stsElectricalLoadSettingsResources.Value_MotorOverLoadProtection));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_ThermistorMotorProtection, stsElectricalLoadSettingsResources.Value_ThermistorMotorProtection));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_ExCertification, stsElectricalLoadSettingsResources.Value_ExCertification));

                    // When IsLoadMomentOfInertiaCalculationMethodStartingTime is set, starting
                    // method and starting time are appended, giving 10 rows.
                    if (stsElectricalLoadSettingsResources.IsLoadMomentOfInertiaCalculationMethodStartingTime)
                    {
                        tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StartingMethod, stsElectricalLoadSettingsResources.Value_StartingMethod));
                        tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StartingTime, stsElectricalLoadSettingsResources.Value_StartingTime));
                    }
                }
                else
                {
                    // The load class branch lists class type, estimated starting time and relative
                    // starting current limit, then the same overload, thermistor and Ex
                    // certification rows as the detailed branch: 7 rows in all.
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_LoadClassType, stsElectricalLoadSettingsResources.Value_LoadClassType));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_EstimatedStartingTime, stsElectricalLoadSettingsResources.Value_EstimatedStartingTime));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RelStartingCurrentLimit, stsElectricalLoadSettingsResources.Value_RelStartingCurrentLimit));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_MotorOverLoadProtection, stsElectricalLoadSettingsResources.Value_MotorOverLoadProtection));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_ThermistorMotorProtection, stsElectricalLoadSettingsResources.Value_ThermistorMotorProtection));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_ExCertification, stsElectricalLoadSettingsResources.Value_ExCertification));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, stsElectricalLoadSettingsResources.Text_SoftStarterLoadTypeHeader, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Application parameters table; its rows depend on four independent flags of the Sts
        /// resources.
        /// </summary>
        internal TableReportingObject CreateSoftStarterAppParamTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                StsElectricalLoadSettingsResources stsElectricalLoadSettingsResources = new(this.Service, load, this.CpdService);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // The relative starting current limit row is added under its own visibility flag,
                // separately from the IsCurrentLimiting check below.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_IsCurrentLimiting, stsElectricalLoadSettingsResources.Value_IsCurrentLimiting));

                if (stsElectricalLoadSettingsResources.IsRelativeCurrentLimitVisible)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RelativeStartingCurrentLimit, stsElectricalLoadSettingsResources.Value_RelativeStartingCurrentLimit));
                }

                // When IsCurrentLimiting is set, the absolute current limit is shown; otherwise
                // starting voltage and voltage ramp starting time are shown instead.
                if (stsElectricalLoadSettingsResources.IsCurrentLimiting)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_AbsoluteStartingCurrentLimit, stsElectricalLoadSettingsResources.Value_AbsoluteStartingCurrentLimit));
                }
                else
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_StartingVoltage, stsElectricalLoadSettingsResources.Value_StartingVoltage));
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_VoltageRampStartingTime, stsElectricalLoadSettingsResources.Value_VoltageRampStartingTime));
                }

                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_AppParam_RelativeStartingTorque, stsElectricalLoadSettingsResources.Value_AppParam_RelativeStartingTorque));

                // Real starting time is listed only when the voltage ramp is enabled; absolute
                // starting torque ends the table in every case.
                if (stsElectricalLoadSettingsResources.IsVoltageRampEnabled)
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_RealStartingTime, stsElectricalLoadSettingsResources.Value_RealStartingTime));
                }

                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_AbsoluteStartingTorque, stsElectricalLoadSettingsResources.Value_AbsoluteStartingTorque));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, stsElectricalLoadSettingsResources.Text_SoftStarterApplicationParametersHeader, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Additional functions table: starts and on period first, then only those further options
        /// that have a value.
        /// </summary>
        internal TableReportingObject CreateSoftStarterAdditionalFuncTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                StsElectricalLoadSettingsResources stsElectricalLoadSettingsResources = new(this.Service, load, this.CpdService);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();

                // Number of starts and on period are listed for every load; the Further options
                // row that follows has an empty value and serves as a heading for the option rows
                // beneath it.
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_NumberOfStarts, stsElectricalLoadSettingsResources.Value_NumberOfStarts));
                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_OnPeriod, stsElectricalLoadSettingsResources.Value_OnPeriod));

                tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions, string.Empty));

                // Each option value is read once into a local, so its property is evaluated a
                // single time for both the emptiness check and the row.
                string mountingConditionsValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_MountingConditions;
                string startingModeValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_StartingMode;
                string stoppingModeValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_StoppingMode;
                string specialFunctionsValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_SpecialFunctions;
                string communicationValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_Communication;
                string hmiValue = stsElectricalLoadSettingsResources.Value_FurtherOptions_HMI;

                // An option row is added only when its value is neither null nor empty. If all six
                // values are empty, the Further options heading row stands alone at the end of the
                // table.
                if (!string.IsNullOrEmpty(mountingConditionsValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_MountingConditions, mountingConditionsValue));
                }

                if (!string.IsNullOrEmpty(startingModeValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_StartingMode, startingModeValue));
                }

                if (!string.IsNullOrEmpty(stoppingModeValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_StoppingMode, stoppingModeValue));
                }

                if (!string.IsNullOrEmpty(specialFunctionsValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_SpecialFunction, specialFunctionsValue));
                }

                if (!string.IsNullOrEmpty(communicationValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_Communication, communicationValue));
                }

                if (!string.IsNullOrEmpty(hmiValue))
                {
                    tableRows.Add(new TableRowReportingObject(stsElectricalLoadSettingsResources.Text_FurtherOptions_HMI, hmiValue));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, stsElectricalLoadSettingsResources.Text_SoftStarterAdditionalFuncHeader, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// UL advanced settings table with exactly two rows: location of the load and part of the
        /// resulting current.
        /// </summary>
        internal TableReportingObject CreateAdvancedSettings(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                ElectricalLoadUlSettingsResources electricalLoadUlSettingsResources = new(this.Service, load);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_LocationOfLoad, electricalLoadUlSettingsResources.Value_LocationOfLoad));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_PartOfResultingCurrent, electricalLoadUlSettingsResources.Value_PartOfResultingCurrent));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, electricalLoadUlSettingsResources.Text_ElectricalLoadAdvancedSettings, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }

        /// <summary>
        /// Create "Brief description of the circuit" table for electrical load Ul model
        /// </summary>
        /// <param name="load">load Ul model</param>
        /// <returns></returns>
        public TableReportingObject CreateSettingsTable(ElectricalLoadUlModel load)
        {
            if (load != null)
            {
                ElectricalLoadUlSettingsResources electricalLoadUlSettingsResources = new(this.Service, load);

                List<TableRowReportingObject> tableRows = new List<TableRowReportingObject>();
                // Type, kind and phase-to-line rows come first; the rated power, converted power
                // and rated current rows come last.
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_TypeOfLoad, electricalLoadUlSettingsResources.Value_TypeOfLoad));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_KindOfLoad, electricalLoadUlSettingsResources.Value_KindOfLoad));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_PhaseToLine, electricalLoadUlSettingsResources.Value_PhaseToLine));

                //// if there is selected phase, show it
                if (load.LoadType == CpdElectricalLoadType.UserDefinedLoad)
                {
                    // The condition tests the load type, not the phase value: a user-defined load
                    // gets this row and a 7-row table, while any other type gets 6 rows.
                    tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_Phase, electricalLoadUlSettingsResources.Value_Phase));
                }

                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_MechanicalPower, electricalLoadUlSettingsResources.Value_RatedPower));
                // Rated power appears twice, as Value_RatedPower and as Value_RatedPowerConverted,
                // each under its own mechanical power label.
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_MechanicalPowerConverted, electricalLoadUlSettingsResources.Value_RatedPowerConverted));
                tableRows.Add(new TableRowReportingObject(electricalLoadUlSettingsResources.Text_RatedCurrent, electricalLoadUlSettingsResources.Value_RatedCurrent));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, electricalLoadUlSettingsResources.Text_ElectricalLoadSettings, tableRows);
            }
            else
            {
                return new TableReportingObject();
            }
        }
    }
}
