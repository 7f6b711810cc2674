namespace Cyravex.TstCloud.Business.Web.Models.GenAi;

/// <summary>
/// Configuration of the generative AI API (ITstWebConfiguration.GenAi). No code in the tree reads
/// its settings yet, so it carries none.
/// </summary>
public class GenAiConfiguration
{
}
