/*
 * Reads and writes option values by name across the whole graph. Each lookup takes the first node
 * of the requested optional type whose Name matches. A missing option gives a default result (0,
 * the enum's default or null), and a missing option makes a setter do nothing. ParseEnum turns
 * stored strings into enum values through several looser fallback matches.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using JetBrains.Annotations;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Helper
{
	public static class UserSelectionOption
	{
		[CanBeNull]
		private static T GetOption<T>(IGraph model, string optionName) where T : UserSelectionConfiguratorOptionalValueBase
		{
			// Matching is by Name, not TreeId, so when names repeat the first node in graph order
			// wins.
			return model.Nodes
				.OfType<T>()
				.FirstOrDefault(n => n.Name == optionName);
		}

		public static T GetValueEnum<T>(IGraph model, string optionName) where T : struct
		{
			UserSelectionConfiguratorOptionalString? option = GetOption<UserSelectionConfiguratorOptionalString>(model, optionName);

			return option == null ? default(T) : ParseEnum<T>(option.Value);
		}

		public static T GetValueEnum<T>(UserSelectionConfiguratorOptionalString option) where T : struct
		{
			return option.HasValue ? ParseEnum<T>(option.Value) : default(T);
		}

		public static int GetValueInt(IGraph model, string optionName)
		{
			UserSelectionConfiguratorOptionalInt? option = GetOption<UserSelectionConfiguratorOptionalInt>(model, optionName);

			// A missing option and an option with no value both give 0.
			return option == null || !option.HasValue ? 0 : option.Value;
		}

		public static int GetValueInt(UserSelectionConfiguratorOptionalInt option)
		{
			return !option.HasValue ? 0 : option.Value;
		}

		public static double GetValueDouble(IGraph model, string optionName)
		{
			UserSelectionConfiguratorOptionalDouble? option = GetOption<UserSelectionConfiguratorOptionalDouble>(model, optionName);

			return option == null || !option.HasValue ? 0 : option.Value;
		}

		public static double GetValueDouble(UserSelectionConfiguratorOptionalDouble option)
		{
			return !option.HasValue ? 0 : option.Value;
		}


		public static string? GetValueString(IGraph model, string optionName)
		{
			UserSelectionConfiguratorOptionalString? option = GetOption<UserSelectionConfiguratorOptionalString>(model, optionName);

			return option == null ? null : option.Value;
		}

		public static T ParseEnum<T>(string value) where T : struct
		{
			// Spaces are removed first, so "Light Grey" is tried as "LightGrey".
			value = value.Replace(" ", "");

			// Enum.TryParse matches names case-sensitively and also accepts numeric strings.
			if (!Enum.TryParse(value, out T returnValue))
			{
				// Keeps only the part after the last dot, so "Colour.Red" is tried as "Red".
				value = value.Split('.').LastOrDefault();

				if (!Enum.TryParse(value, out returnValue))
				{
					string[] names = Enum.GetNames(typeof(T));
					Type enumType = typeof(T);

					foreach (string name in names)
					{
						MemberInfo? memberinfo = enumType.GetMember(name).FirstOrDefault();
						if (memberinfo != null)
						{
							// A member whose DescriptionAttribute text equals the value, ignoring
							// case, is chosen.
							string? description = memberinfo.GetCustomAttribute<DescriptionAttribute>()?.Description;
							if (description != null
								&& description.Equals(value, StringComparison.InvariantCultureIgnoreCase))
							{
								return (T)Enum.Parse(typeof(T), name);
							}
						}
					}


					foreach (string name in names)
					{
						// Underscores in member names are ignored, so a member "Dark_Red" matches
						// "darkred".
						if (name.Replace("_", "").Equals(value, StringComparison.InvariantCultureIgnoreCase))
						{
							return (T)Enum.Parse(typeof(T), name);
						}
					}

					// When no fallback matches, the enum's default value is returned rather than
					// an error.
					return default(T);
				}
			}

			return returnValue;
		}

		public static void SetValue(IGraph model, string optionName, string value)
		{
			UserSelectionConfiguratorOptionalString? option = GetOption<UserSelectionConfiguratorOptionalString>(model, optionName);

			// When no string option with this name exists, the call is silently ignored.
			if (option != null)
			{
				option.Value = value;
			}
		}

		public static void SetValue(IGraph model, string optionName, int value)
		{
			UserSelectionConfiguratorOptionalInt? option = GetOption<UserSelectionConfiguratorOptionalInt>(model, optionName);

			if (option != null)
			{
				option.Value = value;
			}
		}
	}
}
