/*
 * Stands in for real catalog data when there is nothing to print. Each collect method returns a
 * new section that has a translated header and an empty row list, so the layout keeps its headings
 * but shows no rows. Initialize and Deinitialize have nothing to set up or release. Reading the
 * row builder property throws, because this class never builds rows.
 */
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector
{
    public  class EmptyCatalogData : ICatalogData, IDataInitialize
    {
        public EmptyCatalogData(IFormatHelper formatHelper)
        {
            FormatHelper = formatHelper;
        }

        /// <summary>
        /// Lets callers that only have the globalization service get a format helper built from it.
        /// </summary>
        public EmptyCatalogData(ISizerDesktopGlobalization globalization) : this(new FormatHelper(globalization))
        {
        }

        /// <summary>
        /// Any read of this property throws NotImplementedException, so callers must not ask an
        /// empty catalog for its row builder.
        /// </summary>
        public ICatalogDataRowBuilder CatalogDataRowBuilder => throw new NotImplementedException("Should never be implemented for EmptyCatalogData");
        private IFormatHelper FormatHelper { get; }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
        {
            // A new list is created on every call, so a caller that adds rows to one result does
            // not change what later calls return.
            var dataRows = new DataRowList<CatalogDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Motor_frequency_converter_combination_data"),
                DataRows = new List<CatalogDataRow>()
            };
            return dataRows;
        }

        public DataRowList<CatalogDataRow> CollectLinearMotorCatalogData()
        {
            var dataRows = new DataRowList<CatalogDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_PrimarySection"),
                DataRows = new List<CatalogDataRow>()
            };
            return dataRows;
        }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
        {
            var dataRows = new DataRowList<CatalogDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_GearedMotor"),
                DataRows = new List<CatalogDataRow>()
            };
            return dataRows;
        }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
        {
            var dataRows = new DataRowList<CatalogDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Gearbox"),
                DataRows = new List<CatalogDataRow>()
            };
            return dataRows;
        }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
        {
            var dataRows = new DataRowList<CatalogDataRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions"),
                DataRows = new List<CatalogDataRow>()
            };
            return dataRows;
        }

        /// <summary>
        /// Same header-only pattern as the other sections, but typed for mechanical brake rows.
        /// </summary>
        public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
        {
            var dataRows = new DataRowList<MechanicalBrakeRow>()
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Mechanical_Brake_Catalog_Data"),
                DataRows = new List<MechanicalBrakeRow>()
            };
            return dataRows;
        }

        /// <summary>
        /// Left empty on purpose: there is no source data to load or release.
        /// </summary>
        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }
    }
}
