/*
 * Builds the property grid items for one device and one property context. It finds the device
 * family, loads the XML property definitions for that context, and fills each item's current value
 * from the device's stored setting or from the item's default. It then wraps the items in view
 * models. Derived classes can override GetProperties and use Enable and Disable to switch single
 * items by setting name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.PropertyGrid;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;

public abstract class BaseProperties
{
	/// <summary>
	/// Context name passed to GetXmlProperties; it chooses which set of property definitions is
	/// loaded for the device type.
	/// </summary>
	private readonly string _propertiesContext;

	protected readonly ICpuAssistantPropertyServiceWrapper Core;
	protected readonly Device Device;

	protected BaseProperties(string propertiesContext, Device device, ICpuAssistantPropertyServiceWrapper core)
	{
		_propertiesContext = propertiesContext;
		Device = device;
		Core = core;
	}

	public virtual IEnumerable<IPropertyItem> GetProperties()
	{
		var deviceFamily = Core.ProductService.GetDeviceFamily(Device.DeviceTypeId);
		var deviceType = new Cyravex.Business.SelectionTool.Model.DeviceType(Device.DeviceTypeId, deviceFamily);
		var properties = Core.ProductService
		                     .GetXmlProperties(deviceFamily, deviceType, _propertiesContext)
		                     .ToList();
		
		InitPropertyItems(properties);

		// Select is lazy, so new view models are built each time the returned sequence is
		// enumerated, while the items themselves were initialised once above.
		return properties.Select(property => new Base.ViewModels.PropertyItemViewModel(Core, property));
	}

	private void InitPropertyItems(IEnumerable<PropertyGridItem> propertyItems)
	{
		foreach (var property in propertyItems)
		{
			// Text items never read a device setting, so they always take the empty branch and get
			// their default value.
			var rawValue = property.ValueType == "Text"
				? null
				: PropertiesHelper.GetValue(Device, property.SettingName)?.ToString();

			// With no stored value, grids, lists and numeric fields keep their definition values,
			// choice items select their default, plain and header items copy the default, and an
			// unknown type throws.
			if (string.IsNullOrEmpty(rawValue))
			{
				switch (property.ValueType)
				{
					case "DataGrid":
						continue;
							
					case "ListBox":
						continue;
							
					case "NumericUpDownText":
						continue;

					case "NumericUpDown":
						continue;

					case "ComboBox":
					case "RadioButton":
						InitPropertyItemsForMultiValueItem(property as PropertyGridComboBoxItem, property.DefaultValue);
						continue;

					case "CheckBox":
					case "MultiHeader":
					case "TextBox":
					case "Text":
					case "TextWithHyperLink":
					case "Header":
						property.CurrentValue = property.DefaultValue;
						continue;

					default:
						throw new ArgumentOutOfRangeException(nameof(property.ValueType), property.ValueType,
						                                      $"Unknown value of value type (value:'{property.ValueType}')");
				}
			}

			// With a stored value, choice items select it, plain and numeric items take it as a
			// string, hyperlink and header items still show their default, and grids and lists
			// stay untouched.
			switch (property.ValueType)
			{
				case "ComboBox":
				case "RadioButton":
					InitPropertyItemsForMultiValueItem(property as PropertyGridComboBoxItem, rawValue);
					break;

				case "CheckBox":
				case "TextBox":
				case "NumericUpDown":
				case "NumericUpDownText":
				case "Text":
					property.CurrentValue = rawValue;
					break;

				case "TextWithHyperLink":
					property.CurrentValue = property.DefaultValue;
					break;

				case "MultiHeader":
				case "Header":
					property.CurrentValue = property.DefaultValue;
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(property.ValueType), property.ValueType,
					                                      $"Unknown value of value type (value:'{property.ValueType}')");

				case "DataGrid":
				case "ListBox":
					break;
			}
		}
	}

	/// <summary>
	/// Stores the position of the matching entry, not the value itself. With possible values "A",
	/// "B", "C" and "B" given, CurrentValue becomes "1", and with no exact match it stays "-1".
	/// </summary>
	private static void InitPropertyItemsForMultiValueItem(PropertyGridComboBoxItem propertyGridItem, string defaultValue)
	{
		var i = 0;
		propertyGridItem.CurrentValue = "-1";

		foreach (var valueItem in propertyGridItem.PossibleValues)
		{
			if (valueItem.Value == defaultValue)
			{
				propertyGridItem.CurrentValue = i.ToString(CultureInfo.InvariantCulture);
				return;
			}

			++i;
		}
	}

	
	/// <summary>
	/// Only the first item with that setting name changes; an unknown name is ignored.
	/// </summary>
	protected static void Enable(IEnumerable<IPropertyItem> properties, string settingName)
	{
		var property = properties.FirstOrDefault(prop => prop.PropertyInternal.SettingName == settingName);
		if (property != null)
			property.PropertyInternal.Enabled = true;
	}
	
	protected static void Disable(IEnumerable<IPropertyItem> properties, string settingName)
	{
		var property = properties.FirstOrDefault(prop => prop.PropertyInternal.SettingName == settingName);
		if (property != null)
			property.PropertyInternal.Enabled = false;
	}
}
