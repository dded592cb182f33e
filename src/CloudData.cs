/*
 * Holds the player's UserGameData and runs backup and restore as coroutines. _isLoading rejects a
 * new request while one is in progress, and each coroutine clears that flag before it ends.
 */
using System.Collections;
using Sydelio.Common;

public class CloudData : SingletonFreeAlive<CloudData>
{
    private const string ServerLink = "";
    
    public UserGameData UserData;

    private bool _isLoading = false;

    public void SaveUserGameData()
    {
        if (_isLoading) return;
        NotifyPage.Instance.ShowNotify("Processing...");
        _isLoading = true;
        StartCoroutine(BackupData());
    }

    public void LoadUserGameData()
    {
        if (_isLoading) return;
        _isLoading = true;
        NotifyPage.Instance.ShowNotify("Processing...");
        StartCoroutine(RestoreData());
    }

    private IEnumerator BackupData()
    {
        _isLoading = false;
        yield break;
    }

    private IEnumerator RestoreData()
    {
        _isLoading = false;
        yield break;
    }
}
