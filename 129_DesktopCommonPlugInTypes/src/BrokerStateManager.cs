/*
 * Keeps a validation state and a JSON-serialized result in persistent storage for one accessor,
 * under the storage keys held in State and Result. Both keys start empty and can only be given
 * through an object initializer, so every method throws InvalidOperationException until its key is
 * set. The setters read the stored value first and write only when it differs. The delete methods
 * remove the entry, so the next read falls back to its missing-value case.
 */
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Common.PlugIn.Types
{
    public class BrokerStateManager<TResult> : IBrokerStateManager<TResult>
        where TResult : class
    {
        protected readonly IPersistentStorage _storage;
        protected readonly IReadOnlyAccessor _readOnlyAccessor;

        /// <summary>
        /// Storage key of the validation state; init-only, so it is fixed once the object is built.
        /// </summary>
        public string State { get; init; }
        public string Result { get; init; }

        public BrokerStateManager(IPersistentStorage storage, IReadOnlyAccessor readOnlyAccessor)
        {
            _storage = storage ?? throw new ArgumentNullException(nameof(storage));
            _readOnlyAccessor = readOnlyAccessor ?? throw new ArgumentNullException(nameof(readOnlyAccessor));
            State = string.Empty;
            Result = string.Empty;
        }

        public virtual TResult? GetResult()
        {
            if (string.IsNullOrEmpty(Result))
            {
                throw new InvalidOperationException(nameof(Result));
            }
            _storage.TryGetValue(_readOnlyAccessor, Result, out string resultAsJson);
            // A missing or empty stored string yields null without calling the deserializer.
            var result = string.IsNullOrEmpty(resultAsJson) ? null : JsonConvert.DeserializeObject<TResult>(resultAsJson);
            return result;
        }

        public virtual void SetResult(TResult result)
        {

            if (string.IsNullOrEmpty(Result))
            {
                throw new InvalidOperationException(nameof(Result));
            }
           
            // Whether the write is skipped depends on TResult's Equals; with reference equality
            // the freshly deserialized stored copy never matches, so the value is written again.
            if (!result.Equals(GetResult()))
            {
                var json = JsonConvert.SerializeObject(result);
                _storage.SetValue(_readOnlyAccessor, Result, json);
            }
        }

        public virtual ValidationState GetState()
        {
            if (string.IsNullOrEmpty(State))
            {
                throw new InvalidOperationException(nameof(State));
            }
            // A missing state reads as not validated (__Uninitialized__), so deleting the state resets it.
            return _storage.TryGetValue(_readOnlyAccessor, State, out ValidationState validationState)
                ? validationState
                : ValidationState.__Uninitialized__;
        }

        public virtual void SetState(ValidationState validationState)
        {

            if (string.IsNullOrEmpty(State))
            {
                throw new InvalidOperationException(nameof(State));
            }
            // Reading first avoids a storage write when the state is unchanged, so two equal calls
            // in a row write only once.
            var currentState = GetState();
            if (validationState != currentState)
            {
                _storage.SetValue(_readOnlyAccessor, State, (int)validationState);
            }
        }

        public virtual void DeleteResult()
        {
            if (string.IsNullOrEmpty(Result))
            {
                throw new InvalidOperationException(nameof(Result));
            }
            _storage.Remove(_readOnlyAccessor, Result);
        }

        public virtual void DeleteState()
        {
            if (string.IsNullOrEmpty(State))
            {
                throw new InvalidOperationException(nameof(State));
            }
            _storage.Remove(_readOnlyAccessor, State);
        }
    }
}
