/*
 * Holds the certificate value for one reference order number, with a list of primary sections kept
 * only in memory.
 */
namespace Shared.Database.Infrastructure.Entities.Motor;

using Shared.Database.Infrastructure.Entities.LinearMotor;
using Shared.Database.Infrastructure.Enums;
using global::System.ComponentModel.DataAnnotations.Schema;

public class LinearMotorCertificateDb : IAutoGenerateId
{
    public LinearMotorCertificateDb()
    {
        this.LinearMotors = new List<LinearMotorPrimarySectionDb>();
    }

    public int Id { get; set; }

    public string OrderNumberRef { get; set; }

    public ProductCertificateDb? ProductCertificates { get; set; }

    /// <summary>
    /// NotMapped keeps this list out of the database mapping, so its contents are never stored or
    /// loaded with the row. The constructor starts it empty.
    /// </summary>
    [NotMapped]
    public IList<LinearMotorPrimarySectionDb> LinearMotors { get; set; }
}
