/*
 * Fills the motor section of a catalog table for geared synchronous motors that are not part of a
 * system. It sets the caller's result list's header and appends a fixed run of rows. Catalog
 * values come from the gearbox printing data, and the matching available values are passed through
 * GearedMotorDataInitializer.CheckValue. Voltage, size, inertia class and cooling method are read
 * from the motor's voltage, operational and basic data. The same list instance the caller passed
 * in is returned, so calls can be chained onto an existing list.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.Common;

/// <summary>
/// A stateless helper. All inputs arrive as parameters and all output goes into the supplied result
/// list.
/// </summary>
public static class NonSystemicCatalogData
{
        /// <summary>
        /// The row builder turns each text id, value pair, symbol and unit group into a row,
        /// formatted with the format helper's current culture. The motorSolution argument only
        /// picks the text id of the motor-size row.
        /// </summary>
        public static DataRowList<CatalogDataRow> GetNonSystemicMotorCatalogData(
            MotorVoltageData motorVoltageData,
            MotorSolution motorSolution,
            MotorBasicData motorBasicData, 
            MotorOperationalData operationalData, 
            GearboxDataForPrinting gearboxDataForPrinting,
            IFormatHelper formatHelper,
            ICatalogDataRowBuilder catalogDataRowBuilder,
            DataRowList<CatalogDataRow> result)
        {
            // All checks run before the result is touched, so a null argument throws
            // ArgumentNullException and leaves the list unchanged. CatalogData is checked on its
            // own because every catalog row dereferences it.
            ArgumentNullException.ThrowIfNull(motorVoltageData);
            ArgumentNullException.ThrowIfNull(motorBasicData);
            ArgumentNullException.ThrowIfNull(operationalData);
            ArgumentNullException.ThrowIfNull(gearboxDataForPrinting);
            ArgumentNullException.ThrowIfNull(gearboxDataForPrinting.CatalogData);
            ArgumentNullException.ThrowIfNull(formatHelper);
            ArgumentNullException.ThrowIfNull(catalogDataRowBuilder);
            ArgumentNullException.ThrowIfNull(result);

            // The header is overwritten, not merged, so any header already on the list is lost.
            result.HeaderText = formatHelper.GetTranslatedText("ID_Motor");
            // AddRange appends in the order written here, after any rows already present; calling
            // twice with the same list duplicates every row. The maximum speed and maximum torque
            // rows pass null as the available value, so they show a catalog value only. The
            // reference-voltage and motor-size rows use an overload without a symbol. The
            // inertia-class and cooling-method rows carry text values with an empty unit.
            result.DataRows.AddRange([
                catalogDataRowBuilder.BuildLocalHeader("ID_Catalog", "ID_Available", formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_StaticTorque",
                    gearboxDataForPrinting.CatalogData.StaticTorque,
                    catalogDataRowBuilder.BuildSymbol("M", "1,0"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.StaticTorque),
                    UnitGroupId.UG_TORQUE,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_StallCurrent",
                    gearboxDataForPrinting.CatalogData.StallCurrent,
                    catalogDataRowBuilder.BuildSymbol("I", "0"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.StallCurrent),
                    UnitGroupId.UG_CURRENT,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_Power",
                    gearboxDataForPrinting.CatalogData.Power,
                    catalogDataRowBuilder.BuildSymbol("P", "N,M"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.Power),
                    UnitGroupId.UG_POWER,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_RatedSpeed",
                    gearboxDataForPrinting.CatalogData.RatedSpeed,
                    catalogDataRowBuilder.BuildSymbol("n", "1 N,M"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.RatedSpeed),
                    UnitGroupId.UG_SPEED,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_RatedTorque",
                    gearboxDataForPrinting.CatalogData.RatedTorque,
                    catalogDataRowBuilder.BuildSymbol("M", "1 N,M"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.RatedTorque),
                    UnitGroupId.UG_TORQUE,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_RatedCurrent",
                    gearboxDataForPrinting.CatalogData.RatedCurrent,
                    catalogDataRowBuilder.BuildSymbol("I", "N"),
                    GearedMotorDataInitializer.CheckValue(gearboxDataForPrinting.AvailableData.RatedCurrent),
                    UnitGroupId.UG_CURRENT,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_MaximumSpeed",
                    gearboxDataForPrinting.CatalogData.MaxSpeed,
                    catalogDataRowBuilder.BuildSymbol("n", "1 max,M"),
                    null,
                    UnitGroupId.UG_SPEED,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_MaximumTorque",
                    gearboxDataForPrinting.CatalogData.MaxTorque,
                    catalogDataRowBuilder.BuildSymbol("M", "1 max,M"),
                    null,
                    UnitGroupId.UG_TORQUE,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_ReferenceVoltage",
                    GearedMotorDataInitializer.CheckValue(operationalData.ReferenceVoltage),
                    GearedMotorDataInitializer.CheckValue(motorVoltageData.MotorTerminalVoltage),
                    UnitGroupId.UG_VOLTAGE,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow(SpecialUiTexts.GetTextIdForMotorSize(motorSolution),
                    GearedMotorDataInitializer.CheckValue(motorBasicData.ShaftHeight),
                    null,
                    UnitGroupId.UG_LENGTH,
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_InertiaClass",
                    motorBasicData.DeviceVersion, 
                    "",
                    formatHelper.GetCurrentCulture()),
                catalogDataRowBuilder.BuildCatalogDataRow("ID_CoolingMethod",
                    motorBasicData.CoolingMethod.GetTextId(), 
                    string.Empty,
                    formatHelper.GetCurrentCulture())
            ]);
            // Returning the argument lets the caller use the filled list directly; no copy is
            // made.
            return result;
        }
}
