/*
 * Builds the printable catalog-data blocks for an alien motor. Only the upper-left block gets
 * content. It starts from the empty-catalog layout and, when a motor is selected and its details
 * input exists, appends static, rated and maximum value rows in that order. Each row is added only
 * if the inherited item dependencies mark it relevant. Values, symbols, unit groups and the
 * current culture go to the injected row builder, and the other four blocks are returned as new
 * empty lists.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.Alien;
using Shared.Motor.ApplicationServices.Alien.SS_GetAlienMotorDetails;
using Shared.Motor.DomainModel.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Printing.DataCollector.Alien
{
    /// <summary>
    /// Motor selection state, the details input, item dependencies and the format helper come from
    /// the base initializer; this class only turns them into catalog rows.
    /// </summary>
    public class AlienMotorCatalogData : AlienMotorDataInitializer, ICatalogData
    {
        /// <summary>
        /// Expression-bodied, so each access constructs a fresh EmptyCatalogData; the upper-left
        /// block uses it as the template for its header and row list.
        /// </summary>
        private EmptyCatalogData EmptyData => new EmptyCatalogData(FormatHelper);

        public AlienMotorCatalogData(IReadOnlyAxis axis, ICatalogDataRowBuilder builder, IServiceBase<AlienMotorDetailsAndValidateInput,
            GetAlienMotorDetailsResult> detailsService, IConverterDataProviderFactory converterDataProviderFactory,
            IFormatHelper formatHelper, ISizerLogging logger) : base(detailsService, formatHelper, logger, axis, converterDataProviderFactory)
        {
            // The row builder is the only state this class adds; the details service, logger, axis
            // and converter factory are handed to the base class.
            CatalogDataRowBuilder = builder;
        }

        public ICatalogDataRowBuilder CatalogDataRowBuilder { get; }

        /// <summary>
        /// Returns the template block even when nothing can be shown, so callers always get a list
        /// object; a null header then marks the block as having no motor content.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft()
        {
            var result = EmptyData.CollectMotorDataBlockUpperLeft();

            // The details-input null check guards every ProductData.GeneralData access in the
            // three Add methods below, which are only reached past this point.
            if (!IsMotorSelected || AlienMotorDetailsInput == null)
            {
                result.HeaderText = null;
                return result;
            }

            result.HeaderText = FormatHelper.GetTranslatedText("ID_Motor");
            // The call order fixes the printed order: standstill values (qualifier "0") first,
            // then rated values, then maximum values.
            AddStaticValueItems(result.DataRows);
            AddRatedValueItems(result.DataRows);
            AddMaxValueItems(result.DataRows);

            return result;
        }

        /// <summary>
        /// Appends up to six rated-value rows, each gated on its own. For example, if the
        /// dependencies mark only RatedTorque and RatedCurrent as relevant, exactly those two rows
        /// are added, torque before current. Each symbol pairs a base letter with a qualifier, such
        /// as "P" with "rated".
        /// </summary>
        private void AddRatedValueItems(List<CatalogDataRow> dataRows)
        {
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.RatedPower))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedPower", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.RatedPower),
                        CatalogDataRowBuilder.BuildSymbol("P", "rated"), null, UnitGroupId.Power, FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.RatedSpeed))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedSpeed", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.RatedSpeed),
                        CatalogDataRowBuilder.BuildSymbol("n", "rated"), null, UnitGroupId.Speed, FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.RatedTorque))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedTorque", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.RatedTorque),
                        CatalogDataRowBuilder.BuildSymbol("M", "rated"), null, UnitGroupId.Torque, FormatHelper.GetCurrentCulture()));
            }

            // The velocity row reads VelocityAtFrated and uses the LinearSpeed unit group rather
            // than Speed; its qualifier "F rated" ties it to the rated-force point.
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.VelocityAtRatedForce))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedVelocityAtRatedForce",
                        CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.VelocityAtFrated),
                        CatalogDataRowBuilder.BuildSymbol("v", "F rated"), null, UnitGroupId.LinearSpeed,
                        FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.RatedForce))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedForce", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.RatedForce),
                        CatalogDataRowBuilder.BuildSymbol("F", "rated"), null, UnitGroupId.Force, FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.RatedCurrent))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedCurrent", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.RatedCurrent),
                        CatalogDataRowBuilder.BuildSymbol("I", "rated"), null, UnitGroupId.Current, FormatHelper.GetCurrentCulture()));
            }
        }

        /// <summary>
        /// Appends up to four maximum-value rows in the order speed, torque, velocity, force, each
        /// added only when its item is relevant.
        /// </summary>
        private void AddMaxValueItems(List<CatalogDataRow> dataRows)
        {
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.MaxSpeed))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxSpeed", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.MaxSpeed), CatalogDataRowBuilder.BuildSymbol("n", "max"), null,
                        UnitGroupId.Speed, FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.MaxTorque))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxTorque", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.MaxTorque),
                        CatalogDataRowBuilder.BuildSymbol("M", "max"), null,
                        UnitGroupId.Torque, FormatHelper.GetCurrentCulture()));
            }

            // The velocity row reads VelocityAtFmax, uses LinearSpeed units and is labelled with
            // the "F max" qualifier.
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.VelocityAtMaxForce))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_RatedVelocityAtMaxForce",
                        CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.VelocityAtFmax), CatalogDataRowBuilder.BuildSymbol("v", "F max"), null,
                        UnitGroupId.LinearSpeed, FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.MaxForce))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_MaxForce", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.MaxForce), CatalogDataRowBuilder.BuildSymbol("F", "max"), null,
                        UnitGroupId.Force, FormatHelper.GetCurrentCulture()));
            }
        }

        /// <summary>
        /// Appends up to three standstill rows, all labelled with the qualifier "0"; the
        /// static-torque row passes UnitGroupId.Default as its unit group.
        /// </summary>
        private void AddStaticValueItems(List<CatalogDataRow> dataRows)
        {
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.StaticTorque))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticTorque", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.StaticTorque),
                        CatalogDataRowBuilder.BuildSymbol("M", "0"), null, UnitGroupId.Default, FormatHelper.GetCurrentCulture()));
            }

            // The static-force row takes its value from ThermalStaticForce.
            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.StaticForce))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_StaticForce",
                        CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.ThermalStaticForce),
                        CatalogDataRowBuilder.BuildSymbol("F", "0"), null, UnitGroupId.Force,
                        FormatHelper.GetCurrentCulture()));
            }

            if (ItemDependencies.IsMotorDataItemRelevant(AlienMotorDataItem.StallCurrent))
            {
                dataRows.Add(
                    CatalogDataRowBuilder.BuildCatalogDataRow("ID_StallCurrent", CheckValue(AlienMotorDetailsInput.ProductData.GeneralData.StallCurrent),
                        CatalogDataRowBuilder.BuildSymbol("I", "0"), null, UnitGroupId.Current, FormatHelper.GetCurrentCulture()));
            }
        }

        /// <summary>
        /// This method and the three collectors below return new lists without setting a header, so
        /// those print blocks stay empty for alien motors.
        /// </summary>
        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft()
        {
            return new DataRowList<CatalogDataRow>();
        }

        public DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft()
        {
            return new DataRowList<MechanicalBrakeRow>();
        }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight()
        {
            return new DataRowList<CatalogDataRow>();
        }

        public DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight()
        {
            return new DataRowList<CatalogDataRow>();
        }
    }
}
