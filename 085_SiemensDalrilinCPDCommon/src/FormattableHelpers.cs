using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Common
{
	public static class FormattableHelpers
	{
		/// <summary>
		/// Wraps a value so that a call with a null format uses the stored Format, while a call
		/// with an explicit format uses that format instead.
		/// </summary>
		public class FormattableWithDefaultFormat : IFormattable
		{
			public IFormattable InnerValue { get; }
			public string Format { get; }

			public FormattableWithDefaultFormat(IFormattable value, string format)
			{
				InnerValue = value; 
				Format = format;
			}

			public override string ToString()
			{
				// A plain ToString always uses the invariant culture and the stored format.
				return InnerValue.ToInvariantString(Format);
			}

			public string ToString(string? format, IFormatProvider? formatProvider)
			{
				// A null provider is passed on to the inner value unchanged, so that value applies
				// its own default culture.
				return InnerValue.ToString(format ?? Format, formatProvider);
			}
		}

		/// <summary>
		/// Will replace any format specifier with the given default.
		/// This is useful if for example you want to ensure that a timespan is always displayed with a certain format.
		/// While of course the inner value can also be formatted "by hand", it is not possible to set a default format for all usages at the same time.
		///
		/// As an example:
		/// var ts = TimeSpan.FromSeconds(88);
		/// Console.WriteLine(ts.WithDefaultFormat("g").ToString()); // 00:01:28
		/// Console.WriteLine(ts.WithDefaultFormat("g").ToString("mm:ss")); // 88
		/// Console.WriteLine(ts.WithDefaultFormat("g").ToString("c")); // 00:01:28
		/// </summary>
		/// <param name="formattable"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		public static IFormattable WithDefaultFormat(this IFormattable formattable, string format)
		{
			if (formattable is null)
				throw new ArgumentNullException(nameof(formattable));

			return new FormattableWithDefaultFormat(formattable, format);
		}

		/// <summary>
		/// Formattable ToString() wrapper which uses the default invariant format provider..
		/// Can be used to avoid exceptions when null is passed and monitor all .ToString() usages.
		/// 
		/// In a static context it may avoid string interpolation overhead.
		/// </summary>
		/// <param name="formattable"></param>
		/// <param name="format"></param>
		/// <returns></returns>
		[return: NotNullIfNotNull(nameof(formattable))]
		public static string? ToInvariantString(this IFormattable formattable, string? format = null)
		{
			if (formattable is null)
				throw new ArgumentNullException(nameof(formattable));


			// Culture-independent output, so a value such as 1.5 is written with a dot in every
			// locale.
			return formattable.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
