using Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2023_07VersionObjects
{
    /// <summary>
    /// An object to store the UnitId for various properties, so we don't have to have the property names here
    /// </summary>
    [Serializable]
    public class EditorUnitsBase : Dictionary<string, UnitId>
    {
        protected EditorUnitsBase()
            : base()
        {

        }

        /// <summary>
        /// Used by runtime serialization to rebuild the stored name-to-unit entries.
        /// </summary>
        [Obsolete("Obsolete")]
        protected EditorUnitsBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }

        /// <summary>
        /// The key defaults to the calling member's name, and reading a name never set throws
        /// KeyNotFoundException.
        /// </summary>
        protected UnitId GetValue([CallerMemberName] string propertyKey = null!)
        {
            return this[propertyKey!];
        }

        /// <summary>
        /// Indexer assignment adds or overwrites, so the last unit set for a name wins.
        /// </summary>
        protected void SetValue(UnitId propertyValue, [CallerMemberName] string propertyKey = null!)
        {
            this[propertyKey!] = propertyValue;
        }
    }
}
