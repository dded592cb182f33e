/*
 * Waits one frame after start, then sets the renderer material's _Color to red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class ChangeColor : MonoBehaviour
{
    public SkeletonAnimation _anim;
    public MeshRenderer _render;
    IEnumerator Start()
    {
        yield return null;
        _render.material.SetColor("_Color",Color.red);
    }
}
