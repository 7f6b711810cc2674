/*
 * Works like an enumeration of error kinds. Each static instance holds a numeric code and a
 * message text, gets an ordinal from a shared counter in declaration order, and is registered by
 * the static constructor so that values() and valueOf can find it. Excerpt cuts a short window out
 * of a pattern around a failing position, and callers pass it as the exception description.
 */
using System;
using System.Collections.Generic;
namespace com.siemens.mlfw.bfpf
{
	/// <summary>
	/// Error codes for BfpfException.
	/// </summary>
	public sealed class BfpfError
	{
		/// <summary>
		/// Static initializers run in textual order, so these instances are built first and take
		/// ordinals 0 to 19 in declaration order.
		/// </summary>
		public static readonly BfpfError UNKNOWN = new BfpfError("UNKNOWN", InnerEnum.UNKNOWN, 401, "Unknown error within the config engine");
		public static readonly BfpfError REQUESTERROR = new BfpfError("REQUESTERROR", InnerEnum.REQUESTERROR, 402, "Incorrect request");
		public static readonly BfpfError INVALIDARGUMENT = new BfpfError("INVALIDARGUMENT", InnerEnum.INVALIDARGUMENT, 411, "Invalid argument");
		public static readonly BfpfError RANGEERROR = new BfpfError("RANGEERROR", InnerEnum.RANGEERROR, 412, "Incorrect range defined");
		public static readonly BfpfError UNLOADABLE = new BfpfError("UNLOADABLE", InnerEnum.UNLOADABLE, 413, "The logic is unloadable");
		public static readonly BfpfError LOGICERROR = new BfpfError("LOGICERROR", InnerEnum.LOGICERROR, 414, "Incorrect logic");
		public static readonly BfpfError UNSUPPORTED = new BfpfError("UNSUPPORTED", InnerEnum.UNSUPPORTED, 421, "The ConfigEngine does not know this product");
		public static readonly BfpfError DELAYERROR = new BfpfError("DELAYERROR", InnerEnum.DELAYERROR, 422, "The processing takes too long");
		public static readonly BfpfError NOPRODUCT = new BfpfError("NOPRODUCT", InnerEnum.NOPRODUCT, 423, "No corresponding product exists");
		public static readonly BfpfError MLFB_TOO_LONG = new BfpfError("MLFB_TOO_LONG", InnerEnum.MLFB_TOO_LONG, 431, "MLFB is too long");
		public static readonly BfpfError INVALID_CHAR = new BfpfError("INVALID_CHAR", InnerEnum.INVALID_CHAR, 432, "Invalid Character");
		public static readonly BfpfError INVALID_PAR = new BfpfError("INVALID_PAR", InnerEnum.INVALID_PAR, 433, "Invalid parenthesis");
		public static readonly BfpfError OPTION_IMPOSSIBLE = new BfpfError("OPTION_IMPOSSIBLE", InnerEnum.OPTION_IMPOSSIBLE, 434, "MLFB Pos. 1 to 4 must be specified for options");
		public static readonly BfpfError UNKNOWN_SET_OPTION = new BfpfError("UNKNOWN_SET_OPTION", InnerEnum.UNKNOWN_SET_OPTION, 435, "Unknown set option");
		public static readonly BfpfError UNKNOWN_POOL_OPTION = new BfpfError("UNKNOWN_POOL_OPTION", InnerEnum.UNKNOWN_POOL_OPTION, 436, "Unknown pool option");
		public static readonly BfpfError MULTIPLE_OPTION = new BfpfError("MULTIPLE_OPTION", InnerEnum.MULTIPLE_OPTION, 437, "Option is listed multiple times");
		public static readonly BfpfError INVALID_OPTION_LENGTH = new BfpfError("INVALID_OPTION_LENGTH", InnerEnum.INVALID_OPTION_LENGTH, 438, "Invalid option length");
		public static readonly BfpfError INVALID_SUB_STRING = new BfpfError("INVALID_SUB_STRING", InnerEnum.INVALID_SUB_STRING, 439, "Invalid sub string");
		public static readonly BfpfError MLFB_COMMA_PAR = new BfpfError("MLFB_COMMA_PAR", InnerEnum.MLFB_COMMA_PAR, 440, "Invalid comma in parenthesis");
		public static readonly BfpfError OPTION_COMMA = new BfpfError("OPTION_COMMA", InnerEnum.OPTION_COMMA, 441, "Invalid comma in option");

		/// <summary>
		/// Lists the instances in the same order; each instance exposes its entry through
		/// innerEnumValue so that callers can switch over errors.
		/// </summary>
		public enum InnerEnum
		{
			UNKNOWN,
			REQUESTERROR,
			INVALIDARGUMENT,
			RANGEERROR,
			UNLOADABLE,
			LOGICERROR,
			UNSUPPORTED,
			DELAYERROR,
			NOPRODUCT,
			MLFB_TOO_LONG,
			INVALID_CHAR,
			INVALID_PAR,
			OPTION_IMPOSSIBLE,
			UNKNOWN_SET_OPTION,
			UNKNOWN_POOL_OPTION,
			MULTIPLE_OPTION,
			INVALID_OPTION_LENGTH,
			INVALID_SUB_STRING,
			MLFB_COMMA_PAR,
			OPTION_COMMA
		}

		/// <summary>
		/// The list is created after the instances above, so they are added in the static
		/// constructor. From the instance constructor the list would still be null.
		/// </summary>
		private static List<BfpfError> valueList = new List<BfpfError>();
		/// <summary>
		/// The instances above have already counted this field up from its default 0 to 20 before
		/// this initializer sets it back to 0.
		/// </summary>
		private static int nextOrdinal = 0;

		/// <summary>
		/// code and desc are read by BfpfException, whose Message uses desc.
		/// </summary>
		internal readonly int code;
		internal readonly string desc;
		private readonly string nameValue;
		private readonly int ordinalValue;
		public readonly InnerEnum innerEnumValue;

		/// <summary>
		/// Runs after all field initializers, so every instance exists here; the order of these
		/// calls sets the order that values() returns.
		/// </summary>
		static BfpfError()
		{
			valueList.Add(UNKNOWN);
			valueList.Add(REQUESTERROR);
			valueList.Add(INVALIDARGUMENT);
			valueList.Add(RANGEERROR);
			valueList.Add(UNLOADABLE);
			valueList.Add(LOGICERROR);
			valueList.Add(UNSUPPORTED);
			valueList.Add(DELAYERROR);
			valueList.Add(NOPRODUCT);
			valueList.Add(MLFB_TOO_LONG);
			valueList.Add(INVALID_CHAR);
			valueList.Add(INVALID_PAR);
			valueList.Add(OPTION_IMPOSSIBLE);
			valueList.Add(UNKNOWN_SET_OPTION);
			valueList.Add(UNKNOWN_POOL_OPTION);
			valueList.Add(MULTIPLE_OPTION);
			valueList.Add(INVALID_OPTION_LENGTH);
			valueList.Add(INVALID_SUB_STRING);
			valueList.Add(MLFB_COMMA_PAR);
			valueList.Add(OPTION_COMMA);
		}

		private BfpfError(string name, InnerEnum innerEnum, int _code, string _desc)
		{
			this.code = _code;
			this.desc = _desc;
			nameValue = name;
			ordinalValue = nextOrdinal++;
			innerEnumValue = innerEnum;
		}

		/// <summary>
		/// Returns up to 13 characters, from six before the position to six after it, with "... "
		/// or " ..." marking each side that was cut. For a 20-character string and position 10, the
		/// window covers indices 4 to 16 and has both marks; for position 3 it starts at 0 and has
		/// no leading mark.
		/// </summary>
		internal static string Excerpt(string _searchstring, int _searchposition)
		{
			string prefix = "... ";
			string postfix = " ...";
			int front = _searchposition - 6;
			if (front <= 0)
			{
				front = 0;
				prefix = "";
			}
			int back = _searchposition + 7;
			if (back >= _searchstring.Length)
			{
				back = _searchstring.Length;
				postfix = "";
			}
			string message = prefix;
			message += _searchstring.Substring(front, (back) - (front));
			message += postfix;
			return message;
		}

		/// <summary>
		/// Returns a new array on each call, so callers cannot change the registered list.
		/// </summary>
		public static BfpfError[] values()
		{
			return valueList.ToArray();
		}

		public int ordinal()
		{
			return ordinalValue;
		}

		public override string ToString()
		{
			return nameValue;
		}

		/// <summary>
		/// Linear, case-sensitive search by name. An unknown name throws ArgumentException carrying
		/// that name.
		/// </summary>
		public static BfpfError valueOf(string name)
		{
			foreach (BfpfError enumInstance in BfpfError.valueList)
			{
				if (enumInstance.nameValue == name)
				{
					return enumInstance;
				}
			}
			throw new System.ArgumentException(name);
		}
	}
}
