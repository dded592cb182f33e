/*
 * Hides the first child on every enable and shows it once the player comes within 14 units
 * horizontally, then stops checking until re-enabled.
 */
using UnityEngine;

public class CayThongNoel : MonoBehaviour
{
    private bool _isActive;
    private Transform _trans;
    private Transform _player;

    private void Start()
    {
        _trans = transform;
        _player = PlayerController.Instance.transform;
    }

    void OnEnable()
    {
        transform.GetChild(0).gameObject.SetActive(false);
        _isActive = false;
    }

    void Update()
    {
        if (_isActive) return;

        // Only x distance counts; height difference is ignored.
        if(Mathf.Abs(_trans.position.x - _player.position.x) < 14f)
        {
            ActiveObj();
        }
    }

    void ActiveObj()
    {
        _isActive = true;
        _trans.GetChild(0).gameObject.SetActive(true);
    }
}
