namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    /// <summary>
    /// Interface to define a condition structure
    /// </summary>
    public interface IConditionComparer
    {
        /// <summary>
        /// Depending on the object value, this method could return true or false, truth of condition
        /// </summary>
        /// <param name="obj">Value which will be compared with a specific logic</param>
        /// <returns>true, if condition is given, false, if not</returns>
        bool CompareTo(object obj);
    }
}
