using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.DbContext.Configurations.Common;

/// <summary>
/// Shared mapping of the aux current consumption tables; the derived configuration sets the table
/// name, so none is set here.
/// </summary>
public abstract class AuxCurrentConsumptionDbConfiguration<T> : IEntityTypeConfiguration<T> where T : AuxCurrentConsumptionDb
{
    public virtual void Configure(EntityTypeBuilder<T> builder)
    {
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).ValueGeneratedOnAdd();
        builder.Property(x => x.OrderNumber).HasMaxLength(16).IsRequired();
        builder.Property(x => x.ShortOptions).HasMaxLength(15).IsRequired(false);
    }
}
