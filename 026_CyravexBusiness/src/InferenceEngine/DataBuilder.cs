/*
 * Abstract builder that keeps a key string supplied at construction and passes the chain root on
 * to the generic base.
 */
namespace Cyravex.Business.InferenceEngine
{
    internal abstract class DataBuilder<TInputData, TOutputData> : GenericBuilderBase<TOutputData>
    {
        private readonly string _key;

        public DataBuilder(BuilderBase root, string key) : base(root)
        {
            _key = key;
        }
    }
}
