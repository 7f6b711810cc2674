/*
 * Adapts the configurator IGraph to IIdentModel by reading individual options through the
 * structure helpers each time a property is read, with nothing cached. Most properties return an
 * option's value only when the option is visible and has a value. They return null otherwise,
 * including when the page or option is missing. CommunicationModuleArticleId checks only HasValue.
 * HandheldReaderHeadModules walks the head-module rows in their configured order and yields the
 * article Mlfb of each row marked as ordered.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Data;

internal class IdentModelWrapper : IIdentModel
{
	private readonly IGraph _model;

	public IdentModelWrapper(IGraph model)
	{
		_model = model;
	}

	public string RfidReaderMlfb
	{
		get
		{
			var option = GetStringOption(_model, "TransponderAndReaderPage", "ReaderMlfb");
			if (option != null && option.IsVisibleAndHasValue())
			{
				return option.Value;
			}

			return null;
		}
	}

	public string CodeReaderMlfb
	{
		get
		{
			var option = GetStringOption(_model, "CameraAndLensPage", "CodeReaderMlfb");
			if (option != null && option.IsVisibleAndHasValue())
			{
				return option.Value;
			}

			return null;
		}
	}

	public string CommunicationModuleMlfb
	{
		get
		{
			var option = CommonStructureHelper.GetCommunicationModuleMlfbOption(_model);
			if (option != null && option.IsVisibleAndHasValue())
			{
				return option.Value;
			}

			return null;
		}
	}

	public string CommunicationModuleArticleId
	{
		get
		{
			var option = CommonStructureHelper.GetIdentCommunicationDeviceOption(_model);
			if (option != null && option.HasValue)
			{
				return option.Value;
			}

			return null;
		}
	}

	public string PreassembledPowerCableMlfb
	{
		get
		{
			// Without a power cable group there is no preassembled cable option to read, so null
			// is returned.
			var cableGroup = CommonStructureHelper.GetPowerCableGroup(_model);
			if (cableGroup == null)
			{
				return null;
			}

			var option = CommonStructureHelper.GetPreassembledCablesOption(_model, cableGroup);
			if (option.IsVisibleAndHasValue())
			{
				return option.Value;
			}

			return null;
		}
	}

	public string GetNonModuleConnection
	{
		get
		{
			var o = CommonStructureHelper.GetNonModuleConnectionOption(_model);
			if (o != null)
			{
				if (o.IsVisibleAndHasValue())
				{
					return o.Value;
				}

				return null;
			}

			return null;
		}
	}

	public IEnumerable<string> HandheldReaderHeadModules
	{
		get
		{
			// As an iterator, this looks up the rows only when enumeration starts. A missing rows
			// container gives an empty sequence.
			var rows = RfidStructureHelper.GetHandheldReaderHeadModulesRows(_model);
			if (rows == null)
			{
				yield break;
			}

			var rowsOrdered = UserSelectionConfiguratorListHelper.GetOrderedChildren(_model, rows);
			foreach (var row in rowsOrdered)
			{
				// Only rows whose ordered flag equals true contribute. Their Mlfb option is read
				// without a visibility check.
				if (CommonStructureHelper.GetOrderedArticleOrderedOption(_model, row).ValueIsEqualTo(true))
				{
					yield return CommonStructureHelper.GetArticleMlfbOption(_model, row).Value;
				}
			}
		}
	}

	public string HandheldReaderAntenna
	{
		get
		{
			var option = RfidStructureHelper.GetHandheldAntennaMlfbOption(_model);
			if (option != null && option.IsVisibleAndHasValue())
			{
				return option.Value;
			}

			return null;
		}
	}

	private static UserSelectionConfiguratorOptionalString GetStringOption(IGraph model, string pageName,
		string optionName)
	{
		// A missing page gives null, which every caller treats like an unset option.
		var page = UserSelectionStructureHelper.GetPage(model, pageName);
		if (page == null)
		{
			return null;
		}

		return UserSelectionStructureHelper.GetChildString(model, page, optionName);
	}
}
