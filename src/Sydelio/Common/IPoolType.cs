/*
 * An interface with one method, Recycle2Cache, that takes and returns nothing.
 */
namespace Sydelio.Common
{
    public interface IPoolType
    {
        void Recycle2Cache();
    }
}
