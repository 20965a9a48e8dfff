/*
 * Places the camera each frame behind the car transform given through setPlayerCar. It uses the
 * height, pitch and Z offset of the preset picked from Camaras by the saved camera index.
 * setCollision starts a short sideways shake that Update adds on top of the computed position.
 * changeCamera cycles the presets and saves the choice through Configuration, and the two effect
 * methods jitter the position and widen the view. setPlayerCar has to run before the first Update,
 * because Update reads _playerCar on every frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// Length of the collision shake in seconds; Update splits it into four windows of 0.025 s
	/// each.
	/// </summary>
	const float cColisiontime = 0.1f;

	[System.Serializable]
	public class Camara
	{
		public float Altura;
		public float Inclinacion;
		public float DesplazamientoZ;
		/// <summary>
		/// False keeps the camera on the road centre (_posX); true follows the car's X.
		/// </summary>
		public bool PlayerPos;
	}

	/// <summary>
	/// Indexed by the integer value of eCamara, so every selectable camera value needs a matching
	/// entry.
	/// </summary>
	public CameraController.Camara[] Camaras;

	Transform	_playerCar;
	float		_collisionTime;
	float		_coeficienteCollision;
	float _posX;
	eCamara		_camaraActual;
	/// <summary>
	/// Sideways shake offset; setCollision replaces it with pFuerza * 0.001, so a force of 200
	/// gives 0.2 units.
	/// </summary>
	float desplazamientoX = 0.2f;
	bool _cameraInNitro;
	float timercamera;
	// Use this for initialization
	void Start () {
		_cameraInNitro = false;
		_camaraActual = Configuration.Instance.getCamara();
		// Half the road width is the fixed X used by presets with PlayerPos off.
		_posX = GameObject.Find("Game").GetComponent<Game>().AnchoRoad * 0.5f;
		transform.rotation = Quaternion.Euler(Camaras[(int)_camaraActual].Inclinacion, 0.0f, 0.0f);
		_collisionTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		// While the nitro view is active, CameraEffectFadeOut owns the pitch, so the preset pitch
		// is not reapplied.
		if(!_cameraInNitro)
			transform.rotation = Quaternion.Euler(Camaras[(int)_camaraActual].Inclinacion, 0.0f, 0.0f);

		float lPosZ = _playerCar.position.z - Camaras[(int)_camaraActual].DesplazamientoZ;
		Vector3 lNewPos;
		
		if (!Camaras[(int)_camaraActual].PlayerPos)
		{
			lNewPos = new Vector3( _posX, Camaras[(int)_camaraActual].Altura, lPosZ );
		} else
		{
			lNewPos = new Vector3( _playerCar.position.x, Camaras[(int)_camaraActual].Altura, lPosZ );
		}

		if (_collisionTime > 0)
		{
			_collisionTime -= Time.deltaTime;
		}

		////Efecto de cámara - Temblor
		if (_collisionTime > cColisiontime * 0.75f)
		{
			lNewPos.x += desplazamientoX;
		}
		else if (_collisionTime > cColisiontime * 0.5f)
		{
			lNewPos.x -= desplazamientoX;
		}
		else if (_collisionTime > cColisiontime * 0.25f)
		{
			lNewPos.x += desplazamientoX;
		}
		else if (_collisionTime > 0)
		{
			lNewPos.x -= desplazamientoX;
		}
		//Fin efecto de cámara
		
		gameObject.transform.position = lNewPos;
		
	}
	
	public void setPlayerCar(Transform pCar)
	{
		_playerCar = pCar;
	}

	public void setCollision(float pFuerza)
	{
		desplazamientoX = pFuerza * 0.001f;
		_collisionTime = cColisiontime;
	}

	public void changeCamera()
	{
		// Steps to the next preset and wraps to Camara1 at MaxCamaras; the next Start restores the
		// saved value.
		_camaraActual = (eCamara)((int)_camaraActual + 1);
		
		if (_camaraActual == eCamara.MaxCamaras )
		{
			_camaraActual = eCamara.Camara1;
		}
		
		Configuration.Instance.setCamara(_camaraActual);
	}

	public void CameraEffectNitro()
	{
		// Through repeated calls it nudges the camera 0.05 units right, up, left and down in 0.01
		// s windows, with no move between 0.04 and 0.05, and restarts from 0.05 s.
		timercamera += Time.deltaTime;

		if( timercamera <= 0.01f )
		{
			transform.position = new Vector3( transform.position.x + 0.05f, transform.position.y, transform.position.z );
		}
		else if( timercamera <= 0.02f )
		{						
			transform.position = new Vector3( transform.position.x, transform.position.y + 0.05f, transform.position.z );
		}
		else if( timercamera <= 0.03f )
		{						
			transform.position = new Vector3( transform.position.x - 0.05f, transform.position.y, transform.position.z );
		}
		else if( timercamera <= 0.04f )
		{						
			transform.position = new Vector3( transform.position.x, transform.position.y - 0.05f, transform.position.z );
		}
		else if( timercamera >= 0.05f )
		{
			timercamera = 0.0f;
		}
	}

	public void CameraEffectFadeOut(bool In)
	{
		// Each call moves the field of view 0.05 and the pitch 0.03 degrees toward 80, or back
		// toward 60. The flag clears only once the view is back at 60, which lets Update reset the
		// pitch again.
		if(In)
		{
			if(GetComponent<Camera>().fieldOfView <= 80f)
			{
				_cameraInNitro = true;
				GetComponent<Camera>().fieldOfView += 0.05f;
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x + 0.03f, 0f, 0f);
			}
		}
		else
		{
			if(GetComponent<Camera>().fieldOfView > 60f)
			{
				GetComponent<Camera>().fieldOfView -= 0.05f;
				transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x - 0.03f, 0f, 0f);
			}
			else
				_cameraInNitro = false;
		}
	}
}
