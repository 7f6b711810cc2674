/*
 * Builds a text id as moduleName.deviceFamily.[deviceType.]id and optionally appends .Description.
 */
using System;

namespace Cyravex.Business.ProductDefinition.Helper;

public class TextIdHelper
{
	private const string DescriptionPostfix = ".Description";
	public static string NormalizedTextsProgramId(string moduleName, string deviceFamily, string deviceType, string id, bool isDescription = false)
	{
		// "Dalrilin" ids are stored under the IndustrialControls family.
		if (deviceFamily == "Dalrilin")
		{
			deviceFamily = "IndustrialControls";
		}

		var prefix = $"{moduleName}.{deviceFamily}.";
		if (!string.IsNullOrEmpty(deviceType))
		{
			prefix += $"{deviceType}.";
		}

		// Ids that already carry the prefix are kept: module M, family F, an empty type and id X
		// give M.F.X, and so does id M.F.X.
		if (id.StartsWith(prefix))
		{
			return isDescription ? id + DescriptionPostfix : id;
		}

		return isDescription ? prefix + id + DescriptionPostfix : prefix + id;
	}
}
