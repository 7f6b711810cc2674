/*
 * Recycles seven-element object arrays, used as rows with one element per bound value, through a
 * thread-safe stack. The stack starts empty, so arrays are created on demand and reused after
 * GiveObjectBack.
 */
using System.Collections.Concurrent;
using System.Linq;
namespace Cyravex.Business.InferenceEngine {
  internal static class ObjectPool {
    private const int MaxItemSize = 7;
    private const int InitialCapacity = 0;

    private static readonly ConcurrentStack<object[]> Objects;

    static ObjectPool() {
      Objects = new ConcurrentStack<object[]>(Enumerable.Range(0, InitialCapacity).Select(x => ObjectGenerator()));
    }

    private static object[] ObjectGenerator() {
      return new object[MaxItemSize];
    }

    public static object[] GetObject(params object[] values) {
      var result = GetObjectInternal();
      // At most seven values fit. Positions left unused stay null, because GiveObjectBack clears
      // returned arrays.
      for (var i = 0; i < values.Length; i++) {
        result[i] = values[i];
      }

      return result;
    }

    private static object[] GetObjectInternal() {
      if (Objects.TryPop(out var result)) {
        return result;
      }

      return ObjectGenerator();
    }

    public static void GiveObjectBack(object[] item) {
      for (var i = 0; i < item.Length; i++) {
        item[i] = null;
      }

      Objects.Push(item);
    }
  }
}
