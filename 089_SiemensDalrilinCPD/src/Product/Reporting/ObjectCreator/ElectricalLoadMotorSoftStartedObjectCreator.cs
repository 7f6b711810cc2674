/*
 * Builds the report tables for an IEC motor load driven by a soft starter. It covers basic
 * settings, the motor, the load type, application parameters, additional functions and advanced
 * settings. Most tables read their labels and values from a StsElectricalLoadSettingsResources
 * object, and a few labels come from the general ElectricalLoadSettingsResources. Rows are added
 * conditionally from the flags those resources expose, such as radio-button state, visibility,
 * calculation method and current limiting. So which rows a table has depends on the state of the
 * load, and the row order is fixed by the order of the Add calls. Each method returns an empty
 * TableReportingObject for a null load, builds its own resource objects, and can be called in any
 * order.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.Common.Models;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Product.Reporting.ResourcesHelper;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadMotorSoftStartedObjectCreator : ObjectCreatorBase
    {
        #region [Table headers]
        /// <summary>
        /// These are the column headers for every table in this class, passed as the first two
        /// arguments to CreateTable.
        /// </summary>
        private const string m_Header1 = "Settings";
        private const string m_Header2 = "Value";
        #endregion

        public ElectricalLoadMotorSoftStartedObjectCreator(ICpdServiceContainer service, ICpdService cpdService)
            : base(service, cpdService)
        {
        }

        /// <summary>
        /// Builds a single-row table that holds only the load type.
        /// </summary>
        internal TableReportingObject CreateSoftStarterBasicTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                // The soft-starter resources are used here only for the table title. The single
                // row comes from the general resources.
                var softStarterResources = new StsElectricalLoadSettingsResources(Service, load, this.CpdService);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_TypeOfLoad, resources.Value_TypeOfLoad));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, softStarterResources.Text_SoftStarterBasicSettings, settings);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the motor table. Its row count varies: at least eleven rows, plus one when the
        /// selected rating has an error and one for each visible breakdown or pull-up torque row.
        /// </summary>
        internal TableReportingObject CreateSoftStarterMotorTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var softStarterResources = new StsElectricalLoadSettingsResources(Service, load, this.CpdService);
                // This general resources object takes CpdService as a third argument. It supplies
                // only the labels for article number, efficiency class and manufacturer, while
                // their values come from the soft-starter resources.
                var resources = new ElectricalLoadSettingsResources(Service, load, this.CpdService);
                var configureSoftStarterMotor = new System.Collections.Generic.List<TableRowReportingObject>();

                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_SoftStarterMotorSelection, softStarterResources.Value_SoftStarterMotorSelection));

                // Exactly one of rated power or rated current is listed, depending on which radio
                // button is checked. For example, with current unchecked and RatedPowerError true,
                // the rated power row is followed by an error row.
                if (!softStarterResources.StsRatedCurrentRadioButtonIsChecked)
                {
                    configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_StsRatedPower, softStarterResources.Value_StsRatedPower));

                    if (softStarterResources.RatedPowerError)
                    {
                        // The error row has an empty label, so the message appears only in the
                        // value column under the rating it refers to.
                        configureSoftStarterMotor.Add(new TableRowReportingObject(string.Empty, softStarterResources.Value_GetRatedPowerErrorMessage));
                    }
                }
                else
                {
                    configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_StsRatedCurrent, softStarterResources.Value_StsRatedCurrent));

                    if (softStarterResources.RatedCurrentError)
                    {
                        configureSoftStarterMotor.Add(new TableRowReportingObject(string.Empty, softStarterResources.Value_GetRatedCurrentErrorMessage));
                    }
                }

                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_NumberOfPoles, softStarterResources.Value_NumberOfPoles));
                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_UsedServiceFactor, softStarterResources.Value_UsedServiceFactor));

                configureSoftStarterMotor.Add(new TableRowReportingObject(resources.Text_ArticleNumber, softStarterResources.Value_StsArticleNumber));
                configureSoftStarterMotor.Add(new TableRowReportingObject(resources.Text_LoadIecEfficiencyClass, softStarterResources.Value_StsEfficiencyClass));
                configureSoftStarterMotor.Add(new TableRowReportingObject(resources.Text_Manufacturer, softStarterResources.Value_StsManufacturer));

                // The trailing space makes these labels different strings from the rated power and
                // current labels in the branch above. These two rows carry the motor's own rated
                // values.
                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_StsRatedPower + " ", softStarterResources.Value_StsMotorRatedPower));
                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_StsRatedCurrent + " ", softStarterResources.Value_StsMotorRatedCurrent));
                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_RatedTorque, softStarterResources.Value_StsMotorRatedTorque));
                configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_RelativeStartingTorque, softStarterResources.Value_RelativeStartingTorque));

                // The breakdown and pull-up torque rows are added independently, each only when
                // its visibility flag on the resources is set.
                if (softStarterResources.IsRelativeBreakdownTorqueVisible)
                {
                    configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_RelativeBreakdownTorque, softStarterResources.Value_RelativeBreakdownTorqueValue));
                }

                if (softStarterResources.IsRelativePullupTorqueVisible)
                {
                    configureSoftStarterMotor.Add(new TableRowReportingObject(softStarterResources.Text_RelativePullUpTorque, softStarterResources.Value_RelativePullupTorque));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, softStarterResources.Text_SoftStarterMotorConfiguratorHeader, configureSoftStarterMotor);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the load type table along one of two paths, chosen by
        /// IsSimulationBasedOnLoadClass. In both paths the load selection row comes first and the
        /// overload, thermistor and Ex certification rows come after the path-specific rows.
        /// </summary>
        internal TableReportingObject CreateSoftStarterLoadTypeTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new StsElectricalLoadSettingsResources(Service, load, this.CpdService);
                var softStarterLoadType = new System.Collections.Generic.List<TableRowReportingObject>();

                softStarterLoadType.Add(new TableRowReportingObject(resources.Text_SoftStarterLoadSelection, resources.Value_SoftStarterLoadSelection));

                // Without load-class simulation, the load is described by its type, its torque at
                // rated speed, the calculation method and the moment of inertia.
                if (!resources.IsSimulationBasedOnLoadClass)
                {
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_StsLoadType, resources.Value_StsLoadType));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_StsTorqueAtRatedSpeed, resources.Value_StsTorqueAtRatedSpeed));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_CalculationMethod, resources.Value_CalculationMethod));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_MomentOfInertia, resources.Value_MomentOfInertia));

                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_MotorOverLoadProtection, resources.Value_MotorOverLoadProtection));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_ThermistorMotorProtection,resources.Value_ThermistorMotorProtection));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_ExCertification, resources.Value_ExCertification));

                    // The starting method and starting time rows are added only when the moment of
                    // inertia is calculated from the starting time. That gives nine rows in total,
                    // against seven otherwise.
                    if (resources.IsLoadMomentOfInertiaCalculationMethodStartingTime)
                    {
                        softStarterLoadType.Add(new TableRowReportingObject(resources.Text_StartingMethod, resources.Value_StartingMethod));
                        softStarterLoadType.Add(new TableRowReportingObject(resources.Text_StartingTime, resources.Value_StartingTime));
                    }
                }
                else //Class
                {
                    // With load-class simulation, the class type, estimated starting time and
                    // relative starting current limit replace the four explicit load rows, which
                    // gives seven rows in total.
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_LoadClassType, resources.Value_LoadClassType));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_EstimatedStartingTime, resources.Value_EstimatedStartingTime));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_RelStartingCurrentLimit, resources.Value_RelStartingCurrentLimit));

                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_MotorOverLoadProtection, resources.Value_MotorOverLoadProtection));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_ThermistorMotorProtection, resources.Value_ThermistorMotorProtection));
                    softStarterLoadType.Add(new TableRowReportingObject(resources.Text_ExCertification, resources.Value_ExCertification));
                }

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_SoftStarterLoadTypeHeader, softStarterLoadType);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Builds the application parameters table. The current-limiting flag chooses between an
        /// absolute current limit row and a pair of starting voltage and ramp time rows. For
        /// example, with current limiting on, the relative limit visible and the voltage ramp off,
        /// the table holds five rows.
        /// </summary>
        internal TableReportingObject CreateSoftStarterAppParamTable(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new StsElectricalLoadSettingsResources(Service, load, this.CpdService);
                var softStarterAppParamTable = new System.Collections.Generic.List<TableRowReportingObject>();

                softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_IsCurrentLimiting, resources.Value_IsCurrentLimiting));

                // The relative limit row depends on its own visibility flag and is checked
                // separately from IsCurrentLimiting.
                if (resources.IsRelativeCurrentLimitVisible)
                {
                    softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_RelativeStartingCurrentLimit, resources.Value_RelativeStartingCurrentLimit));
                }

                if (resources.IsCurrentLimiting)
                {
                    softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_AbsoluteStartingCurrentLimit, resources.Value_AbsoluteStartingCurrentLimit));
                }
                else
                {
                    // Without current limiting, the start is described by a starting voltage and a
                    // voltage ramp time instead.
                    softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_StartingVoltage, resources.Value_StartingVoltage));
                    softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_VoltageRampStartingTime, resources.Value_VoltageRampStartingTime));
                }

                softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_AppParam_RelativeStartingTorque, resources.Value_AppParam_RelativeStartingTorque));

                // The real starting time row depends only on IsVoltageRampEnabled and is
                // independent of the current-limiting branch above.
                if (resources.IsVoltageRampEnabled)
                {
                    softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_RealStartingTime, resources.Value_RealStartingTime));
                }

                softStarterAppParamTable.Add(new TableRowReportingObject(resources.Text_AbsoluteStartingTorque, resources.Value_AbsoluteStartingTorque));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_SoftStarterApplicationParametersHeader, softStarterAppParamTable);
            }

            return new TableReportingObject();
        }

        /// <summary>
        /// Uses an early return for a null load instead of wrapping the body. The result is the
        /// same empty table as in the other methods.
        /// </summary>
        internal TableReportingObject CreateSoftStarterAdditionalFuncTable(ElectricalLoadIecModel load)
        {
            if (load == null)
            {
                return new TableReportingObject();
            }

            var resources = new StsElectricalLoadSettingsResources(Service, load, this.CpdService);
            var softStarterAdditionalFunc = new System.Collections.Generic.List<TableRowReportingObject>();
            softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_NumberOfStarts, resources.Value_NumberOfStarts));
            softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_OnPeriod, resources.Value_OnPeriod));

            // This row has an empty value and serves as a heading for the option rows that follow
            // it.
            softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions, ""));

            // Each option value is read once into a local, so the same string is both tested and
            // written into its row.
            var mountingConditions = resources.Value_FurtherOptions_MountingConditions;
            var startingMode = resources.Value_FurtherOptions_StartingMode;
            var stoppingMode = resources.Value_FurtherOptions_StoppingMode;
            var specialFunction = resources.Value_FurtherOptions_SpecialFunctions;
            var communication =  resources.Value_FurtherOptions_Communication;
            var hmi  = resources.Value_FurtherOptions_HMI;


            // An option row is added only when its value is neither null nor empty. For example,
            // if only communication is set, the table holds four rows: number of starts, on
            // period, the further options heading and communication.
            if (!string.IsNullOrEmpty(mountingConditions))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_MountingConditions, mountingConditions));
            }

            if (!string.IsNullOrEmpty(startingMode))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_StartingMode, startingMode));
            }

            if (!string.IsNullOrEmpty(stoppingMode))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_StoppingMode, stoppingMode));
            }

            if (!string.IsNullOrEmpty(specialFunction))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_SpecialFunction, specialFunction));
            }

            if (!string.IsNullOrEmpty(communication))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_Communication, communication));
            }

            if (!string.IsNullOrEmpty(hmi))
            {
                softStarterAdditionalFunc.Add(new TableRowReportingObject(resources.Text_FurtherOptions_HMI, hmi));
            }

            return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_SoftStarterAdditionalFuncHeader, softStarterAdditionalFunc);
        }

        /// <summary>
        /// Builds two rows, location and part of resulting current, which is fewer than the
        /// direct-on-line creator's advanced table.
        /// </summary>
        internal TableReportingObject CreateAdvancedSettings(ElectricalLoadIecModel load)
        {
            if (load != null)
            {
                var resources = new ElectricalLoadSettingsResources(Service, load);
                var settings = new System.Collections.Generic.List<TableRowReportingObject>();

                settings.Add(new TableRowReportingObject(resources.Text_LocationOfLoad, resources.Value_LocationOfLoad));
                settings.Add(new TableRowReportingObject(resources.Text_PartOfResultingCurrent, resources.Value_PartOfResultingCurrent));

                return TableReportingObjectCreator.CreateTable(m_Header1, m_Header2, resources.Text_ElectricalLoadAdvancedSettings, settings);
            }

            return new TableReportingObject();
        }
    }
}
