/*
 * Runs a loading screen that spreads resource loading over frames. Each Update handles one step:
 * it sets a progress bar material width and percentage text from state, loads prefabs for steps 1
 * to 5, music for steps 6 to 9, and at step 10 tells BxAds loading is done. The object registers
 * as a BxAds listener in Start and loads the main menu scene when the load ad closes. Only the
 * first instance survives, and it persists across scene loads.
 */
using UnityEngine;

using BxLib.BxAds;

public class Main : MonoBehaviour, IBXListener {
	
    [SerializeField]
    private TextMesh text;

    [SerializeField]
    private Material _progressBar;
	
    private float progress = 0;
    private int state;
	
	
	/// ////////
    /// //// INI Singleton
    /// /////////
    private static Main s_instance = null;

   void Awake()
	{

        // A later copy is destroyed, so only one loader drives the steps.
        if (s_instance == null)
        {
            s_instance = this;
            DontDestroyOnLoad(gameObject);

            Initialize();

        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
		BxAds.GetInstance().RemoveListener(this);
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    void Initialize()
    {
        state = 0;
    }
    /// ////////
    /// //// FIN Singleton
    /// /////////

    void Start () {
		_progressBar.SetFloat("_Width", state * 0.1f);
        if (text != null)
            text.text = (state * 10).ToString() + " %";
        
		BxAds.GetInstance().AddListener(this);
   	}
	
    void Update () {
		
		// Width is state * 0.1, so state 5 gives 0.5 and text 50 %.
		_progressBar.SetFloat("_Width", state * 0.1f);
		if (text != null)
        {
            if (state < 10)
            { text.text = (state * 10).ToString() + " %"; }
            else
            { text.text = "100 %"; }
        }
        switch (state)
        {
            case 1: loadPrefab("PrefabsObjects", false); break;

            case 2: loadPrefab("PrefabsPlayerCars", false); break;

            case 3: loadPrefab("PrefabsIAcars", false); break;

            case 4: loadPrefab("PrefabsRoads", false); break;

            case 5: loadPrefab("PrefabsList", true); break;

            case 6: loadMusic("Music/tr1"); break;

            case 7: loadMusic("Music/tr2"); break;

            case 8: loadMusic("Music/tr3"); break;

            case 9: loadMusic("Music/tr4"); break;

            case 10: loadPrefab("MusicSource", true);
				
				// Step 10 occurs once, so loading is reported to BxAds once.
				BxAds.GetInstance().OnLoaded();
				break;
            default: break;
        }
        // After 10, every later frame reaches the default case and loads nothing.
        state++;
    }

    void loadMusic( string pName )
    {
        // The returned asset is not kept; the call only loads it.
        Resources.Load(pName);
    }

    void loadPrefab( string pName, bool pPersist )
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load(pName));
        // Persistent prefabs are renamed and parented here so they survive scene loads with this
        // object; the others are instantiated and destroyed at once.
        if (pPersist)
        {
            obj.name = pName;
            obj.transform.parent = this.gameObject.transform;
        }
        else
        {
            Destroy(obj);
        }
    }
	
	public void onAdLoadClosed()
	{
			Application.LoadLevel("SceneMainMenu");
	}
	public void onAdWinClosed()
	{
	}
	public void onAdLoseClosed()
	{}
	public void onAdExitClosed()
	{
	}
	public void onAdRewardedClosed(bool result)
	{			
	} 

};
