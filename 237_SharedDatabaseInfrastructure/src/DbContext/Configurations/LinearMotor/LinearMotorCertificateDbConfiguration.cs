/*
 * Maps the linear motor certificate entity to its table with a generated key, a required order
 * number reference and optional product certificates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Motor;

namespace Shared.Database.Infrastructure.DbContext.Configurations.LinearMotor;

internal class LinearMotorCertificateDbConfiguration : IEntityTypeConfiguration<LinearMotorCertificateDb>
{
    public void Configure(EntityTypeBuilder<LinearMotorCertificateDb> builder)
    {
        // The dot is part of the table name itself, since no schema argument is passed.
        builder.ToTable("LinearMotor.Certificates");

        builder.HasKey(x => x.Id);

        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumberRef).IsRequired(required: true);
        builder.Property(x => x.ProductCertificates).IsRequired(required: false);
    }
}
