using Shared.Motor.DomainModel.Enums;

namespace Desktop.Motor.Infrastructure.Globalization;

/// <summary>
///   Extension methods for OutputSide enum
/// </summary>
public static class OutputSideEnumExtension
{
    /// <summary>
    ///     Get the text id of a outputSide enum
    /// </summary>
    /// <param name="outputSide">The outputSide enum to make the text from</param>
    /// <returns>The text id of the OutputSide</returns>
    public static string GetTextId(this OutputSide outputSide)
    {
        // These keys use the Sizer_ prefix. An unlisted side returns an empty string.
        var result = "";
        switch (outputSide)
        {
            case OutputSide.A:
                result = "Sizer_ID_OutputSideA";
                break;
            case OutputSide.B:
                result = "Sizer_ID_OutputSideB";
                break;
        }
        return result;
    }
}
