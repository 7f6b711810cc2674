/*
 * Carries the value settings of a parameter as a sealed record. Its properties have public
 * setters, so an instance can be changed after creation. The numeric minimum, maximum, step size
 * and decimal places are stored as strings and are not parsed here.
 */
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;

public sealed record ValueParameter
{
    #region Properties

    public required string CategoryDefaultValue { get; set; }

    public required string CategoryType { get; set; }

    public required IDictionary<string, object> Options { get; set; }

    public required string NumericUpDownMin { get; set; }

    public required string NumericUpDownMax { get; set; }

    public required string NumericUpDownStepSize { get; set; }

    public required string NumericUpDownDecimalPlace { get; set; }

    public int MaxLength { get; set; }

    public string DataSource { get; set; }

    public string Items { get; set; }

    #endregion
}
