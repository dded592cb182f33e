/*
 * Adds nothing to MonoServicePath; the hierarchy path goes straight to its constructor.
 */
using Sydelio.Common;

namespace Sydelio.Common
{
    public class QMonoServicePath : MonoServicePath
    {
        public QMonoServicePath(string pathInHierarchy) : base(pathInHierarchy)
        {
        }
    }
}
