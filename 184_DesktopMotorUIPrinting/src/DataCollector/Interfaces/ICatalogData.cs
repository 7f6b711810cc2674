using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;

namespace Desktop.Motor.UI.Printing.DataCollector.Interfaces
{
    /// <summary>
    /// The five blocks fill fixed report positions: three in the left column from upper to lower,
    /// then upper and middle on the right. Only the lower-left block uses brake rows instead of
    /// catalog rows.
    /// </summary>
    public interface ICatalogData : IDataInitialize
    {
        ICatalogDataRowBuilder CatalogDataRowBuilder { get; }
        /// <summary>Collects the motor over load capability data</summary>
        /// <returns></returns>
        DataRowList<CatalogDataRow> CollectMotorDataBlockUpperLeft();

        /// <summary>Collects the motor nominal data</summary>
        /// <returns></returns>
        DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleLeft();

        /// <summary>Collects the status of the mechanical brake</summary>
        /// <returns></returns>
        DataRowList<MechanicalBrakeRow> CollectMotorDataBlockLowerLeft();

        /// <summary>Collects the motor data block upper right.</summary>
        /// <returns></returns>
        DataRowList<CatalogDataRow> CollectMotorDataBlockUpperRight();

        /// <summary>Collects the motor data block middle right: motor temperatures</summary>
        /// <returns></returns>
        DataRowList<CatalogDataRow> CollectMotorDataBlockMiddleRight();
    }
}
