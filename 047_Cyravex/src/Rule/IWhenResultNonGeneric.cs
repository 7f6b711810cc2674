namespace Cyravex.Rule
{
    /// <summary>
    /// A when result about any object; the form a rule keeps in its WhenResults.
    /// </summary>
    public interface IWhenResult : IWhenResult<object>
    {
    }
}
