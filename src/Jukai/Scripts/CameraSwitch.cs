/*
 * Plays a shutter transition on the present camera. Its viewport height is animated between full
 * and zero and kept vertically centred, while the field of view is recomputed so objects keep
 * their size on screen as the view narrows. A switch request picks the direction and returns the
 * camera to use. Update then advances the shutter each frame until the animation completes, raises
 * SwitchEnd through the GameApp event manager and returns to Idle.
 */
using Dratetix.Framework.Animation;
using Dratetix.Framework.Core;
using UnityEngine;

namespace Jam.Jukai
{
    public sealed class CameraSwitch : MonoBehaviour
    {
        public Camera presentCam;
        public Camera pastCam;

        public float switchTime = 1.0f;

        public bool CanSwitch => _state == State.Idle;

        /// <summary>
        /// Distance to an image plane, derived in Start from the initial height and field of view;
        /// 60 degrees and height 1 give 0.5 / tan 30°, about 0.866.
        /// </summary>
        private float _d = 0.0f;
        private float _fov = 0.0f;
        private Rect _viewRect;

        private ParamAnimation<float> _switchAnim;

        private State _state = State.Idle;

        /// <summary>
        /// Accepted only while idle, otherwise null is returned; the animation must already have
        /// been created in Start.
        /// </summary>
        public Camera switchCamera(bool toPast)
        {
            if (_state == State.Idle)
            {
                if (toPast)
                {
                    _switchAnim.reset(1, 0, switchTime);
                    _state = State.ToPast;
                    presentCam.GetComponent<GUILayer>().enabled = false;
                    return pastCam;
                }

                _switchAnim.reset(0, 1, switchTime);
                _state = State.ToPresent;
                return presentCam;
            }

            return null;
        }

        /// <summary>
        /// Unlike switchCamera, these ignore the current state and restart the shutter with the
        /// given duration.
        /// </summary>
        public Camera firstSwitch(float time)
        {
            _switchAnim.reset(1, 0, time);
            _state = State.ToPast;
            presentCam.GetComponent<GUILayer>().enabled = false;
            return pastCam;
        }

        public Camera secondSwitch(float time)
        {
            _switchAnim.reset(0, 1, time);
            _state = State.ToPresent;
            return presentCam;
        }

        void Start()
        {
            _fov = presentCam.fieldOfView * Mathf.Deg2Rad;
            _d = presentCam.rect.height * 0.5f / Mathf.Tan(_fov * 0.5f);

            _switchAnim = new ParamAnimation<float>(1, 0, switchTime, new LinearFloatAnimator());
        }

        void Update()
        {
            if (_state != State.Idle)
                _shutter();
        }

        private void _shutter()
        {
            _viewRect = presentCam.rect;
            _viewRect.height = _switchAnim.progress(Time.deltaTime);
            _viewRect.y = (1.0f - _viewRect.height) * 0.5f;
            presentCam.rect = _viewRect;

            // Reverses the Start formula: with d 0.866 and height 0.5, the field of view becomes
            // 2·atan(0.25/0.866), about 32 degrees.
            presentCam.fieldOfView = 2.0f * Mathf.Atan(_viewRect.height * 0.5f / _d) * Mathf.Rad2Deg;

            if (_switchAnim.Completed) // end of switch
            {
                var gameEvent = GameApp.Instance.Events.create(CameraEvent.SwitchEnd);
                gameEvent.sender = this;
                gameEvent.data.bv = (_state == State.ToPresent); // true: present, false: past
                GameApp.Instance.Events.trigger(gameEvent);
                GameApp.Instance.Events.release(ref gameEvent);

                _state = State.Idle;
            }
        }

        private enum State
        {
            Idle,
            ToPast,
            ToPresent
        }
    }
}
