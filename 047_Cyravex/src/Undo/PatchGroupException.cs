namespace Cyravex.Undo
{
    /// <summary>
    /// A patch group cannot be built or extended as asked.
    /// </summary>
    public class PatchGroupException : Exception
    {
        public PatchGroupException(string message) : base(message)
        {
        }
    }
}
