/*
 * Defines a component whose Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenDebugPage : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
