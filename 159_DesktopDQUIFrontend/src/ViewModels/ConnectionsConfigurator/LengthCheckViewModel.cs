/*
 * Read-only values for one cable length check. Shows the basic cable length, two reductions and
 * two extensions, then the effective and permissible lengths. All are set once in the constructor
 * and never change.
 */
using System.Windows.Media;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons.Enums;
using Desktop.Common.UI.Frontend;
using Desktop.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.DQ.UI.Frontend.ViewModels.ConnectionsConfigurator
{
	public class LengthCheckViewModel
	{
		#region Properties

		public NumericOutputValue BasicCable { get; }
		public NumericOutputValue FirstLengthReduction { get; }
		public NumericOutputValue FirstExtension { get; }
		public NumericOutputValue SecondLengthReduction { get; }
		public NumericOutputValue SecondExtension { get; }
		public NumericOutputValue EffectiveLength { get; }
		public NumericOutputValue PermissibleLength { get; }
		public ImageSource LengthValidationResult { get; }

		#endregion

		#region Construction

		public LengthCheckViewModel(
			ISizerGlobalization globalization,
			NumericOutputValue basic,
			NumericOutputValue firstLengthReduction,
			NumericOutputValue firstExtension,
			NumericOutputValue secondLengthReduction,
			NumericOutputValue secondExtension,
			NumericOutputValue effectiveLength,
			NumericOutputValue permissibleLength,
			ValidationResult lengthValidationresult)
		{
			BasicCable = basic;
			FirstLengthReduction = firstLengthReduction;
			FirstExtension = firstExtension;
			SecondLengthReduction = secondLengthReduction;
			SecondExtension = secondExtension;
			EffectiveLength = effectiveLength;
			PermissibleLength = permissibleLength;
			// Only the validation result is transformed: it becomes an icon image through a new
			// ImageProvider built with the given globalization.
			LengthValidationResult = new ImageProvider(globalization).GetDimensioningIcon4Result(lengthValidationresult);
		}

		#endregion
	}
}
