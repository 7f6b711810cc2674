/*
 * Marks an enum field with the string stored in the database for that value. DbStringEnumExtension
 * reads it when it builds each cache.
 */
namespace Shared.Database.Infrastructure.Enums.Extensions
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DbStringAttribute : Attribute
    {
        public string DbString { get; }

        public DbStringAttribute(string dbString)
        {
            DbString = dbString;
        }
    }
}
