/*
 * Holds an Mlfb with a quantity (1 by default), Z-options, user inputs, ids and a mall group. It
 * renders them as a full Mlfb string or as a multi-line text; the collection getters never return
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;

public class DtMlfb
{
    public string? Id { get; set; }
    public string? ConfigId { get; set; }
    public int Quantity { get; set; } = 1;
    private string? _mlfb;

    public string? Mlfb
    {
        get => _mlfb;
        // A value that passes Mlfbs.Check is stored as given. Any other value, null included, is
        // stored as returned by Mlfbs.FormatMlfbForTst.
        set => _mlfb = Mlfbs.Check(value) ? value! : Mlfbs.FormatMlfbForTst(value!);
    }

    private IEnumerable<DtUserInput>? _userInputs;

   public IEnumerable<DtUserInput> UserInputs 
   {
       // Null turns into an empty list on both get and set, so each read of an unset value yields
       // a new empty list.
       get => _userInputs ?? new List<DtUserInput>();
       set => _userInputs = value ?? new List<DtUserInput>();
   }

    private IEnumerable<string>? _zOption;
    public IEnumerable<string> ZOptions
    {
        get => _zOption ?? new List<string>();
        set => _zOption = value ?? new List<string>();
    }

    public string? MallGroup { get; set; }

    /// <summary>
    /// Returns the full Mlfb-string which also contains the z-options.
    /// </summary>
    public string? GetFullMlfb()
    {
        if (string.IsNullOrEmpty(Mlfb))
        {
            return null;
        }

        var mlfb = Mlfb;

        if (!ZOptions.Any())
        {
            return mlfb;
        }

        StringBuilder stringBuilder = new();
        foreach (var z in ZOptions)
        {
            stringBuilder.Append(z + "+");
        }

        // For Mlfb "A" with Z-options "X" and "Y", the builder holds "X+Y+", which is trimmed to
        // "X+Y", giving "A X+Y".
        return mlfb + " " + stringBuilder.ToString().TrimEnd('+');
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new();

        stringBuilder.AppendLine("Mlfb: " + Mlfb);

        // Z-options and user inputs are each numbered from 0.
        int i = 0;
        foreach (string zOption in ZOptions)
        {
            stringBuilder.AppendLine($"Z-Option {i}: {zOption}");
            i++;
        }

        i = 0;
        foreach (DtUserInput userInput in UserInputs)
        {
            stringBuilder.AppendLine($"User-Input {i}: {userInput}");
            i++;
        }

        return stringBuilder.ToString();
    }
}
