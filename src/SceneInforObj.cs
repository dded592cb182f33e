using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A story scene: the enemies placed in it.
/// </summary>
public class SceneInforObj : MonoBehaviour
{
    public static SceneInforObj CurScene;

    public List<Enemy> Enemies = new List<Enemy>();

    void OnEnable()
    {
        CurScene = this;
    }
}
