/*
 * Slides a HUD bar between a shown and a hidden x position at 3 units per second. `init` takes the
 * current position as the shown one, places the hidden one 2 × the X scale factor to the left or
 * right, and jumps there. `show` starts the slide in; after 2.5 seconds at the shown position, it
 * slides back out.
 */
using UnityEngine;

public class ShowBar : MonoBehaviour
{
		//--------------------------------------------------------------------
		private const float 	cMaxShowTime = 2.5f;
		private const float  	cSlideTime = 1;
		private float 			_time;
		private Vector3 		_showPos;
		private Vector3			_hidePos;
		private bool			_show = false;
		//---------------------------------------		
		public void init (bool pLeft)
		{
				_show = false;
				// `init` must run before `show`, or both targets keep their default zero vectors.
				_hidePos = this.transform.position;
				_showPos = this.transform.position;
				if (pLeft) {
						_hidePos.x -= 2 * Configuration.Instance.getScaleXFactor ();
				} else {
						_hidePos.x += 2 * Configuration.Instance.getScaleXFactor ();
				}
				this.transform.position = _hidePos;
		}
		//--------------------------------------------------------------------
		public void show ()
		{
				// Calling this while the bar is already shown does not reset `_time`, so the
				// display is not extended.
				_show = true;
		}
		//--------------------------------------------------------------------
		void Start ()
		{
		
		}
		//--------------------------------------------------------------------
		void Update ()
		{
		
				// Exact equality works here because `MoveTowards` lands exactly on the target;
				// time only accumulates once the bar is fully shown.
				if (this.gameObject.transform.position.x == _showPos.x) {
						_time += Time.deltaTime;
				}
		
				if (_time > cMaxShowTime) {
						_time = 0;
						_show = false;			
				}
				if (_show) {
		
						transform.position = Vector3.MoveTowards (this.gameObject.transform.position, _showPos, Time.deltaTime * 3);
				} else {
		
						transform.position = Vector3.MoveTowards (this.gameObject.transform.position, _hidePos, Time.deltaTime * 3);	
				}
		
		
		}
		//--------------------------------------------------------------------
}
