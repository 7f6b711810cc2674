/*
 * Maps DriveCliq port records to a table keyed by Id, with every mapped column non-nullable.
 * Because the class is internal, only this assembly can use the configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables
{
    internal class DriveCliqPortDbConfiguration : IEntityTypeConfiguration<DriveCliqPortDb>
    {
        public void Configure(EntityTypeBuilder<DriveCliqPortDb> builder)
        {
            builder.ToTable("Cable.DriveCliqPorts");
            builder.HasKey(x => x.Id);

            // This call sets only nullability for the key; no value-generation rule is given here.
            builder.Property(x => x.Id).IsRequired();
            builder.Property(x => x.Port).IsRequired();
            builder.Property(x => x.Connector).IsRequired();
            builder.Property(x => x.Speed).IsRequired();
        }
    }
}
