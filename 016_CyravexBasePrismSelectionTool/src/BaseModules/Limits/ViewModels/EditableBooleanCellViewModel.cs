/*
 * Backs an editable checkbox cell with one article property, named by the setting's SettingName.
 * The value is read once in the constructor. Each later change is written back at once as an
 * invariant-culture "True" or "False" string.
 */
using System;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Limits.ViewModels;

/// <summary>
/// Implementiert die editierbare Checkbox-Zelle für die Limits-Tabelle
/// </summary>
public class EditableBooleanCellViewModel : ViewModelBase
{
	#region Fields

	private readonly Article _article;
	private readonly string _settingName;

	private bool _isSelected;

	#endregion

	#region Constructor

	public EditableBooleanCellViewModel(Article article, PropertyGridItem setting)
	{
		_article = article;
		_settingName = setting.SettingName;

		// This goes through the setter. A loaded true differs from the default false, so it is
		// saved straight back. A loaded false returns early and writes nothing.
		IsSelected = LoadCurrentValue();
		Enabled = setting.Enabled;
	}

	#endregion

	#region Properties

	public bool IsSelected
	{
		get { return _isSelected; }
		set
		{
			if (_isSelected == value)
			{
				return;
			}

			_isSelected = value;
			SaveNewValue();
		}
	}

	public bool Enabled { get; private set; }

	#endregion

	#region Methods

	private bool LoadCurrentValue()
	{
		var attributeValue = _article.GetProperty(_settingName);
		// A missing property reads as false. A string that is not a boolean makes
		// Convert.ToBoolean throw a FormatException.
		return attributeValue != null && Convert.ToBoolean(attributeValue, CultureInfo.InvariantCulture);
	}

	private void SaveNewValue()
	{
		_article.SetProperty(_settingName, Convert.ToString(IsSelected, CultureInfo.InvariantCulture), true);
	}

	#endregion
}
