using UnityEngine;

/// <summary>
/// Manages the responses to player input when an user touch the button.
/// </summary>
public class ButtonEffect : MonoBehaviour
{
	/// <summary>
	/// The color of the pressed button sprite
	/// </summary>
	[SerializeField]
	private Color _ColorPressed = Color.green;

	/// <summary>
	/// The color of the released button sprite
	/// </summary>
	[SerializeField]
	private Color _ColorReleased = Color.white;

	[SerializeField]
	private LayerMask _layer;

    /// <summary>
    /// When multiple sprites are used, list them here.
    /// </summary>
    [SerializeField]
    private SpriteRenderer[] _ButtonRenders;

    /// <summary>
    /// How many times the sprite is going to scale when pressed.
    /// </summary>
    [SerializeField]
    private float _scaleFactor = 0.02f;

    /// <summary>
    /// Private variables
    /// </summary>
    private bool _changeColor = true;
    private Color _colorTo;
    private Vector3 _scaleTo;
    private Vector3 _originalScale;
    private bool pressed = false;
    private Camera _camera;



    /// <summary>
    /// Start trigger. 
    /// </summary>
	void Start ()
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if(cam.name=="GUI Camera") _camera = cam;
        }

		_originalScale = transform.localScale;

        //No button renders found before building. 
        //By tag
        if(_ButtonRenders.Length==0) findRenderers();

        if (_ButtonRenders.Length == 0) {
            _changeColor = false;
        } else {
            _colorTo = _ColorReleased;
            _ButtonRenders[0].color = _ColorReleased;
        }
	}

	void Update ()
    {
        CheckTouch();

		if(pressed) {
			_colorTo = _ColorPressed;
			_scaleTo = _originalScale*(1+_scaleFactor);
		}
		else
		{
			_scaleTo = _originalScale;
			_colorTo = _ColorReleased;
		}

		SetButtonSpriteRenderersColor(_colorTo);
	}

    #region Touch

    /// <summary>
    /// Checks the touch, and calls the appropriate method for the current platform.
    /// </summary>
    private void CheckTouch()
    {
        CheckOnMobile();
    }

    private void OnPointerStay(Vector3 pointer)
    {
    	Ray ray = _camera.ScreenPointToRay(pointer);
    	RaycastHit hit = new RaycastHit();
    	bool hitten = Physics.Raycast(ray, out hit, 20);

    	if(hitten)
        {
    		GameObject hittenGo = hit.transform.gameObject;
    		if(hittenGo==gameObject)
    		{
    			pressed = true;
    		}
    	}
    }

    #endregion

    #region Animations
    /// <summary>
    /// Tinta el color del área que responde al toque, para la efecto visual.
    /// </summary>
    /// <param name="to">Color al que tintar.</param>
    private void SetButtonSpriteRenderersColor(Color to)
    {
        float lerp = (Time.deltaTime*100);
        if(!pressed) lerp *= 0.05f;
        if(Time.timeScale == 0) lerp = 1f;

        //Scale animation
        if(transform.localScale!=_scaleTo)
            transform.localScale = Vector3.Lerp(transform.localScale, _scaleTo, lerp);

        //Renderer color change
        if(_changeColor && _ButtonRenders[0].color!=to)
        {
            for(int i=0; i<_ButtonRenders.Length; i++)
            {
                _ButtonRenders[i].color = Color.Lerp(_ButtonRenders[i].color, to, lerp);
            }
        }
    }
    #endregion

    #region Platform specific

    private void CheckOnEditor()
     {
        pressed = false;
         if(Input.GetMouseButton(0))
         {
            OnPointerStay(Input.mousePosition);
         }

    }

    private void CheckOnMobile()
    {
        pressed = false;
        if(Input.touches.Length>0)
        {
            foreach(Touch t in Input.touches)
            {
                OnPointerStay(new Vector3(t.position.x,t.position.y,0));
            }
        }
    }

    #endregion


    #region Auto inspector setup
    /// <summary>
    /// Finds the renderers in your button game object, to be used as
    /// effect when the player touch the button.
    /// </summary>
    private void findRenderers()
    {
        foreach(Transform child in this.transform)
        {
            if(child.tag=="ButtonEffect")
            {
                _ButtonRenders = new SpriteRenderer[1];
                _ButtonRenders[0] = child.renderer as SpriteRenderer;
                break;
            }
        }
    }

    #endregion
}
