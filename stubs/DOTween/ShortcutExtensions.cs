// Stand-in for DOTween's shortcut extensions (DG.Tweening): DOMoveX/DOMoveY/DOJump/DOPath on
// Transform, DOColor on Material and TMP_Text. Start values are taken when the tween starts.
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType { Linear, CatmullRom }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMoveX also takes an optional snapping flag that rounds values to whole
        /// numbers; this stub has no such flag.
        /// </summary>
        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            float from = 0, to = endValue;
            return new Tween(target, duration, rel => { from = target.position.x; if (rel) to += from; },
                t => { var p = target.position; p.x = Mathf.LerpUnclamped(from, to, t); target.position = p; });
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            float from = 0, to = endValue;
            return new Tween(target, duration, rel => { from = target.position.y; if (rel) to += from; },
                t => { var p = target.position; p.y = Mathf.LerpUnclamped(from, to, t); target.position = p; });
        }

        /// <summary>Moves to endValue in numJumps arcs of jumpPower height (linear across, parabolic up).</summary>
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero, to = endValue;
            return new Tween(target, duration, rel => { from = target.position; if (rel) to += from; },
                t =>
                {
                    float f = t * numJumps - Mathf.Floor(t * numJumps);
                    target.position = Vector3.LerpUnclamped(from, to, t) + Vector3.up * (jumpPower * 4 * f * (1 - f));
                }, true);
        }

        /// <summary>Moves through the waypoints from the current position at a steady speed along the path.</summary>
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            // DOTween's DOPath also takes path mode, resolution and gizmo color arguments. This
            // stub takes none of them and measures each segment over a fixed 10 steps.
            var points = new Vector3[path.Length + 1];
            var lengths = new float[path.Length];
            float total = 0;
            return new Tween(target, duration, rel =>
                {
                    points[0] = target.position;
                    for (int i = 0; i < path.Length; i++) points[i + 1] = rel ? points[0] + path[i] : path[i];
                    for (int i = 0; i < lengths.Length; i++)
                    {
                        for (int k = 1; k <= 10; k++)
                            lengths[i] += Vector3.Distance(PathPoint(points, i, (k - 1) / 10f, pathType), PathPoint(points, i, k / 10f, pathType));
                        total += lengths[i];
                    }
                },
                t =>
                {
                    float d = t * total;
                    int i = 0;
                    while (i < lengths.Length - 1 && d > lengths[i]) d -= lengths[i++];
                    if (lengths.Length > 0) target.position = PathPoint(points, i, lengths[i] > 0 ? Mathf.Clamp01(d / lengths[i]) : 1, pathType);
                });
        }

        static Vector3 PathPoint(Vector3[] p, int i, float u, PathType pathType)
        {
            if (pathType == PathType.Linear) return Vector3.LerpUnclamped(p[i], p[i + 1], u);
            Vector3 p0 = p[Mathf.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Mathf.Min(i + 2, p.Length - 1)];
            return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (u * u) + (3 * p1 - p0 - 3 * p2 + p3) * (u * u * u));
        }

        public static Tween DOColor(this Material target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tween(target, duration, rel => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }

        public static Tween DOColor(this TMPro.TMP_Text target, Color endValue, float duration)
        {
            Color from = Color.white;
            return new Tween(target, duration, rel => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}
