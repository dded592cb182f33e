/*
 * Shows a two-layer health bar. UpdateProgress sets the front bar's width at once and restarts a
 * timer, while Update eases the back bar toward it and hides the whole bar two seconds after the
 * last call.
 */
using UnityEngine;

public class EnemyHpBar : MonoBehaviour {
    [SerializeField]
    Transform _progressTrans;
    [SerializeField]
    Transform _progressTransDelay;
    Vector3 _scale;
    Vector3 _scaleDelay;
    bool _isRunning;
    float _startTime;
    void Awake() {
        _scale = _progressTrans.localScale;
        _scaleDelay = _progressTransDelay.localScale;
    }

    public void  UpdateProgress(float value) {
        gameObject.SetActive(true);
        _startTime = Time.time;
        _scale.x = value;
        _progressTrans.localScale = _scale;
        _isRunning = true;
    }

    void Update() {
        if (_isRunning) {
            // Each frame closes deltaTime*8 of the remaining gap, about 13% per frame at 60 fps;
            // the 0.01 snap below ends the easing.
            _scaleDelay.x = Mathf.Lerp(_scaleDelay.x, _scale.x, Time.deltaTime * 8);
            _progressTransDelay.localScale = _scaleDelay;
            if (Mathf.Abs(_scale.x - _scaleDelay.x) < 0.01f) {
                _isRunning = false;
                _progressTransDelay.localScale = _scale;
            }
        }
        if (Time.time - _startTime > 2)
            gameObject.SetActive(false);
    }
}
