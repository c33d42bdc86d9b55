/*
 * Scene item that can be selected, carried and dropped. attachTo reparents it to the carry point
 * and animates its local position to that point's origin. detach returns it to the parent it had
 * at Start, animates its world position to a drop target, and then lets the site logic check where
 * it landed. One reused Vector3 animation drives both moves, and the state tells Update which
 * space to write.
 */
using Dratetix.Framework.Animation;
using Dratetix.Framework.Core;
using UnityEngine;

namespace Jam.Jukai
{
    public class Clickable : MonoBehaviour
    {
        public int id;
        public int waitingForId = -1;

        public bool isTarget;
        public bool inPresent = true;

        public bool pickable;

        public float attachTime = 0.5f;
        public float detachTime = 0.5f;

        private State _state;

        private SiteLogic _logic;
        private Transform _parentTr;

        private ParamAnimation<Vector3> _attachAnim;

        public void onSelected()
        {
            // Only targets in the present time vanish when selected.
            if (inPresent && isTarget)
            {
                gameObject.SetActive(false);
            }
        }

        public void attachTo(Transform parent)
        {
            transform.parent = parent;
            _attachAnim.reset(transform.localPosition, Vector3.zero, attachTime);
            _state = State.MovingToHand;
        }

        public void detach(Vector3 targetPos)
        {
            transform.parent = _parentTr;
            _attachAnim.reset(transform.position, targetPos, detachTime);
            _state = State.Dropping;
        }
        
        void Start()
        {
	        // Finds the logic by the scene object name SiteLogic; Start must run before attachTo
	        // or detach, because the animation is built here.
	        _logic = GameObject.Find("SiteLogic").GetComponent<SiteLogic>();
            _state = State.Idle;
			
            _parentTr = transform.parent;
            _attachAnim = new ParamAnimation<Vector3>(Vector3.zero, Vector3.one, attachTime, new LinearVector3Animator());
        }

        void Update()
        {
            if (_state == State.MovingToHand)
            {
                transform.localPosition = _attachAnim.progress(Time.deltaTime);
                if (_attachAnim.Completed)
                {
                    _state = State.Attached;
                }
            }
            else if (_state == State.Dropping)
            {
                transform.position = _attachAnim.progress(Time.deltaTime);
                if (_attachAnim.Completed)
                {
                    _state = State.Idle;
                    _logic.checkInPosition(this);
                }
            }
        }

        private enum State
        {
            Idle,
            MovingToHand,
            Attached,
            Dropping
        }
    }
}
