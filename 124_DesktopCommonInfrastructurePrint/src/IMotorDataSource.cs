/*
 * Declares motor print data for the overviews. Unlike most sources here, it does not extend
 * IBaseDataSource. It gives motor and geared-motor flags, inertia values that may be missing, and
 * gear and converter rows.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.Interfaces
{
    /// <summary>
    /// Factory to retrieve motor specific data that is used during printing.
    /// </summary>
    public interface IMotorDataSource
    {
        bool HasMotor { get; }
        bool IsGearedMotor { get; }
        (string name, string euArticle, string ulArticle, string cccArticle, string euTechnicalData, int order) GetMotorDataForCommonOverview();
        MotorOverviewData GetMotorDataForOverview();
        (double? motorModuleInertia, double? totalInertiaWithMotor, double? totalInertiaWithoutMotor) GetMotorInertiaForOverview();
        ConverterOverviewData GetDriveSystemConverterDataForOverview();
        TransmissionRow GetGearDataForOverview();
    }
}
