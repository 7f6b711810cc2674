using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD.Common;

/// <summary>
///     Provides static methods and helpers for enum conversion and extensions.
///     This class cannot be inherited.
/// </summary>
public static class EnumUtility
{
	/// <summary>
	///     Converts Enum value to the underlying integer value.
	/// </summary>
	/// <param name="value">The Enum value.</param>
	/// <returns>The value as int.</returns>
	public static int ToInt(this Enum value)
	{
		// Convert.ToInt32 throws OverflowException for members of long, uint or ulong enums whose
		// value lies outside the int range.
		return Convert.ToInt32(value, CultureInfo.InvariantCulture);
	}

	/// <summary>
	///     Converts integer value to the specified Enum type.
	/// </summary>
	/// <typeparam name="T">Enum type to translate to.</typeparam>
	/// <param name="value">Integer value to translate.</param>
	/// <returns>Representing Enum type of the integer value.</returns>
	public static T ToEnumValue<T>(this int value)
	{
		// Enum.IsDefined throws ArgumentException if T is not an enum or if its underlying type is
		// not int.
		if (Enum.IsDefined(typeof(T), value))
		{
			return (T)Enum.ToObject(typeof(T), value);
		}

		// if the enum value is not defined use the default value (0)
		if (Enum.IsDefined(typeof(T), 0))
		{
			// An undefined value falls back to the member with value 0, so callers cannot tell a
			// bad input from a real zero member.
			return (T)Enum.ToObject(typeof(T), 0);
		}

		// Reached only when neither the value nor 0 is defined in T.
		throw new InvalidOperationException($"Can't convert {value} to Enum value of {typeof(T)}");
	}

	/// <summary>
	///     Converts integer value to the Enum.
	/// </summary>
	/// <param name="value">The value.</param>
	/// <param name="enumType">Type of the enum.</param>
	/// <returns>Representing enum type of the integer value.</returns>
	public static Enum ToEnumValue(this int value, Type enumType)
	{
		if (Enum.IsDefined(enumType, value))
		{
			// Same rule as the generic overload: a defined value is returned as is, else the zero
			// member, else the call throws.
			return (Enum)Enum.ToObject(enumType, value);
		}

		// if the enum value is not defined use the default value (0)
		if (Enum.IsDefined(enumType, 0))
		{
			return (Enum)Enum.ToObject(enumType, 0);
		}

		throw new InvalidOperationException($"Can't convert {value} to Enum value of {enumType}");
	}

	/// <summary>
	///     Returns a string containing the name of the current Enum member or the numeric value of the current member.
	/// </summary>
	/// <param name="value">The current enum member.</param>
	/// <param name="getNumberforUnderscoreName">Indicates whether the array index is used as Name.</param>
	/// <returns>A string containing the name or the index of the Enum member.</returns>
	public static string ToString(this Enum value, bool getNumberforUnderscoreName)
	{
		if (value == null)
		{
			return string.Empty;
		}

		// Names starting with an underscore return their number instead, so a member named "_800"
		// with value 800 gives "800".
		if (getNumberforUnderscoreName && value.ToString().StartsWith("_", StringComparison.OrdinalIgnoreCase))
		{
			// Invariant culture keeps the digits free of culture-specific formatting so the
			// backend can parse them back.
			return value.ToInt().ToString(CultureInfo.InvariantCulture);
		}

		return value.ToString();
	}

	/// <summary>
	///     Sets or unsets the flags.
	/// </summary>
	/// <typeparam name="T">Flag enum type</typeparam>
	/// <param name="value">The enum value.</param>
	/// <param name="flags">The flag(s) to set.</param>
	/// <param name="set">if set to <c>false</c> flags will be removed; otherwise flags will be set.</param>
	/// <returns>Value with flags adjusted</returns>
	public static T SetFlag<T>(this Enum value, T flags, bool set = true)
	{
		ArgumentValidator.AssertNotNull(() => value);

		// The underlying type decides which integer type the bitwise operations below run on.
		var underlyingType = Enum.GetUnderlyingType(value.GetType());

		// To handle int, uint, long, ulong for UnderlyingType 
		dynamic valueDynamicType = Convert.ChangeType(value, underlyingType, CultureInfo.InvariantCulture);
		// Both operands are converted to the same underlying type so the dynamic bit operators
		// bind to one integer type.
		dynamic flagsDynamicType = Convert.ChangeType(flags, underlyingType, CultureInfo.InvariantCulture);

		if (set)
		{
			valueDynamicType |= flagsDynamicType;
		}
		else
		{
			// Clearing ANDs with the complement, so only the given flag bits are removed and all
			// other bits stay as they were.
			valueDynamicType &= ~flagsDynamicType;
		}

		// To handle int, uint, long, ulong for UnderlyingType 
		return (T)valueDynamicType;
	}


	/// <summary>
	///     Returns all the element values from an Enum type, excluding utility elements (defined by enum helper attribute).
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="excludeElementsOptions">Customize the exclusion of Enum values from the returned list.</param>
	/// <returns>
	///     A collection of all values of the specified enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<T> GetValuesFromEnum<T>(
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None)
	{
		return GetValuesFromEnum(typeof(T), excludeElementsOptions).Cast<T>();
	}

	/// <summary>
	///     Returns all the element values from an Enum type, excluding utility elements (defined by enum helper attribute).
	/// </summary>
	/// <param name="enumType">The enum type.</param>
	/// <param name="excludeElementsOptions">Customize the exclusion of Enum values from the returned list.</param>
	/// <returns>
	///     A collection of all values of the specified enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<Enum> GetValuesFromEnum(Type enumType,
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None)
	{
		// A Nullable<T> enum type is unwrapped here, so Foo? lists the same members as Foo.
		var enumTypeNotNullable = Nullable.GetUnderlyingType(enumType) ?? enumType;
		var enumValues = Enum.GetValues(enumTypeNotNullable);
		var values = new List<Enum>();

		// Enum.GetValues returns members in ascending order of their unsigned value, so the result
		// keeps that order.
		foreach (Enum enumValue in enumValues)
		{
			// The attribute lookup runs only when the attribute option is set; short-circuiting
			// skips reflection otherwise.
			if (!excludeElementsOptions.HasFlag(ExcludeElementsOptions.ElementsWithBindingIgnoreAttribute) ||
			    !Attribute.IsDefined(enumTypeNotNullable.GetField(enumValue.ToString()),
				    typeof(EnumBindingIgnoreElementAttribute)))
			{
				values.Add(enumValue);
			}
		}

		if (excludeElementsOptions.HasFlag(ExcludeElementsOptions.ElementsNamedNone))
		{
			// The "None" match ignores case, so a member named "NONE" is removed as well.
			values = values.Where(value => !string.Equals(value.ToString(), "None", StringComparison.InvariantCultureIgnoreCase)).ToList();
		}

		if (excludeElementsOptions.HasFlag(ExcludeElementsOptions.ElementsWithValueZero))
		{
			// The zero filter compares values, not names, so it also removes a zero member that is
			// not named None.
			values = values.Where(value => value.ToInt() != 0).ToList();
		}

		return values;
	}

	/// <summary>
	///     Returns all the element names from an Enum type, excluding utility elements (defined by enum helper attribute).
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="excludeElementsOptions">Customize the exclusion of Enum values from the returned list.</param>
	/// <param name="getNumberforUnderscoreNames">
	///     <c>True</c>:
	///     For Enums that contain number values, in the name of the value,
	///     it is not possible to use the Enum.Parse or the Enum.ToString easily.
	///     This boolean offers the front-end developers the ability to convert the Enum value with its full string name equivalent,
	///     without worrying about the value itself.
	///     <c>False</c>: Returns the the Enum.ToString.
	/// </param>
	/// <returns>
	///     A collection of all the names of the specified Enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<string> GetNamesFromEnum<T>(
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None,
		bool getNumberforUnderscoreNames = false)
	{
		return GetNamesFromEnum(typeof(T), excludeElementsOptions, getNumberforUnderscoreNames);
	}


	/// <summary>
	///     Returns all the element names from an Enum type, excluding utility elements (defined by enum helper attribute).
	/// </summary>
	/// <param name="enumType">The enum type.</param>
	/// <param name="excludeElementsOptions">>Customize the exclusion of Enum values from the returned list.</param>
	/// <param name="getNumberforUnderscoreNames">
	///     <c>True</c>:
	///     For Enums that contain number values, in the name of the value,
	///     it is not possible to use the Enum.Parse or the Enum.ToString easily.
	///     This boolean offers the front-end developers the ability to convert the Enum value with its full string name equivalent,
	///     without worrying about the value itself.
	///     <c>False</c>: Returns the the Enum.ToString.
	///     If True, invariant culture also needs to be used for conversion to int back in the backend:
	///     <example>
	///         int value;
	///         int.TryParse(name, NumberStyles.Any, new CultureInfo("en-US"), out value);
	///     </example>
	/// </param>
	/// <returns>
	///     A collection of all the names of the specified Enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<string> GetNamesFromEnum(Type enumType,
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None,
		bool getNumberforUnderscoreNames = false)
	{
		// The same exclusion rules as GetValuesFromEnum apply, so names and values for one enum
		// line up one to one.
		return GetValuesFromEnum(enumType, excludeElementsOptions)
			.Select(value => value.ToString(getNumberforUnderscoreNames));
	}

	/// <summary>
	///     Returns all the element values as integers from an Enum type, excluding utility elements
	///     (defined by enum helper attribute <see cref="EnumBindingIgnoreElementAttribute" />).
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="excludeElementsOptions">Customize the exclusion of Enum values from the returned list.</param>
	/// <returns>
	///     A collection of all the integer values of the specified enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<int> GetIntValuesFromEnum<T>(
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None)
	{
		return GetIntValuesFromEnum(typeof(T), excludeElementsOptions);
	}

	/// <summary>
	///     Returns all the element values as integers from an Enum type, excluding utility elements
	///     (defined by enum helper attribute <see cref="EnumBindingIgnoreElementAttribute" />).
	/// </summary>
	/// <param name="enumType">The enum type.</param>
	/// <param name="excludeElementsOptions">Customize the exclusion of Enum values from the returned list.</param>
	/// <returns>
	///     A collection of all the integer values of the specified enum type,
	///     that are not excluded by the passed <see cref="ExcludeElementsOptions" /> flags.
	/// </returns>
	public static IEnumerable<int> GetIntValuesFromEnum(Type enumType,
		ExcludeElementsOptions excludeElementsOptions = ExcludeElementsOptions.None)
	{
		// Each value goes through ToInt, so members of a long or ulong enum that exceed the int
		// range throw here.
		return GetValuesFromEnum(enumType, excludeElementsOptions).Select(value => value.ToInt());
	}

	/// <summary>
	///     Checks if the value is a valid value for the enum type and not ignored via attribute.
	/// </summary>
	/// <typeparam name="T">Enum type</typeparam>
	/// <param name="value">An enum value that contains number values.</param>
	/// <param name="ignoreAttribute">Custom ignore Attribute to enable individual behavior on U, G - Enums per function </param>
	/// <returns>
	///     <c>true</c> if the value is defined in the Enum type and not ignored via attribute; otherwise, <c>false</c>.
	/// </returns>
	public static bool IsValidEnumIntValue<T>(int value, Type ignoreAttribute = null)
	{
		return IsValidEnumIntValue(value, typeof(T), ignoreAttribute);
	}

	/// <summary>
	///     Checks if the value is a valid value for the enum type and not ignored via attribute.
	/// </summary>
	/// <param name="value">An enum value that contains number values.</param>
	/// <param name="enumType">The enum type.</param>
	/// <param name="ignoreAttribute">Custom ignore Attribute to enable individual behavior on U, G - Enums per function </param>
	/// <returns>
	///     <c>true</c> if the value is defined in the Enum type and not ignored via attribute; otherwise, <c>false</c>.
	/// </returns>
	public static bool IsValidEnumIntValue(int value, Type enumType, Type ignoreAttribute = null)
	{
		// Uses the expression overload, which reports the captured variable name in the exception.
		ArgumentValidator.AssertNotNull(() => enumType);

		// Enum.IsDefined is not enough, as this is just valid with the first enum in the list! 
		// The API expects 800 ("_800") for example as first value in one list. But this is also defined for SZ values. Besides the attribute checking is implemented!
		var enumTypeNotNullable = Nullable.GetUnderlyingType(enumType) ?? enumType;

		// Checked after unwrapping Nullable, so an int? or any non-enum type throws here rather
		// than returning false.
		if (!enumTypeNotNullable.IsEnum)
		{
			throw new ArgumentException("Argument 'enumType' must be an Enum type.");
		}

		// check if the int value is a valid value in the Enum
		if (!enumTypeNotNullable.IsEnumDefined(value))
		{
			return false;
		}

		// Check if an ignore attribute was passed
		if (ignoreAttribute == null)
		{
			return true;
		}

		// Convert int value to enum value and check with Type.IsDefined
		var enumValue = value.ToEnumValue(enumTypeNotNullable);

		// When several members share one value, ToString yields one of their names, so the
		// attribute is read from that field.
		if (Attribute.IsDefined(enumTypeNotNullable.GetField(enumValue.ToString()), ignoreAttribute))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	///     Gets the Description attribute (not the Schneider Enum property) of the current enum member.
	/// </summary>
	/// <param name="enumObj">The current enum member.</param>
	/// <param name="noDescriptionValue">Return value in case of missing description attribute.</param>
	/// <returns>The enum member description that is set via attribute or <paramref name="noDescriptionValue" />.</returns>
	public static string GetDescription(this Enum enumObj, string noDescriptionValue)
	{
		if (enumObj == null)
		{
			// A null member gives null, not noDescriptionValue.
			return null;
		}

		// For an undefined or combined flags value the name matches no field, so fieldInfo is null
		// and the fallback applies.
		var fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

		var attr = fieldInfo?.GetCustomAttribute<DescriptionAttribute>();

		if (attr == null)
		{
			// If noDescriptionValue is null, the member name is returned instead.
			return noDescriptionValue ?? enumObj.ToString();
		}

		return attr.Description;
	}

	/// <summary>
	///     Gets the Description attribute (not the Schneider Enum property) of the current enum member.
	/// </summary>
	/// <param name="enumObj">The current enum member.</param>
	/// <returns>The enum member description that is set via attribute or the <see cref="Enum.ToString()" /> value.</returns>
	public static string GetDescription(this Enum enumObj)
	{
		return enumObj.GetDescription(null);
	}


	/// <summary>
	///     Determines whether the value is contained in the given value list.
	/// </summary>
	/// <typeparam name="TEnum">The enum type to check.</typeparam>
	/// <param name="enumObj">The value to check.</param>
	/// <param name="values">Value list.</param>
	/// <returns>True if <paramref name="enumObj" /> is any of the given values.</returns>
	public static bool IsOneOf<TEnum>(this TEnum enumObj, params TEnum[] values) where TEnum : Enum
	{
		// Equals boxes both values; an empty values array gives false.
		return Array.Exists(values, v => v.Equals(enumObj));
	}

	/// <summary>
	///     Translates (casts) an enum from one type to another.
	/// </summary>
	/// <typeparam name="TTargetEnum">The type to cast to.</typeparam>
	/// <typeparam name="TSourceEnum">The type that is casted.</typeparam>
	/// <param name="valueToTranslate">The value that will be casted.</param>
	/// <returns>
	///     The enum translated to the <typeparamref name="TTargetEnum" /> type if the value was found,
	///     otherwise it throws an exception.
	/// </returns>
	public static TTargetEnum Translate<TTargetEnum, TSourceEnum>(this TSourceEnum valueToTranslate)
	{
		if (!TryTranslate<TTargetEnum, TSourceEnum>(valueToTranslate, out var translatedValue))
		{
			throw new InvalidEnumArgumentException(
				$"Cannot translate value {valueToTranslate} from type {typeof(TSourceEnum)} to type {typeof(TTargetEnum)}");
		}

		return translatedValue;
	}

	/// <summary>
	///     Translates (casts) an enum from one type to another.
	/// </summary>
	/// <typeparam name="TSourceEnum">The type that is to be casted.</typeparam>
	/// <typeparam name="TTargetEnum">The type to cast to.</typeparam>
	/// <param name="valueToTranslate">The value that is casted.</param>
	/// <param name="translatedValue">
	///     The variable to be assigned to with the result if the value was found, otherwise it remains
	///     <c>null</c>.
	/// </param>
	/// <returns>
	///     <c>true</c> if the translation was successfully retrieved, otherwise <c>false</c>.
	/// </returns>
	public static bool TryTranslate<TTargetEnum, TSourceEnum>(TSourceEnum valueToTranslate,
		out TTargetEnum translatedValue)
	{
		var targetType = typeof(TTargetEnum);
		// Both type arguments are checked at run time because the signature places no enum
		// constraint on them.
		var sourceType = typeof(TSourceEnum);

		if (!targetType.IsEnum || !sourceType.IsEnum)
		{
			throw new ArgumentException("Both types must be of type Enum");
		}

		translatedValue = default;

		if (sourceType == targetType)
		{
			// For identical types the value is returned unchanged, so a value with no named member
			// still passes.
			translatedValue = (TTargetEnum)Convert.ChangeType(valueToTranslate, typeof(TTargetEnum), CultureInfo.InvariantCulture);
			return true;
		}

		// Matching is by exact, case-sensitive member name, not by numeric value, so the two
		// enums' numbers may differ.
		var translatedEnum =
			GetValuesFromEnum(targetType)
				.FirstOrDefault(value => value.ToString() == valueToTranslate.ToString());

		// Zero matching names give null because the list holds boxed Enum objects.
		if (translatedEnum == null)
		{
			return false;
		}

		translatedValue = (TTargetEnum)Convert.ChangeType(translatedEnum, typeof(TTargetEnum), CultureInfo.InvariantCulture);
		return true;
	}

	/// <summary>
	///     <![CDATA[For a given Enum value with a number in the name, the number in the name is extracted.]]>
	/// </summary>
	/// <param name="value">An Enum value that contains number values.</param>
	/// <returns>The extracted number or int.MinValue if no number was found.</returns>
	public static int GetNumberFromEnumValueName(Enum value)
	{
		ArgumentValidator.AssertNotNull(() => value);
		// Only the first run of digits counts, so a name "_3VA2" gives 3; names are ASCII
		// identifiers, so only 0-9 match.
		var match = Regex.Match(value.ToString(), @"\d+");
		// A digit run too long for int fails TryParse and gives the same int.MinValue as a name
		// without digits.
		if (!match.Success || !int.TryParse(match.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
		{
			return int.MinValue;
		}

		return number;
	}
}
