/*
 * SafeObjectPool sets IsRecycled and calls OnRecycled when it takes an object back.
 */
namespace Sydelio.Common
{
    public interface IPoolable
    {
        void OnRecycled();
        bool IsRecycled { get; set; }
    }
}
