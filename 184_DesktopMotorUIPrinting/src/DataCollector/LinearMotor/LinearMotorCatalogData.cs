/*
 * Builds the printed catalog-data blocks for a linear motor: each block is a DataRowList with a
 * translated header and rows from the shared row builder. The values come from the motor details
 * result held by the base initializer. A chain of null-propagating properties walks down that
 * result, so a missing level gives null values instead of an exception. When the data a block
 * needs is absent, each Collect method falls back to an EmptyCatalogData block. The upper-left
 * block pairs catalog values with adjusted ("available") values. The right-hand blocks list
 * operating conditions, then masses and installation dimensions, and each block reads the same
 * details independently of the others.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Printing.DataCollector.LinearMotor
{
    public class LinearMotorCatalogData : LinearMotorDataInitializer, ICatalogData
    {
        /// <summary>
        /// Creates a new EmptyCatalogData on every access, so each Collect call starts from its own
        /// fresh template instead of sharing one instance.
        /// </summary>
        private EmptyCatalogData EmptyData => new EmptyCatalogData(FormatHelper);

        /// <summary>
        /// Injected row factory used for every row, symbol and local header in this class; the
        /// remaining dependencies are passed on to the base initializer.
        /// </summary>
        public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }
        /// <summary>
        /// These properties re-evaluate their ?. chain on each read, so a null at any level yields
        /// null. For example, a null MotorProductData makes both OperationalData and BasicData
        /// null.
        /// </summary>
        private LinearMotorPrimaryOpData? OperationalData => LinearMotorDetailsResult?.MotorProductData?.OpData;
        private LinearMotorPrimaryBasicData? BasicData => LinearMotorDetailsResult?.MotorProductData?.BasicData;
        private LinearMotorCompleteDimensioningData? CompleteDimensioningData => LinearMotorDetailsResult?.CompleteDimensioningData;
        /// <summary>
        /// Adjusted values sit one level below CompleteDimensioningData, so they are null whenever
        /// the dimensioning data is missing.
        /// </summary>
        private LinearMotorDataAdjusted? MotorDataAdjusted => CompleteDimensioningData?.AdjustedData;
        private MotorVoltageData? MotorVoltageData => LinearMotorDetailsResult?.MotorVoltageData;
        /// <summary>
        /// These three are public, unlike the other shortcuts, and feed the current rows and the
        /// masses/dimensions block.
        /// </summary>
        public LinearMotorCurrentsAdjusted? CurrentsAdjusted => CompleteDimensioningData?.CurrentsAdjusted;
        public LinearMotorMasses? Masses => CompleteDimensioningData?.Masses;
        public LinearMotorInstallationDimensions? InstallationDimensions => CompleteDimensioningData?.InstallationDimensions;

        public LinearMotorCatalogData(IServiceBase<GetLinearMotorDetailsInput, GetLinearMotorDetailsResult> detailsService,
                                      ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
                                      IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelection,
                                      ICatalogDataRowBuilder builder,
                                      IConfigurationResultsProviderFactory configResultsProviderFactory,
                                      IFormatHelper formatHelper,
                                      ISizerLogging logger,
                                      IReadOnlyAxis axis,
                                      IConfigInputBuilderFactory configInputBuilderFactory,
                                      IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
            : base(detailsService, loadProviderFactory, getDefaultFactorsForSimpleSelection, configResultsProviderFactory, auxiliaryInterfacesFactory, formatHelper, logger, axis, configInputBuilderFactory)
        {
            CatalogDataRowBuilder = builder;
        }

        /// <summary>
        /// Upper-left block: a "primary section" header, a catalog/available column header, then
        /// one row per quantity pairing the catalog value with its adjusted counterpart.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
        {
            DataRowList<CatalogDataRow> data = EmptyData.CollectMotorDataBlockUpperLeft();

            // Without basic data the empty template is returned with its header cleared, so no
            // section title is printed for it.
            if (BasicData is null)
            {
                data.HeaderText = null;
                return data;
            }
            
            data.HeaderText = FormatHelper.GetTranslatedText("ID_PrimarySection");
            // upperLeftContent is the block's own DataRows list, so the AddRange below appends to
            // data directly, after any rows the template already holds.
            List<CatalogDataRow> upperLeftContent = data.DataRows;

            // The first row is the local column header, titled with the catalog and available text
            // ids.
            var rows = new List<CatalogDataRow>
            {
                CatalogDataRowBuilder.BuildLocalHeader("ID_Catalog","ID_Available", FormatHelper.GetCurrentCulture())
            };
            // Row pattern: text id, catalog value through CheckValue, a symbol built from a letter
            // plus a subscript (here F with "rated"), the adjusted value through CheckValue, then
            // the unit group and current culture.
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedForce", CheckValue(OperationalData?.F_Rated), CatalogDataRowBuilder.BuildSymbol("F","rated"), CheckValue(MotorDataAdjusted?.RatedForceDerated), UnitGroupId.Force, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxForce", CheckValue(OperationalData?.F_Max), CatalogDataRowBuilder.BuildSymbol("F","max"), CheckValue(MotorDataAdjusted?.MaxForceAdjusted), UnitGroupId.Force, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_AttractionForce", CheckValue(OperationalData?.F_Attr), CatalogDataRowBuilder.BuildSymbol("F","A"), CheckValue(MotorDataAdjusted?.AttractionForceDerated), UnitGroupId.Force, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedVelocityAtRatedForce", CheckValue(OperationalData?.V_at_FRated), CatalogDataRowBuilder.BuildSymbol("v","F rated"), CheckValue(MotorDataAdjusted?.VelocityAtRatedForceAdjusted), UnitGroupId.Velocity, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedVelocityAtMaxForce", CheckValue(OperationalData?.V_at_FMax), CatalogDataRowBuilder.BuildSymbol("v","F max"), CheckValue(MotorDataAdjusted?.VelocityAtMaxForceAdjusted), UnitGroupId.Velocity, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxVelocity", CheckValue(OperationalData?.V_Max), CatalogDataRowBuilder.BuildSymbol("v","max"), CheckValue(MotorDataAdjusted?.MaxVelocityAdjusted), UnitGroupId.Velocity, FormatHelper.GetCurrentCulture()));
            // Current rows take their adjusted values from CurrentsAdjusted rather than
            // MotorDataAdjusted.
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedCurrent", CheckValue(OperationalData?.I_Rated), CatalogDataRowBuilder.BuildSymbol("I","rated"), CheckValue(CurrentsAdjusted?.RatedCurrent), UnitGroupId.Current, FormatHelper.GetCurrentCulture()));
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxCurrent", CheckValue(OperationalData?.I_Max), CatalogDataRowBuilder.BuildSymbol("I", "max"), CheckValue(CurrentsAdjusted?.MaxCurrent), UnitGroupId.Current, FormatHelper.GetCurrentCulture()));
            // The air gap has no symbol, so string.Empty is passed. Its catalog value comes from
            // BasicData, while the other rows use OperationalData.
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_AirGap", CheckValue(BasicData?.AirGap), string.Empty, CheckValue(MotorDataAdjusted?.ActualAirGap), UnitGroupId.SmallDistance, FormatHelper.GetCurrentCulture()));
            // Uses the overload without a symbol. Terminal voltage is read only when
            // OperationalData exists; otherwise a null double goes through CheckValue.
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_ReferenceVoltage", CheckValue(OperationalData?.RefVoltage), CheckValue(OperationalData is null ? (double?)null : MotorVoltageData!.MotorTerminalVoltage), UnitGroupId.Voltage, FormatHelper.GetCurrentCulture()));
            // Version is passed as raw text, with no unit group, so it is not unit-converted.
            rows.Add(CatalogDataRowBuilder.BuildCatalogDataRow("ID_Version", BasicData?.Version, string.Empty, FormatHelper.GetCurrentCulture()));
            upperLeftContent.AddRange(rows);
            return data;
        }

        /// <summary>
        /// The middle-left block comes entirely from the empty collector's linear-motor catalog
        /// template.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
            => EmptyData.CollectLinearMotorCatalogData();
        /// <summary>
        /// The mechanical brake block is likewise taken from the empty template.
        /// </summary>
        public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft() => EmptyData.CollectMotorDataBlockLowerLeft();

        /// <summary>
        /// Operating-conditions block: ambient temperature, installation altitude and cooling
        /// method.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
        {
            if (CompleteDimensioningData is null)
                return EmptyData.CollectMotorDataBlockUpperRight();
            
            // Ambient conditions come from the axis portfolio settings, not from the motor
            // details. A null result falls back to the empty block.
            var amc = Axis.GetPortfolioSettings().GetAmbientConditions4Motor();
            if (amc is null)
                return EmptyData.CollectMotorDataBlockUpperRight();

            var ambientConditions = new DataRowList<CatalogDataRow>();
            ambientConditions.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_OperatingConditions");

            // Temperature and altitude are wrapped in SZDouble directly, without CheckValue, and
            // take default for the symbol. If OperationalData is null, the cooling row receives a
            // null text id.
            List<CatalogDataRow> upperRightContent = new List<CatalogDataRow>()
            {
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_AmbientTemperature", new SZDouble(amc.CommonConditions.AmbientTemperature), default, UnitGroupId.Temperature, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationAltitude", new SZDouble(amc.CommonConditions.InstallationAltitude), default, UnitGroupId.Distance, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_CoolingMethod", OperationalData?.CoolingMethod.GetTextId(), string.Empty),
            };
            
            // Assigns a new list to DataRows instead of appending, so the block holds only these
            // three rows.
            ambientConditions.DataRows = upperRightContent;

            return ambientConditions;
        }
        
        /// <summary>
        /// Masses and installation dimensions block; without dimensioning data it returns the same
        /// empty block as the upper-right fallback.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
        {
            if (CompleteDimensioningData is null)
                return EmptyData.CollectMotorDataBlockUpperRight();

            var massesAndInstDims = new DataRowList<CatalogDataRow>();
            massesAndInstDims.HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Masses_Required_installation_dimensions");

            // Each value goes through CheckValue, so a null Masses or InstallationDimensions still
            // produces its row with a null input.
            List<CatalogDataRow> middleRightContent = new List<CatalogDataRow>()
            {
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_MassPrimarySection", CheckValue(Masses?.MassPrimary), default, UnitGroupId.Mass, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_MassSecondarySectionTrack", CheckValue(Masses?.MassSecondary), default, UnitGroupId.Mass, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationHeight", CheckValue(InstallationDimensions?.Height), default, UnitGroupId.Distance, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationWidth", CheckValue(InstallationDimensions?.Width), default, UnitGroupId.Distance, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_InstallationLength", CheckValue(InstallationDimensions?.Length), default, UnitGroupId.Distance, FormatHelper.GetCurrentCulture()),
                CatalogDataRowBuilder.BuildCatalogDataRow("ID_Available_traversing_distance", CheckValue(InstallationDimensions?.AvailableTraversingDistance), default, UnitGroupId.Distance, FormatHelper.GetCurrentCulture()),
            };
            massesAndInstDims.DataRows = middleRightContent;

            return massesAndInstDims;
        }
    }
}
