/*
 * First-person avatar controller that reads the story stage from the site logic each frame. During
 * the walk intro, running and flashback stages it turns on right-mouse drag and walks with
 * W/A/S/D, stopping short of obstacles found by a raycast. Horizontal mouse motion yaws the
 * avatar, while vertical motion pitches the present and past transforms together so both stay
 * aligned. It also tracks one held Clickable and lets that item animate its own attach and drop.
 */
using Dratetix.Framework.Core;
using UnityEngine;

namespace Jam.Jukai
{
	/** Avatar. */
	public sealed class Character : MonoBehaviour 
	{
		/** True if invert the y direction during camera rotation. */
		public bool invertY;
		
		/** Rotate camera param. */
		public float rotateSensitivity = 1.0f;
		
		/** Move speed multiplier. */
		public float moveSpeed = 10.0f;
		
		/// <summary>
		/// Sign for vertical look, set in Start: -1 normally and +1 when invertY is set.
		/// </summary>
		private float _yRotate = -1.0f;
		public bool HoldingItem => _heldItem != null;
		public Clickable HeldItem => _heldItem;
		private Clickable _heldItem;

		private GameApp _app;
		private SiteLogic _logic;

		public Transform presentTr;
		public Transform pastTr;
		
		/** Attach point of held item. */
		public Transform attachPtTr;
		
		/** Dropping position of held item. */
		public Transform detachPtTr;
		
		/** Used for checking obstacle collision. */
		public LayerMask mask;
		
		private Ray _ray;
		private RaycastHit _hitInfo;
		
		public void pickUp(Clickable item)
		{
			item.attachTo(attachPtTr);
			_heldItem = item;
		}
		
		public void dropItem()
		{
			// Call only while HoldingItem is true.
			_heldItem.detach(detachPtTr.position);
			_heldItem = null;
		}
		
		void Start()
		{
			_app = GameApp.Instance;
			_logic = _app.GameLogic;
			
			_yRotate = invertY?1:-1;
			_ray = new Ray(transform.position, Vector3.forward);
		}

		void Update()
		{
			// walk around in the intro
			if (_logic.stage == StoryStage.WalkIntro)
				_walkIntroControl();

			// character informatiom
			else if (_logic.stage == StoryStage.Running || _logic.stage == StoryStage.FlashBack)
				_characterControl();
		}

		private void _characterControl()
		{
			if (Input.GetMouseButton(1))
			{
				transform.Rotate(0, Input.GetAxis("Mouse X")*rotateSensitivity, 0);
				presentTr.Rotate(_yRotate*Input.GetAxis("Mouse Y")*rotateSensitivity, 0, 0);
				pastTr.Rotate(_yRotate*Input.GetAxis("Mouse Y")*rotateSensitivity, 0, 0);
			}

			// W wins over S and A over D, but one forward or back step and one side step can both
			// run in the same frame.
			if(Input.GetKey(KeyCode.W)) {
				_tryMove(transform.forward, moveSpeed*Time.deltaTime);
			}
			else if(Input.GetKey(KeyCode.S)) {
				_tryMove(-transform.forward, moveSpeed*Time.deltaTime);
			}

			if(Input.GetKey(KeyCode.A)) {
				_tryMove(-transform.right, moveSpeed*Time.deltaTime);
			}
			else if(Input.GetKey(KeyCode.D)) {
				_tryMove(transform.right, moveSpeed*Time.deltaTime);
			}
		}

		/// <summary>
		/// These make FirstWalkInput fire once, on the first frame with any look or move input
		/// during the walk intro.
		/// </summary>
		private bool _notifiedFirstInput = false;
		private bool _firstInput = false;
		private void _walkIntroControl()
		{
			if (Input.GetMouseButton(1))
			{
				_firstInput = true;
				transform.Rotate(0, Input.GetAxis("Mouse X")*rotateSensitivity, 0);
				presentTr.Rotate(_yRotate*Input.GetAxis("Mouse Y")*rotateSensitivity, 0, 0);
				pastTr.Rotate(_yRotate*Input.GetAxis("Mouse Y")*rotateSensitivity, 0, 0);
			}

			if(Input.GetKey(KeyCode.W)) {
				_firstInput = true;
				_tryMove(transform.forward, moveSpeed*Time.deltaTime);
			}
			else if(Input.GetKey(KeyCode.S)) {
				_firstInput = true;
				_tryMove(-transform.forward, moveSpeed*Time.deltaTime);
			}

			if(Input.GetKey(KeyCode.A)) {
				_firstInput = true;
				_tryMove(-transform.right, moveSpeed*Time.deltaTime);
			}
			else if(Input.GetKey(KeyCode.D)) {
				_firstInput = true;
				_tryMove(transform.right, moveSpeed*Time.deltaTime);
			}

			if (!_notifiedFirstInput && _firstInput)
			{
				_notifiedFirstInput = true;
				_app.Events.trigger(SessionEvent.FirstWalkInput, this);
			}
		}
		
		private void _tryMove(Vector3 direction, float dist)
		{
			_ray.origin = transform.position;
			_ray.direction = direction;
			
			Debug.DrawRay(_ray.origin, _ray.direction);
			
			if(Physics.Raycast(_ray, out _hitInfo, dist, mask.value))
			{
				// Stops 0.01 short of the hit; with a 0.2 step and an obstacle at 0.05, the avatar
				// moves 0.04.
				transform.Translate(direction*(_hitInfo.distance-0.01f), Space.World);
			}
			else
			{
				transform.Translate(direction*dist, Space.World);
			}
		}
	}
}
