/*
 * Per-frame input handler: Escape quits, and a ray from the current camera through the mouse finds
 * Item-tagged colliders on the present or past layer. Clicks and the space key are then sent to
 * the site logic according to the story stage.
 */
using UnityEngine;

namespace Jam.Jukai
{
	/** Do pick up ray cast and all that stuff .*/
	public sealed class SiteControl : MonoBehaviour 
	{
		private const string HIGHLIGHT_TAG = "Item";
		
		/** Game logic instance. */
		public SiteLogic logic;
		
		/** Layers of present and past. */
		public LayerMask presentLayer, pastLayer;

		private RaycastHit _hitInfo;
		private Ray _pickRay;
		private bool _hitSomething;
		private bool _closeEnough;
		private Clickable _clicked;

		// Update is called once per frame
		void Update()
		{
			if (Input.GetKeyUp(KeyCode.Escape))
				Application.Quit();

			_pickRay = logic.currentCam.ScreenPointToRay(Input.mousePosition);
			_checkHighlight();

			if (logic.stage == StoryStage.SwitchIntro)
			{
				if (Input.GetKeyUp(KeyCode.Space))
					logic.firstTimeChange();
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
				{
					// While an item must be dropped first, a click drops it instead of picking.
					if (logic.ShouldDropFirst)
					{					
						logic.handleDropping();					
					}
					else if (_hitSomething)
					{
						_clicked = _hitInfo.collider.gameObject.GetComponent<Clickable>();
						if (_clicked != null)
						{
							logic.handleClicking(_clicked, _closeEnough);
							_clicked.onSelected();
						}
					}
					
				}
				else
				{
					// Space changes time only on frames without a left-button release.
					if (Input.GetKeyUp(KeyCode.Space))
						logic.changeTime();
				}
			}
		}
		
		private void _checkHighlight()
		{
			if (Physics.Raycast(_pickRay, out _hitInfo, Mathf.Infinity, !logic.inPresent? pastLayer.value : presentLayer.value)
					&& _hitInfo.collider.tag == HIGHLIGHT_TAG)
			{
				_hitSomething = true;
				// Compared with pickThreshold, and the result is passed along with the clicked
				// item.
				_closeEnough = _hitInfo.distance <= logic.pickThreshold;
			}
			else
				_hitSomething = false;			
		}
	}
}
