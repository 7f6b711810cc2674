/*
 * Maps predefined DQ connection rows to their table. Each row holds a module end and a motor end,
 * each as a module id plus a port, along with a message text. The configuration sets column length
 * limits and an index on order number and short options.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Cables;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Cables
{
    public class PredefinedDQConnectionDbConfiguration : IEntityTypeConfiguration<PredefinedDQConnectionDb>
    {
        public void Configure(EntityTypeBuilder<PredefinedDQConnectionDb> builder)
        {
            builder.ToTable("Cable.PredefDQConnections");
            builder.HasKey(x => x.Id);

            builder.Property(x => x.Id).ValueGeneratedOnAdd();
            // The maximum lengths limit the column sizes, and databases that enforce them reject
            // longer strings on save.
            builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
            builder.Property(x => x.ShortOptions).HasMaxLength(32).IsRequired(false);
            builder.Property(x => x.ShortOptionsExcl).HasMaxLength(32).IsRequired(false);
            builder.Property(x => x.ModuleEndModuleId).IsRequired();
            builder.Property(x => x.ModuleEndPort).HasMaxLength(4).IsRequired();
            builder.Property(x => x.MotorEndModuleId).IsRequired();
            builder.Property(x => x.MotorEndPort).HasMaxLength(4).IsRequired();
            builder.Property(x => x.MessageText).HasMaxLength(512).IsRequired();

            // The index is not unique, so several rows may share an order number and short options
            // pair. Lookups by OrderNumber alone can use its leading column.
            builder.HasIndex(x => new { x.OrderNumber, x.ShortOptions });
        }
    }
}
