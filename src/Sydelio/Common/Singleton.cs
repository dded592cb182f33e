/*
 * MonoService<T> under another name, adding no members.
 */
using Sydelio.Common;
using UnityEngine;

namespace Sydelio.Common
{
    public class Singleton<T> : MonoService<T> where T: Component
    {
    }
}
