/*
 * Abstract base for dimensioning statuses. It keeps the product-availability result and the
 * environment status, and it serializes and deserializes both. Derived classes must supply
 * Ok_Applicability and must call this class's serialization members so that these entries take
 * part in the round trip.
 */
using System.Runtime.Serialization;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Converter.DomainModel.Common.Validation;

[Serializable]
public abstract class DimensioningStatusBase : EqualityComparerBase<DimensioningStatusBase>, ISerializable
{
    public abstract ValidationResult Ok_Applicability { get; }

    /// <summary>
    ///     Product available in database.
    /// </summary>
    public ValidationResult Ok_ProductAvailableInDatabase { get; }

    public DimensioningStatusEnvironment Environment { get; }

    /// <summary>
    /// Defaults to a passing state: product available is Ok and every environment result is Ok.
    /// </summary>
    protected DimensioningStatusBase()
    {
        Ok_ProductAvailableInDatabase = ValidationResult.Ok;
        Environment = new DimensioningStatusEnvironment();
    }

    protected DimensioningStatusBase(
        ValidationResult okProductAvailableInDatabase,
        DimensioningStatusEnvironment environment)
    {
        Ok_ProductAvailableInDatabase = okProductAvailableInDatabase;
        Environment = environment;
    }
    
    /// <summary>
    /// Reads the product entry by its property name, then lets the environment pick its own entries
    /// out of the same info.
    /// </summary>
    protected DimensioningStatusBase(SerializationInfo info, StreamingContext context)
    {
        Ok_ProductAvailableInDatabase = StateSerializer.Deserialize(info, context, nameof(Ok_ProductAvailableInDatabase));

        Environment = new DimensioningStatusEnvironment(info, context);
    }

    /// <summary>
    /// Virtual so that a derived class can call it first and then append its own entries to the
    /// same info.
    /// </summary>
    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        if (info == null)
            throw new ArgumentNullException(nameof(info), "serialization info is null");
        
        info.AddValue(nameof(Ok_ProductAvailableInDatabase), Ok_ProductAvailableInDatabase, Ok_ProductAvailableInDatabase.GetType());
        
        Environment.GetObjectData(info, context);
    }

}
