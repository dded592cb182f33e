/*
 * Holds serializable data for zone paths and progress-dot images, and on Awake sets a camera
 * trigger boundary's right edge from the width of the tilemap on the child named "Ground".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

///<summary>
///主场景里的区域物件
///</summary>
[Serializable]
public class AnchorPathInfor {
  public List<Vector2> Path;
}
[Serializable]
public class ZoneProgressDot{
  public Image PointImg;
  public Image LineImg;
  public Image Lock;
  public ZoneProgressDot(Image pointImg,Image lineImg,Image lockImg){
	PointImg = pointImg;
	LineImg = lineImg;
	Lock = lockImg;
  }
}
public class UpdateBoundsSize : MonoBehaviour {
    // Use this for initialization
    void Awake () {
        var map = transform.Find("Ground").GetComponent<CreativeSpore.SuperTilemapEditor.STETilemap>();
        // The right edge is the grid width times 0.64 per cell, so a 50-cell-wide map gives a
        // right boundary of 32.
        var bound = GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DTriggerBoundaries>();
        // 一个瓦片 64 像素
        bound.RightBoundary = map.GridWidth * 0.64f;
    }
}
