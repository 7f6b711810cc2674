/*
 * Gathers every table and image one electrical load needs in a report, built once in the
 * constructor through the creator's factory methods. The constructor fills the fields through
 * private helper methods grouped by topic: general load tables, soft starter tables, power supply
 * selection and power socket selection. A last step can replace the power supply selection with a
 * SINAMICS table, so the order of these calls matters. After construction the object is only read
 * through its getters.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator.Interfaces;
namespace Siemens.Dalrilin.CPD.Product.Reporting.Objects.ElectricalLoadProperties
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class ElectricalLoadPropertiesObject : PropertiesObjectBase
    {
        /// <summary>
        /// The table fields are not readonly because the private Init methods assign them, and C#
        /// allows readonly fields to be set only inside a constructor or initializer.
        /// </summary>
        private TableReportingObject m_InfeedSettingsTable;

        private TableReportingObject m_ElectricalLoadSettingsTable;

        private TableReportingObject m_ElectricalLoadAdvancedSettingsTable;

        private TableReportingObject m_CableCharacteristicsOutsideTable;

        private TableReportingObject m_SoftStarter_BasicConfig_Table;

        private TableReportingObject m_SoftStarter_Motor_Table;

        private TableReportingObject m_SoftStarter_LoadType_Table;

        private TableReportingObject m_SoftStarter_AppParam_Table;

        private TableReportingObject m_SoftStarter_AdditionalFunc_Table;

        private TableReportingObject m_ParameterPeriodecIntermittentOperationTable;

        /// <summary>
        /// This field is filled by either CreateSitopSelectionTable or
        /// CreateSinamicsSelectionTable, so it shows only one of the two selections.
        /// </summary>
        private TableReportingObject m_PowerSupply_Selection_Table;

        private TableReportingObject m_PowerSocket_Selection_Table;

        /// <summary>
        /// The two symbol arrays are stored by reference; no copy is made.
        /// </summary>
        private readonly byte[] m_LoadSymbol;

        private readonly byte[] m_TechPreviewSymbol;

        /// <summary>
        /// A null creator is tolerated, and every table then stays null. A null load still reaches
        /// the creator's methods whenever the creator is not null.
        /// </summary>
        public ElectricalLoadPropertiesObject(IElectricalLoadObjectCreator creator, IReadOnlyGroup infeedGroup, IReadOnlyDevice load,
            byte[] loadSymbol, byte[] techPreviewSymbol, CultureInfo culture) : base(culture)
        {
            InitTabels(creator, load, infeedGroup);
            InitStsTables(creator, load);
            InitPowerSupplyTables(creator, load);
            InitPowerSocketTables(creator, load);
            // This call must come after InitPowerSupplyTables, because it checks the table that
            // call produced.
            InitSinamicsSelectionTable(creator, load);
            m_LoadSymbol = loadSymbol;
            m_TechPreviewSymbol = techPreviewSymbol;
            // If the load is null, or GetName returns null, the name falls back to an empty
            // string.
            Name = load?.GetName() ?? string.Empty;
        }

        #region Properties

        public TableReportingObject InfeedSettingsTable
        {
            get { return m_InfeedSettingsTable; }
        }

        public TableReportingObject ElectricalLoadSettingsTable
        {
            get { return m_ElectricalLoadSettingsTable; }
        }

        public TableReportingObject ParameterPeriodecIntermittentOperationTable
        {
            get { return m_ParameterPeriodecIntermittentOperationTable; }
        }

        public TableReportingObject ElectricalLoadAdvancedSettingsTable
        {
            get { return m_ElectricalLoadAdvancedSettingsTable; }
        }

        public TableReportingObject CableCharacteristicsOutsideTable
        {
            get { return m_CableCharacteristicsOutsideTable; }
        }

        public byte[] LoadSymbol
        {
            get { return m_LoadSymbol; }
        }

        public byte[] TechPreviewSymbol
        {
            get { return m_TechPreviewSymbol; }
        }

        public TableReportingObject SoftStarterBasicConfigTable
        {
            get { return m_SoftStarter_BasicConfig_Table; }
        }

        public TableReportingObject SoftStarterMotorTable
        {
            get { return m_SoftStarter_Motor_Table; }
        }

        public TableReportingObject SoftStarterLoadTypeTable
        {
            get { return m_SoftStarter_LoadType_Table; }
        }

        public TableReportingObject SoftStarterAppParamTable
        {
            get { return m_SoftStarter_AppParam_Table; }
        }

        public TableReportingObject SoftStarterAdditionalFuncTable
        {
            get { return m_SoftStarter_AdditionalFunc_Table; }
        }

        public TableReportingObject PowerSupply_Selection_Table
        {
            get { return m_PowerSupply_Selection_Table; }
        }

        public TableReportingObject PowerSocket_Selection_Table
        {
            get { return m_PowerSocket_Selection_Table; }
        }

        #endregion

        /// <summary>
        /// The infeed settings table is built from the infeed group. The other four tables are
        /// built from the load device.
        /// </summary>
        private void InitTabels(IElectricalLoadObjectCreator? creator, IReadOnlyDevice load, IReadOnlyGroup group)
        {
            m_InfeedSettingsTable = creator?.CreateInfeedSettingsTable(group);
            m_ElectricalLoadSettingsTable = creator?.CreateSettingsTable(load);
            m_ParameterPeriodecIntermittentOperationTable = creator?.CreateParameterPeriodecIntermittentOperationTable(load);
            m_ElectricalLoadAdvancedSettingsTable = creator?.CreateAdvancedSettingsTable(load);
            m_CableCharacteristicsOutsideTable = creator?.CreateCableCharacteristicsOutsideTable(load);
        }

        /// <summary>
        /// Builds the five soft starter tables from the load in a fixed order. How the creator
        /// fills them for loads that are not soft starters is up to the creator.
        /// </summary>
        private void InitStsTables(IElectricalLoadObjectCreator? creator, IReadOnlyDevice load)
        {
            m_SoftStarter_BasicConfig_Table = creator?.CreateSoftStarterBasicTable(load);
            m_SoftStarter_Motor_Table = creator?.CreateSoftStarterMotorTable(load);
            m_SoftStarter_LoadType_Table = creator?.CreateSoftStarterLoadTypeTable(load);
            m_SoftStarter_AppParam_Table = creator?.CreateSoftStarterAppParamTable(load);
            m_SoftStarter_AdditionalFunc_Table = creator?.CreateSoftStarterAdditionalFuncTable(load);
        }

        private void InitPowerSupplyTables(IElectricalLoadObjectCreator? creator, IReadOnlyDevice load)
        {
            m_PowerSupply_Selection_Table = creator?.CreateSitopSelectionTable(load);
        }

        private void InitPowerSocketTables(IElectricalLoadObjectCreator? creator, IReadOnlyDevice load)
        {
            m_PowerSocket_Selection_Table = creator?.CreatePowerSocketSelectionTable(load);
        }

        /// <summary>
        /// Falls back to the SINAMICS selection when there is no power supply selection.
        /// </summary>
        private void InitSinamicsSelectionTable(IElectricalLoadObjectCreator? creator, IReadOnlyDevice load)
        {
            // Example: if the creator returned a table with zero rows, or returned nothing, the
            // field is overwritten. A table with one or more rows is kept.
            if (m_PowerSupply_Selection_Table is null || m_PowerSupply_Selection_Table.Rows.Count == 0)
            {
                // With a null creator this assigns null again, which leaves the field unchanged in
                // effect.
                m_PowerSupply_Selection_Table = creator?.CreateSinamicsSelectionTable(load);
            }
        }
    }
}
