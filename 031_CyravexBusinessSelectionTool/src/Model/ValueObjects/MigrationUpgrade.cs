/*
 * Immutable value for a migration from a source and feature to a target and feature within one
 * module type. Equality and hashing compare all five fields by value, so two instances built
 * separately with equal fields are equal and hash alike.
 */
namespace Cyravex.Business.SelectionTool.Model.ValueObjects
{
	public class MigrationUpgrade
	{
		public MigrationUpgrade(string source, string target, ModuleType moduleType, FeatureKind fromFeature, FeatureKind toFeature)
		{
			this.Source = source;
			this.Target = target;
			this.ModuleType = moduleType;
			this.FromFeature = fromFeature;
			this.ToFeature = toFeature;
		}

		public FeatureKind FromFeature { get; }

		public ModuleType ModuleType { get; }

		public string Source { get; }

		public string Target { get; }

		public FeatureKind ToFeature { get; }

		public override bool Equals(object obj)
		{
			bool result;
			if (obj is null)
			{
				result = false;
			}
			else
			{
				if ((object)this == obj)
				{
					result = true;
				}
				else if (obj.GetType() != GetType())
				{
					result = false;
				}
				else
				{
					result = this.Equals((MigrationUpgrade)obj);
				}
			}
			return result;
		}

		public override int GetHashCode()
		{
			// Combines the fields by multiplying by 397 and XORing; a null Source or Target adds
			// 0.
			return (((((int)this.FromFeature * 397 ^ (int)this.ModuleType) * 397 ^ ((!(this.Source != null)) ? 0 : this.Source.GetHashCode())) * 397 ^ ((!(this.Target != null)) ? 0 : this.Target.GetHashCode())) * 397) ^ (int)this.ToFeature;
		}

		public static bool operator ==(MigrationUpgrade left, MigrationUpgrade right)
		{
			// object.Equals handles null operands before calling the override, so two nulls
			// compare equal.
			return object.Equals(left, right);
		}

		public static bool operator !=(MigrationUpgrade left, MigrationUpgrade right)
		{
			return !object.Equals(left, right);
		}

		protected bool Equals(MigrationUpgrade other)
		{
			return this.FromFeature == other.FromFeature && this.ModuleType == other.ModuleType && string.Equals(this.Source, other.Source) && string.Equals(this.Target, other.Target) && this.ToFeature == other.ToFeature;
		}
	}
}
