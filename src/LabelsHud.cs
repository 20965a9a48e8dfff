/*
 * Keeps the in-game HUD labels in step with the `Game` object every frame in `LateUpdate`. `Start`
 * caches the game and mode, prepares three sliding `ShowBar` panels (high-speed time from the
 * left, the other two from the right) and hides the timer's parent in Race mode. High-speed time,
 * opposite distance and overtakes are compared with cached copies, and only a change rewrites the
 * label and slides its bar in. In Race mode a label and arrow point toward the other racer
 * according to `getIACarDistance`; otherwise the label shows the kilometres left to the next
 * checkpoint.
 */
using UnityEngine;

public class LabelsHud : MonoBehaviour
{
		//--------------------------------------------------------------------
		[SerializeField] private LevelBarNitro LabelNitro;	
		[SerializeField] private TextMesh LabelSpeed;
		[SerializeField] private TextMesh LabelScore;
		[SerializeField] private TextMesh LabelOverTakes;
		[SerializeField] private TextMesh LabelDistance;
		[SerializeField] private TextMesh LabelOppositeDistance;
		[SerializeField] private TextMesh LabelHighSpeedTime;
		[SerializeField] private LevelBarHealth levelHealth;
		[SerializeField] private TextMesh LabelTimer;
        [SerializeField] private TextMesh LabelDistancia;
        [SerializeField] private GameObject FlechitaDistancia;
		[SerializeField] private ShowBar HighSpeedTimeBar;	
		[SerializeField] private ShowBar OppositeDistanceBar;
		[SerializeField] private ShowBar OverTakesBar;
		//---------------------------------------
		private Game _game;
		private eGameMode _gameMode;
		private float _highSpeedTime;
		private float _oppositeDistance;
		private int _overTakes;
		//--------------------------------------------------------------------
		
		void Start ()
		{		
				// Looks the component up by its type name string and casts it.
				_game = (Game)GameObject.Find ("Game").GetComponent ("Game");
				_gameMode = Configuration.Instance.getGameMode ();
				// Each `ShowBar.init` records the bar's current position as its shown position and
				// moves it off-screen, so this must run before any `show` call below.
				HighSpeedTimeBar.init (true);
				OppositeDistanceBar.init (false);
				OverTakesBar.init (false);
				if (_gameMode == eGameMode.Race)
						LabelTimer.transform.parent.gameObject.SetActive (false);
				_highSpeedTime = 0;
				_oppositeDistance = 0;
				_overTakes = 0;
		}
		
		
		void LateUpdate ()
		{
				LabelScore.text = _game.getScore ().ToString ("n0");
				if (_gameMode == eGameMode.Race) {
						
						LabelDistance.text = (_game.getRaceDistance () / 1000).ToString ("n1");
                        // Bands of `getIACarDistance`: at or above 200 shows a fixed "+200" near
                        // the top; 100 up to 200 shows the value there; -8 up to 100 hides the
                        // label and arrow; below -8 shows them near the bottom, at the racer's x
                        // position.
                        if (_game.getIACarDistance() >= 200)
                        {
                            LabelDistancia.gameObject.SetActive(true);
                            FlechitaDistancia.SetActive(true);
                            LabelDistancia.text = "+200";
                            LabelDistancia.transform.localPosition = new Vector3(0, -.4f, 0);
                            FlechitaDistancia.transform.localPosition = new Vector3(0,0 , 0);
                            // Rotates 90° per frame while z exceeds 45°. From the 180° used by the
                            // lower branch, this takes two frames: 270°, then 0°.
                            if (FlechitaDistancia.transform.localRotation.eulerAngles.z > 45)
                            {
                                FlechitaDistancia.transform.Rotate(new Vector3(0, 0, 90));
                            }
                        }
                        else if (_game.getIACarDistance() >= 100) {
                            LabelDistancia.gameObject.SetActive(true);
                            FlechitaDistancia.SetActive(true);
                            LabelDistancia.text = _game.getIACarDistance().ToString("n1");
                            LabelDistancia.transform.localPosition = new Vector3(0,-.4f ,0 );
                            FlechitaDistancia.transform.localPosition = new Vector3(0, 0, 0);
                            if (FlechitaDistancia.transform.localRotation.eulerAngles.z > 45)
                            {
                                FlechitaDistancia.transform.Rotate(new Vector3(0, 0, 90));
                            }
                        }
                        else if (_game.getIACarDistance() >= 0)
                        {
                            LabelDistancia.gameObject.SetActive(false);
                            FlechitaDistancia.SetActive(false);
                        }
                        else if (_game.getIACarDistance() >= -8)
                        {
                            LabelDistancia.gameObject.SetActive(false);
                            FlechitaDistancia.SetActive(false);
                        }
                        else
                        {
                            LabelDistancia.gameObject.SetActive(true);
                            FlechitaDistancia.SetActive(true);
                            LabelDistancia.text = _game.getIACarDistance().ToString("n1");
                            LabelDistancia.transform.localPosition = new Vector3(_game.getIACarPositionX(), -9f, 0);
                            FlechitaDistancia.transform.localPosition = new Vector3(_game.getIACarPositionX(), -9.2f, 0);
                            // Flips the arrow by 180° once, taking it from 0° to 180°; at 180° the
                            // check no longer passes, so it is not flipped back.
                            if (FlechitaDistancia.transform.localRotation.eulerAngles.z < 45)
                            {
                                FlechitaDistancia.transform.Rotate(new Vector3(0, 0, 180));
                            }
                        }
				} else {
						
						LabelDistance.text = (_game.getDistance () / 1000).ToString ("n1");
						// The label is updated only while the checkpoint is ahead. For example,
						// checkpoint 5000 and distance 3200 give "1.8"; once past the checkpoint,
						// the previous text stays.
						if ((_game.getCheckPointDistance () - _game.getDistance ())/1000 >= 0) {
                            LabelDistancia.text = ((_game.getCheckPointDistance() - _game.getDistance()) / 1000).ToString("n1");
						}
				}
				// The float values are compared exactly, so any change, however small, rewrites
				// the label and slides the bar in again.
				if (_oppositeDistance != _game.getOppositeDistance ()) {
						_oppositeDistance = _game.getOppositeDistance ();
						LabelOppositeDistance.text = (_oppositeDistance / 1000).ToString ("n1");
						showBarOppositeDistance ();
				}
		
				if (_highSpeedTime != _game.getLastHighSpeedTime ()) {
						_highSpeedTime = _game.getLastHighSpeedTime ();
						LabelHighSpeedTime.text = (_highSpeedTime).ToString ("n1");
						showBarHighSpeedTime ();
				}
		
				if (_overTakes != _game.getOverTakes ()) {
						_overTakes = _game.getOverTakes ();
						LabelOverTakes.text = _overTakes.ToString ();
						showBarOvertakes ();
				}
		
				LabelSpeed.text = _game.getPlayerCar ().GetComponent<CarController> ().speedometer.KPH.ToString ("n0");
                // Health and nitro arrive on a 0–100 scale and are divided by 100 for the bars,
                // which clamp to 0..1. For example, 75 becomes 0.75.
                levelHealth.health = _game.getHealth() / 100;
				LabelTimer.text = _game.getTimer ().ToString ("n1");
				LabelNitro.nitro = _game.getNitro ()/100;
		}
		
		//--------------------------------------------------------------------
		public void showBarHighSpeedTime ()
		{				
				HighSpeedTimeBar.show ();
		}
		//--------------------------------------------------------------------
		public void showBarOvertakes ()
		{
				OverTakesBar.show ();
		}
		//--------------------------------------------------------------------
		public void showBarOppositeDistance ()
		{
				OppositeDistanceBar.show ();
		}
		//--------------------------------------------------------------------
}
