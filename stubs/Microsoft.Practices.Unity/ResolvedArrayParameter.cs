// Hand-on for Unity's old Microsoft.Practices.Unity.ResolvedArrayParameter<T>, written from its callers: the
// served Unity package keeps the type under Unity.Injection, and a generic type cannot be aliased, so this
// keeps the old name and is Unity's own parameter. The other old names are aliases in Microsoft.Practices.Unity.props.
namespace Microsoft.Practices.Unity
{
    public class ResolvedArrayParameter<TElementType> : global::Unity.Injection.ResolvedArrayParameter<TElementType>
    {
        public ResolvedArrayParameter(params object[] elementValues)
            : base(elementValues)
        {
        }
    }
}
