/*
 * Runs the daily quest completion check when the page starts and when it is re-enabled, if the
 * quest singleton exists.
 */
using UnityEngine;

public class ModePage : MonoBehaviour
{
	private void Start()
	{
		if (DailyQuestStatitic.Instance)
		{
			DailyQuestStatitic.Instance.CheckCompleteQuest();
		}
		this._isStartGame = false;
	}

	private void OnEnable()
	{
		if (DailyQuestStatitic.Instance && !this._isStartGame)
		{
			DailyQuestStatitic.Instance.CheckCompleteQuest();
		}
	}

	[SerializeField]
	private bool _isStartGame;
}
