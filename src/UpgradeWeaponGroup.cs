using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

/// <summary>
/// 升级武器选项
/// </summary>
public class UpgradeTowerItem : MonoBehaviour {
  public int Index;
  public void OnClick() {
	// Index must match this option's position in the tower group, since the tap forwards it
	// unchanged to SelectItem.
	UpgradePage.Instance.UpgradeTowerGroup.SelectItem(Index); 
  }
}


public class UpgradeWeaponGroup : ShopGroup {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
