/*
 * Describes one user input with a required KagName, a row type and optional text; Convert turns
 * text into a RowTypes value.
 */
using System;
using static Cyravex.Business.SelectionTool.Model.ArticleProperties.Values;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

public class DtUserInput
{
    public required string KagName { get; set; }
    public RowTypes RowType { get; set; }
    public string? UserText { get; set; }

    public static RowTypes Convert(string rowType)
    {
        if (string.IsNullOrEmpty(rowType))
        {
            return RowTypes.None;
        }

        try
        {
            // Unknown names throw and fall back to None. Letter case must match, and numeric text
            // parses even when the number is not defined in RowTypes.
            return (RowTypes)Enum.Parse(typeof(RowTypes), rowType)!;
        }
        catch (Exception)
        {
            return RowTypes.None;
        }
    }

    public override string ToString()
    {
        return $"KagName: {KagName}|RowType: {RowType}|UserText: {UserText ?? string.Empty}";
    }
}
