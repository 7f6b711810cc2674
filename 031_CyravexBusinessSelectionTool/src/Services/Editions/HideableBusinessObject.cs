/*
 * Pairs a string with an optional hidden flag and gives the pair value equality, so two instances
 * with the same flag and string compare equal and hash alike.
 */
namespace Cyravex.Business.SelectionTool.Services.Editions
{
	/// <summary>
	/// DTO for Common Package items represented by an <c>IsHidden</c> input value.
	/// </summary>
	public class HideableBusinessObject
	{
		/// <summary>
		/// Null means no flag was given; in Equals a null flag matches only another null flag.
		/// </summary>
		public readonly bool? IsHidden;
		public readonly string Object;

		public HideableBusinessObject(string obj, bool? isHidden)
		{
			Object = obj;
			IsHidden = isHidden;
		}

		/// <inheritdoc />
		protected bool Equals(HideableBusinessObject other)
		{
			return IsHidden.Equals(other.IsHidden) && string.Equals(Object, other.Object);
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type check stops a subclass instance from equalling a base instance, which
			// keeps Equals symmetric.
			if (obj.GetType() != GetType()) return false;
			return Equals((HideableBusinessObject)obj);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			unchecked
			{
				// Multiplying by 397 spreads the flag's hash before mixing in the string's; a null
				// flag and a null string each hash to 0, so a pair of nulls gives 0.
				return (IsHidden.GetHashCode() * 397) ^ (Object != null ? Object.GetHashCode() : 0);
			}
		}
	}
}
