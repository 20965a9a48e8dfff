/*
 * Draws three bars by scaling images along X to where values fall between _minLevel and _maxLevel,
 * and labels them with _nombre.
 */
using UnityEngine;

public class LevelBar : MonoBehaviour {
	[SerializeField] string 	_nombre;
	[SerializeField] float 		_minLevel;
	[SerializeField] float 		_maxLevel;
	[SerializeField] Transform 	_imgLevel;
	[SerializeField] Transform 	_imgNextLevel;
	[SerializeField] Transform 	_imgMaxLevel;
	[SerializeField] TextMesh	_labelNombre;

	// Use this for initialization
	void Start () {
		_labelNombre.text = _nombre;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void setLevel(float pCarLevel, float pMaxCarLevel, float pNextLevel)
	{
		// For example, with min 0 and max 10, a level of 4 gives a scale of 0.4. Values outside
		// the range are not clamped.
		Vector3 lScale = new Vector3( (pCarLevel - _minLevel) / (_maxLevel - _minLevel), 1.0f, 1.0f );
		_imgLevel.transform.localScale = lScale;
		
		lScale.x = (pNextLevel - _minLevel) / (_maxLevel - _minLevel);
		_imgNextLevel.transform.localScale = lScale;
		
		lScale.x = (pMaxCarLevel - _minLevel) / (_maxLevel - _minLevel);
		_imgMaxLevel.transform.localScale = lScale;
	}
}
