
/*
 * Lists the identification types the plant configurator offers: RFID and optical identification.
 */
namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator;

internal struct IdentPlantConstantLists
{
    #region IdentificationType

    public static readonly string[] IdentificationTypes = {
        IdentPlantConstants.IdentificationTypes.Rfid,
        IdentPlantConstants.IdentificationTypes.OpticalIdentification
    };
    #endregion
}
