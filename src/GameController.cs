/*
 * Holds run-wide static state (score, wave enemy counts, play mode, player transform) and shakes
 * the camera. ShakeCameraSmall and ShakeCameraBig go through ShakeCamera, which starts the Shake
 * coroutine only when no shake is running; during a running shake it only raises the strength and
 * end time, which the coroutine reads each frame.
 */
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public static int Score;
    public static int NumberOfEnermyOfWave;
    public static int NumEnemiesKilled;
    public static PlayMode PlayMode;
    public static Transform PlayerTrans;

    private Vector3 cameraRestPos;
    private float shakeEndTime;
    private float shakeStrength;

    void Awake()
    {
        Instance = this;
    }

    public void ShakeCameraSmall()
    {
        ShakeCamera(0.1f, 0.2f);
    }

    public void ShakeCameraBig()
    {
        ShakeCamera(0.3f, 0.4f);
    }

    /// <summary>
    /// Shakes the camera by up to strength units for time seconds; a shake during another one
    /// extends it and both end at the camera's rest position.
    /// </summary>
    private void ShakeCamera(float strength, float time)
    {
        bool shaking = Time.time < shakeEndTime;
        // Example: a small shake at t=5.0 ends at 5.2; a big one at 5.1 keeps the same coroutine
        // with strength 0.3 until 5.5.
        shakeStrength = shaking ? Mathf.Max(shakeStrength, strength) : strength;
        shakeEndTime = Mathf.Max(shakeEndTime, Time.time + time);
        if (!shaking)
        {
            // The rest position is taken only when a shake starts, because the camera is already
            // displaced after that.
            cameraRestPos = MapManager.Instance.ProCam.transform.position;
            StartCoroutine(Shake());
        }
    }

    private IEnumerator Shake()
    {
        Transform cam = MapManager.Instance.ProCam.transform;
        while (Time.time < shakeEndTime)
        {
            cam.position = cameraRestPos + new Vector3(Random.Range(-shakeStrength, shakeStrength), Random.Range(-shakeStrength, shakeStrength));
            yield return null;
        }
        cam.position = cameraRestPos;
    }
}
