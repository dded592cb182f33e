/*
 * Drives a two-layer bar in which the front layer jumps to a new value at once and a delayed layer
 * eases after it, briefly showing the lost part.
 */
using UnityEngine;
public class TowerHpbar : MonoBehaviour
{
    private bool _isRunning;
    [SerializeField] private Transform _progressTrans;
    [SerializeField] private Transform _progressTransDelay;
    private Vector3 _scale;
    private Vector3 _scaleDelay;
    private float _startTime;

    private void Awake()
    {
        _scale = _progressTrans.localScale;
        _scaleDelay = _progressTransDelay.localScale;
    }


    public void UpdateProgress(float value)
    {
        _startTime = Time.time;
        // The value replaces the x scale as given, with no clamping.
        _scale.x = value;
        _progressTrans.localScale = _scale;
        _isRunning = true;
    }


    void Update()
    {
        if (_isRunning)
        {
            // Each frame this closes deltaTime*8 of the gap; at 60 fps that is about 0.13, so a
            // gap of 0.5 shrinks to about 0.43.
            _scaleDelay.x = Mathf.Lerp(_scaleDelay.x, _scale.x, Time.deltaTime * 8);
            _progressTransDelay.localScale = _scaleDelay;
            // Lerp only nears its target, so within 0.01 the delayed layer snaps to it and updates
            // stop.
            if (Mathf.Abs(_scale.x - _scaleDelay.x) < 0.01f)
            {
                _isRunning = false;
                _progressTransDelay.localScale = _scale;
            }

        }
    }



}
