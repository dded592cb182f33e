/*
 * Holds Inspector-set data for an item: its ObjType and an Hp count.
 */
using UnityEngine;

public class ObjectItem : MonoBehaviour {
	[Header("Object type")]
	public ObjtectItemType ObjType;

	[Space]
    [Header("Infors")]
	public int Hp;
}
