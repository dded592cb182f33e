/*
 * Editor-created asset holding the list of map background entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MapData", menuName = "Datas/MapData")]
public class MapData : ScriptableObject
{
	public List<MapBgData> BgDatas = new List<MapBgData>();
}
