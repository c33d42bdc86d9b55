/*
 * Squeezes presentCam's viewport vertically toward its centre and back, flipping direction every
 * switchTime seconds. The field of view is recomputed each frame so the image keeps its scale as
 * the viewport shrinks.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
    public Camera presentCam;
    public Camera pastCam;

    private float _d;
    private float _fov;
    private Rect _viewRect;
    private float _ticks;
    
    public float switchTime = 1f;
    private bool _toPast = true;
    
    // Use this for initialization
    void Start () {
        _fov = (presentCam.fieldOfView * Mathf.Deg2Rad);
        // _d is a virtual focal distance: with width 1 and a 60° fov it is 0.5 / tan(30°) ≈ 0.866.
        // _updateMask inverts the same relation for the current height.
        _d = (presentCam.rect.width * 0.5f) / (Mathf.Tan(_fov*0.5f));
    }
    
    // Update is called once per frame
    void Update () {
        _ticks += Time.deltaTime;
        _updateMask(_ticks / switchTime);

        if (_ticks >= switchTime) {
            _ticks = 0f;
            _toPast = !_toPast;
        }
    }

    private void _updateMask(float t)
    {
        _viewRect = presentCam.rect;
        _viewRect.height = _toPast ? Mathf.Lerp(1.0f, 0f, t) : Mathf.Lerp(0.0f, 1f, t);
        // Centres the shrinking band, e.g. height 0.4 gives y 0.3.
        _viewRect.y = (1 - _viewRect.height) * 0.5f;
        presentCam.rect = _viewRect;
        presentCam.fieldOfView = (Mathf.Atan(_viewRect.height * 0.5f / _d) * 2) * Mathf.Rad2Deg;
    }
}
