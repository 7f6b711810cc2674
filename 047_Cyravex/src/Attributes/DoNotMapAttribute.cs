namespace Cyravex.Attributes
{
    /// <summary>
    /// Marks a property that the <see cref="Cyravex.Mapper.Mapper" /> leaves out when it copies values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class DoNotMapAttribute : Attribute
    {
    }
}
