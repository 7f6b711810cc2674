/*
 * Maps an arrangement item's type info to an icon image id: motor and line module subtypes map to
 * fixed ids, braking modules map by type of construction, and anything else yields null.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.Enums;

namespace Desktop.DCLink.Infrastructure.Factories
{
	public static class ArrangementItemTypeInfoToIconConverter
	{
		public static string GetImageIdByType(this ArrangementItemTypeInfo typeInfo)
		{
			switch (typeInfo.SubType)
			{
				case MotorModuleType motorModuleType:
					switch (motorModuleType)
					{
						case MotorModuleType.Single:
							return "ID_icon_SMM_white";
						case MotorModuleType.Double:
							return "ID_icon_DMM_white";
					}
					break;
				case LineModule lineModuleType:
					switch (lineModuleType)
					{
						case LineModule.Smart:
							return "ID_icon_SLM";
						case LineModule.Active:
							return "ID_icon_ALM";
						case LineModule.Basic:
							return "ID_icon_BLM";
					}
					break;
			}

			// Also reached when the subtype is a motor or line module value without a case; a
			// braking module whose construction is neither Booksize nor Chassis throws instead of
			// returning null.
			if (typeInfo.MainType == ArrangementItemType.BrakingModule)
			{
				var typeString = typeInfo.TypeOfConstruction switch
				{
					TypeOfConstruction.Booksize => "ID_icon_BMB",
					TypeOfConstruction.Chassis => "ID_icon_BMC",
					_ => throw new InvalidOperationException($"Missing {nameof(TypeOfConstruction)}."),
				};
				return typeString;
			}

			return null;
		}
	}
}
