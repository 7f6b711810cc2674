/*
 * Routes UL load and infeed reporting requests to one of four specialised creators and returns
 * their tables or symbol controls. Each public method first resolves the device through the base
 * class (GetElectricalLoad or GetInfeed) and then type-tests the model. For settings, advanced
 * settings and symbols, user-defined loads are checked first, then soft-started motors, and every
 * other load goes to the direct-online creator. Null input or a model of another type gives an
 * empty TableReportingObject, or null for symbols.
 */
using System.Windows.Controls;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Reporting.ObjectCreator.ElectricalLoad.Ul.MotorSoftStarter;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;

namespace Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator
{
    internal class ElectricalLoadUlObjectCreator : ObjectCreatorBase, IElectricalLoadObjectCreator
    {
        /// <summary>
        /// Shared UL creator, used for the cable-characteristics table and the infeed settings
        /// table; it does not depend on the load kind.
        /// </summary>
        private readonly ElectricalLoadUlCommonObjectCreator m_UlCommon;
        private readonly ElectricalLoadUserDefinedUlObjectCreator m_UlUserDefined;

        private readonly ElectricalLoadMotorDirectOnlineUlObjectCreator m_UlMotorDirect;

        private readonly ElectricalLoadMotorSoftStartedUlObjectCreator
            m_UlMotorSoftStarter;

        /// <summary>
        /// Builds all four creators once, each with the same service pair, and every later call
        /// reuses them.
        /// </summary>
        public ElectricalLoadUlObjectCreator(ICpdServiceContainer service, ICpdService? cpdService) : base(service,
            cpdService)
        {
            m_UlCommon = new ElectricalLoadUlCommonObjectCreator(service, cpdService);
            m_UlUserDefined = new ElectricalLoadUserDefinedUlObjectCreator(service, cpdService);
            m_UlMotorDirect = new ElectricalLoadMotorDirectOnlineUlObjectCreator(service, cpdService);

            m_UlMotorSoftStarter =
                new ElectricalLoadMotorSoftStartedUlObjectCreator(service, cpdService);
        }

        public TableReportingObject CreateAdvancedSettingsTable(IReadOnlyDevice device)
        {
            if (device is null)
            {
                return new TableReportingObject();
            }

            var model = GetElectricalLoad(device);
            // Only the concrete ElectricalLoadUlModel is accepted here, so any other model,
            // including a null one, falls through to the empty table.
            if (model is ElectricalLoadUlModel load)
            {
                // The user-defined check comes before the load-type check. A user-defined load
                // whose LoadType is MotorSoftStarted therefore goes to the user-defined creator,
                // not the soft-starter creator.
                if (load.IsUserDefinedLoad)
                {
                    return m_UlUserDefined.CreateAdvancedSettings(load);
                }

                if (load.LoadType == CpdElectricalLoadType.MotorSoftStarted)
                {
                    return m_UlMotorSoftStarter.CreateAdvancedSettings(load);
                }

                return m_UlMotorDirect.CreateAdvancedSettings(load);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateCableCharacteristicsOutsideTable(IReadOnlyDevice device)
        {
            if (device is null)
            {
                return new TableReportingObject();
            }

            var model = GetElectricalLoad(device);

            if (model is ElectricalLoadUlModel load)
            {
                // Only non-user-defined loads that are not soft-started get this table. For
                // example, a user-defined load gets an empty table, and so does a soft-started
                // motor.
                if (!load.IsUserDefinedLoad && load.LoadType != CpdElectricalLoadType.MotorSoftStarted)
                {
                    return m_UlCommon.CreateCableCharacteristicsOutsideTableUl(load);
                }
            }

            return new TableReportingObject();
        }

        public Control? CreateElectricLoadSymbol(IReadOnlyDevice load)
        {
            if (load is null)
            {
                return null;
            }

            var loadModel = GetElectricalLoad(load);
            // The resolved model is passed through unchecked, because GetUlSymbols returns null
            // for a null model as well as for a non-UL one.
            return GetUlSymbols(loadModel);
        }

        public Control? CreateTechPreviewSymbol(IReadOnlyDevice load)
        {
            return null;
        }

        public TableReportingObject CreateInfeedSettingsTable(IReadOnlyGroup infeed)
        {
            if (infeed is null)
            {
                return new TableReportingObject();
            }

            var model = GetInfeed(infeed);
            if (model is InfeedUlModel infeedModel)
            {
                // Only the InfeedSettings part of the model goes to the common creator; the rest
                // of the infeed model is not used here.
                return m_UlCommon.CreateInfeedSettingsTable(infeedModel.InfeedSettings);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateParameterPeriodecIntermittentOperationTable(IReadOnlyDevice device)
        {
            return new TableReportingObject();
        }

        public TableReportingObject CreatePowerSocketSelectionTable(IReadOnlyDevice load)
        {
            return new TableReportingObject();
        }

        public TableReportingObject CreateSettingsTable(IReadOnlyDevice device)
        {
            if (device is null)
            {
                return new TableReportingObject();
            }

            var model = GetElectricalLoad(device);
            // Uses the same dispatch order as CreateAdvancedSettingsTable: user-defined first,
            // then soft-started, and the direct-online creator as the default.
            if (model is ElectricalLoadUlModel load)
            {
                if (load.IsUserDefinedLoad)
                {
                    return m_UlUserDefined.CreateSettingsTable(load);
                }

                if (load.LoadType == CpdElectricalLoadType.MotorSoftStarted)
                {
                    return m_UlMotorSoftStarter.CreateSettingsTable(load);
                }

                return m_UlMotorDirect.CreateSettingsTable(load);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateSitopSelectionTable(IReadOnlyDevice load)
        {
            return new TableReportingObject();
        }

        public static TableReportingObject CreateSitopPropertiesTable(IReadOnlyDevice load)
        {
            return new TableReportingObject();
        }

        public TableReportingObject CreateSettingsSoftStarterTable(IReadOnlyDevice load)
        {
            return new TableReportingObject();
        }

        public TableReportingObject CreateSinamicsSelectionTable(IReadOnlyDevice load)
        {
            return new TableReportingObject();
        }

        public TableReportingObject CreateSoftStarterAdditionalFuncTable(IReadOnlyDevice load)
        {
            // Unlike the methods above, the soft-starter tables validate the argument with
            // ArgumentValidator instead of returning an empty table for null.
            ArgumentValidator.AssertNotNull(() => load);

            // LoadType is not checked here, so any UL model, whatever its load type, is handed to
            // the soft-starter creator.
            if (GetElectricalLoad(load) is ElectricalLoadUlModel model)
            {
                return m_UlMotorSoftStarter.CreateSoftStarterAdditionalFuncTable(model);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateSoftStarterAppParamTable(IReadOnlyDevice load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            if (GetElectricalLoad(load) is ElectricalLoadUlModel model)
            {
                return m_UlMotorSoftStarter.CreateSoftStarterAppParamTable(model);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateSoftStarterBasicTable(IReadOnlyDevice load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            if (GetElectricalLoad(load) is ElectricalLoadUlModel model)
            {
                return m_UlMotorSoftStarter.CreateSoftStarterBasicTable(model);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateSoftStarterLoadTypeTable(IReadOnlyDevice load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            if (GetElectricalLoad(load) is ElectricalLoadUlModel model)
            {
                return m_UlMotorSoftStarter.CreateSoftStarterLoadTypeTable(model);
            }

            return new TableReportingObject();
        }

        public TableReportingObject CreateSoftStarterMotorTable(IReadOnlyDevice load)
        {
            ArgumentValidator.AssertNotNull(() => load);

            if (GetElectricalLoad(load) is ElectricalLoadUlModel model)
            {
                return m_UlMotorSoftStarter.CreateSoftStarterMotorTable(model);
            }

            return new TableReportingObject();
        }

        public bool IsUlLoad(IReadOnlyDevice load)
        {
            return true;
        }

        /// <summary>
        /// Tests against the IElectricalLoadUl interface rather than the concrete model class used
        /// by the table methods. It keeps the same precedence: user-defined, then soft-started,
        /// then direct-online.
        /// </summary>
        private Control? GetUlSymbols(ICpdElectricalLoad loadModel)
        {
            if (loadModel is IElectricalLoadUl ul)
            {
                if (loadModel.IsUserDefinedLoad)
                {
                    return m_UlUserDefined.GetLoadSymbol(ul);
                }

                if (loadModel.LoadType == CpdElectricalLoadType.MotorSoftStarted)
                {
                    return m_UlMotorSoftStarter.GetUlLoadSymbol(ul);
                }
                else
                {
                    return m_UlMotorDirect.GetUlLoadSymbol(ul);
                }
            }

            return null;
        }
    }
}
