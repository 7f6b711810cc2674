/*
 * Backs an editable numeric up-down cell with one article property, named by the setting's
 * SettingName. The value is kept as a string. Its display limits (DecimalPlace, Min, Max,
 * StepSize, Enabled) are copied from the setting.
 */
using System;
using System.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.PropertyGrid;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Limits.ViewModels;

/// <summary>
/// Implementiert die editierbare Numeric UpDown-Zelle für die Limits-Tabelle
/// </summary>
public class EditableNumericCellViewModel : ViewModelBase
{
	#region Fields

	private readonly Article _article;
	private readonly string _settingName;

	private string _currentValue;

	#endregion

	#region Constructor

	public EditableNumericCellViewModel(Article article, PropertyGridNumericUpDownItem setting)
	{
		_article = article;
		_settingName = setting.SettingName;

		// This goes through the setter. A non-null loaded value differs from the initial null and
		// is written back at once. A missing property stays null and saves nothing.
		CurrentValue = LoadCurrentValue();
		DecimalPlace = setting.DecimalPlace;
		Enabled = setting.Enabled;
		Max = setting.Max;
		Min = setting.Min;
		StepSize = setting.StepSize;
	}

	#endregion

	#region Properties

	public string CurrentValue
	{
		get { return _currentValue; }
		set
		{
			// Strings are compared by content, so "1.0" and "1" count as different values and both
			// get saved.
			if (_currentValue == value)
			{
				return;
			}

			_currentValue = value;
			SaveNewValue();
		}
	}

	public int DecimalPlace { get; private set; }

	public bool Enabled { get; private set; }

	public string Max { get; private set; }

	public string Min { get; private set; }

	public double? StepSize { get; private set; }

	#endregion

	#region Methods

	private string LoadCurrentValue()
	{
		var attributeValue = _article.GetProperty(_settingName);
		return attributeValue != null
			? Convert.ToString(attributeValue, CultureInfo.InvariantCulture)
			: null;
	}

	private void SaveNewValue()
	{
		// Null means the cell was cleared, so the property is removed instead of being stored
		// empty.
		if (CurrentValue != null)
		{
			_article.SetProperty(_settingName, Convert.ToString(CurrentValue, CultureInfo.InvariantCulture), true);
		}
		else
		{
			_article.RemoveProperty(_settingName);
		}
	}

	#endregion
}
