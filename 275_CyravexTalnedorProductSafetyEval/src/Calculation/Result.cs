/*
 * Carries either a computed value or a failure flag. The failure constructor leaves Value at the
 * default for T, so callers read results through ValueOr, which returns the fallback whenever
 * Success is false.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation
{
    public class Result<T>
    {
        public Result(T value)
        {
            Value = value;
            Success = true;
        }

        public Result()
        {
            Success = false;
        }

        public bool Success { get; }
        public T Value { get; }

        public T ValueOr(T fallback) => Success ? Value : fallback;


    }


    internal static class Result
    {
        public static Result<T> FromError<T>(string invalidValueName)
        {
            return new Result<T>();
        }

        public static Result<T> FromValue<T>(T value)
        {
            return new Result<T>(value);
        }
    }

}
