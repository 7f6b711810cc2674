/*
 * Base classes for a chain of handlers. Each pipe processes its input, then forwards to Next
 * unless the chain ends or the pipe reports completion. In the first variant every pipe shares one
 * input object. In the second, each pipe receives the previous pipe's result and returns a new
 * one.
 */
namespace Shared.Common.DomainServices.Commons.Pipeline
{
    public abstract class PipeBase<TInput>
    {
        public PipeBase<TInput> Next { get; set; }

        public void Handle(TInput input)
        {
            HandleRequest(input);

            if (Next != null && 
                IsHandlingCompleted(input) == false)
                Next.Handle(input);
        }

        protected abstract void HandleRequest(TInput input);

        protected virtual bool IsHandlingCompleted(TInput input)
        {
            return false;
        }
    }

    public abstract class PipeBase<TInput, TResult>
    {
        public PipeBase<TInput, TResult> Next { get; set; }

        public TResult Handle(TInput input, TResult prevResult = default(TResult))
        {
            var result = HandleRequest(input, prevResult);

            if (Next == null || IsHandlingCompleted(result))
                return result;

            return Next.Handle(input, result);
        }

        protected abstract TResult HandleRequest(TInput input, TResult prevResult);

        protected virtual bool IsHandlingCompleted(TResult result)
        {
            return false;
        }
    }
}
