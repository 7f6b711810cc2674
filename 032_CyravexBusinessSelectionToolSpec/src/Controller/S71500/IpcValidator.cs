/*
 * Each IPC component looks at the single character at DigitIndex of an order number and reports
 * error, warning or OK when that character is in the matching state's digit list. A string too
 * short to have that index, or a state that is not set, gives false. For example, DigitIndex 5 on
 * a five-character string fails all three checks, and so IsOk returns false.
 */
namespace Cyravex.Business.SelectionTool.Specific.Controller.S71500;

public class IpcState
{
    /// <summary>
    /// Entries are compared against a one-character string, so an entry longer than one character
    /// never matches.
    /// </summary>
    public IReadOnlyList<string> Digits { get; set; } = new List<string>();
    public string? TextId { get; set; }
}

public class IpcComponent
{
    public int DigitIndex { get; set; }
    public IpcState? ErrorState { get; set; }
    public IpcState? OkState { get; set; }
    public IpcState? WarningState { get; set; }

    private string GetDigit(string mlfb)
    {
        return mlfb[DigitIndex].ToString();
    }

    public bool HasError(string mlfb)
    {
        if (mlfb.Length <= DigitIndex || ErrorState == null)
        {
            return false;
        }
        if (ErrorState.Digits.Contains(GetDigit(mlfb)))
        {
            return true;
        }
        return false;
    }

    public bool HasWarning(string mlfb)
    {
        if (mlfb.Length <= DigitIndex || WarningState == null)
        {
            return false;
        }
        if (WarningState.Digits.Contains(GetDigit(mlfb)))
        {
            return true;
        }
        return false;
    }

    public bool IsOk(string mlfb)
    {
        if (mlfb.Length <= DigitIndex || OkState == null)
        {
            return false;
        }
        if (OkState.Digits.Contains(GetDigit(mlfb)))
        {
            return true;
        }
        return false;
    }
}
