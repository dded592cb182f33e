/*
 * Plays a timed intro: on enable every listed object is hidden, then the Active coroutine shows
 * entries zero to three one second apart, hides them, and shows entries four to six; End destroys
 * this object and marks the popup complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Intro4Controll : MonoBehaviour
{
	public List<GameObject> ListGameObject;

	private int Count;

	private void Awake()
	{
		this.Count = this.ListGameObject.Count;
	}

	private void OnEnable()
	{
		for (int i = 0; i < this.Count; i++)
		{
			this.ListGameObject[i].SetActive(false);
		}
		base.StartCoroutine(this.Active());
	}

	public void OnButtonSkipClick()
	{
		this.End();
	}

	private IEnumerator Active()
	{
		yield return new WaitForSeconds(0.5f);
		// Needs at least seven list entries.
		for (int i = 0; i < 4; i++)
		{
			this.ListGameObject[i].SetActive(true);
			yield return new WaitForSeconds(1f);
		}
		yield return new WaitForSeconds(1.2f);
		for (int j = 0; j < 4; j++)
		{
			this.ListGameObject[j].SetActive(false);
		}
		for (int k = 4; k < 7; k++)
		{
			this.ListGameObject[k].SetActive(true);
			yield return new WaitForSeconds(1f);
		}
		yield break;
	}

	public void End()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		PageManager.Instance.GamePopup.SetComplete();
	}
}
