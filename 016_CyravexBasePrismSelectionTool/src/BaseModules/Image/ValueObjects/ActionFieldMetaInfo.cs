/*
 * Carries the action-field presenters together with the device, slot, product service and solution
 * graph they belong to, as a settable bag handed to action connection view models.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.ActionFields.Fields;
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;

[System.Diagnostics.DebuggerDisplay("ActionFieldsType={ActionFieldsType}, Device={Device}, Slot={Slot}")]
public class ActionFieldMetaInfo
{
	private ActionFieldsTypes _actionFieldsType;

	/// <summary>
	/// The null! initialisers mean every property starts null despite its non-nullable type, so
	/// callers must assign them before use.
	/// </summary>
	public IEnumerable<IActionFieldPresenter> ActionFields { get; set; } = null!;

	public ActionFieldsTypes ActionFieldsType
	{
		get { return _actionFieldsType; }
		set
		{
			_actionFieldsType = value;
		}
	}

	public Device Device { get; set; } = null!;

	public IProductService ProductService { get; set; } = null!;

	public Slot Slot { get; set; } = null!;

	public ISolutionGraph SolutionGraph { get; set; } = null!;
}
