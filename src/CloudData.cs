using System.Collections;
using Sydelio.Common;

/// <summary>
/// Cloud backup entry points; the coroutines end at once.
/// </summary>
public class CloudData : SingletonFreeAlive<CloudData>
{
    private const string ServerLink = "";
    
    public UserGameData UserData;

    private bool _isLoading = false;

    public void SaveUserGameData()
    {
        // A second request is refused while one is running.
        if (_isLoading) return;
        NotifyPage.Instance.ShowNotify("Processing...");
        // Nothing shown here clears _isLoading, so after the first call later calls return at
        // once.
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
        yield break;
    }

    private IEnumerator RestoreData()
    {
        yield break;
    }
}
