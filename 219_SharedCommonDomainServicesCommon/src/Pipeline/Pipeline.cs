/*
 * Builders that link the given pipes in order and run an input through the chain from its first
 * pipe. Pipes must be called before GetResultFor and given at least one pipe, otherwise pipes[0]
 * throws.
 */
namespace Shared.Common.DomainServices.Commons.Pipeline
{
    public class Pipeline<Tinput>
    {
        private PipeBase<Tinput> _firstStep;

        public Pipeline<Tinput> Pipes(params PipeBase<Tinput>[] pipes)
        {
            for (var i = 0; i < pipes.Length - 1; i++)
            {
                pipes[i].Next = pipes[i + 1];
            }

            _firstStep = pipes[0];

            return this;
        }

        public Tinput GetResultFor(Tinput input)
        {
            _firstStep.Handle(input);
            // The input object itself is returned, so any result comes only from pipes changing
            // that object.
            return input;
        }
    }

    public class Pipeline<TInput, TResult>
    {
        private PipeBase<TInput, TResult> _firstStep;
        private TResult _initialResult;

        public Pipeline<TInput, TResult> SetInitialForResult(TResult initialResult)
        {
            this._initialResult = initialResult;
            return this;
        }

        public Pipeline<TInput, TResult> Pipes(params PipeBase<TInput, TResult>[] pipes)
        {
            for (var i = 0; i < pipes.Length - 1; i++)
            {
                pipes[i].Next = pipes[i + 1];
            }

            _firstStep = pipes[0];

            return this;
        }

        public TResult GetResultFor(TInput input)
        {
            // _initialResult is default(TResult) unless SetInitialForResult was called first.
            return _firstStep.Handle(input, _initialResult);
        }
    }
}
