/*
 * Restarts the Animator on each enable, then raises its State parameter once per left click.
 */
using UnityEngine;
using UnityEngine.UI;

public class Intro2 : MonoBehaviour
{
	private Animator _ani;

	private void Awake()
	{
		this._ani = base.GetComponent<Animator>();
	}

	private void OnEnable()
	{
		this._ani.SetInteger("State", 0);
		this._ani.Play("Start");
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Counts up without any limit.
			this._ani.SetInteger("State", this._ani.GetInteger("State") + 1);
		}
	}
}
