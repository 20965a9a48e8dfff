/*
 * Lazily created singleton that keeps player settings and mirrors most of them to PlayerPrefs. The
 * first access to Instance loads the input modes, car type, sound and music. Camera, car colour,
 * selected index and the shown flags are read straight from PlayerPrefs on every call. Game mode
 * and night mode exist only in memory. It also picks which game scene to load and decides, from
 * stored counters and ad-service properties, when to show the unlock offer.
 */
using UnityEngine;

public class Configuration {
	private static Configuration g_instance;
	sInputMode	_inputMode;
	ePlayerCarType _playerCarType;
	eGameMode _gameMode;
	bool _loginLeaderboardShowed;
	bool _soundEnabled;
	bool _musicEnabled;
	bool _nightMode;

	public Configuration()
	{
	}

	public static Configuration Instance
	{
		get
		{
			if (g_instance == null)
			{
				g_instance = new Configuration();
				g_instance.loadData();
			}
			
			return g_instance;
		}
	}

	public void resetGame()
	{
		Debug.LogError("********************   RESET GAME   ********************");
		// Clears every stored preference, but the fields of the existing instance keep their
		// values until loadData runs again.
		PlayerPrefs.DeleteAll();
		Market.Store.Instance.resetStore();
	}		

	public void loadData()
	{
		// With no saved keys the defaults are: turn mode 0, acceleration mode 3, car type 0, and
		// sound and music on.
		_inputMode.turnMode = (eInputMode)PlayerPrefs.GetInt("TurnMode", 0);
		_inputMode.accelerateMode = (eInputMode)PlayerPrefs.GetInt("AccelerationMode", 3);
		_playerCarType = (ePlayerCarType)PlayerPrefs.GetInt("PlayerCar");
		_soundEnabled = PlayerPrefs.GetInt("Sound", 1) == 1 ? true: false;
		_musicEnabled = PlayerPrefs.GetInt("Music", 1) == 1 ? true: false;
	}

	public sInputMode getInputMode()
	{
		return _inputMode;
	}

	public void setAccelerationMode(eInputMode pMode)
	{
		_inputMode.accelerateMode = pMode;
		PlayerPrefs.SetInt("AccelerationMode", (int)pMode);
	}

	public void setTurnMode(eInputMode pMode)
	{
		_inputMode.turnMode = pMode;
		PlayerPrefs.SetInt("TurnMode", (int)pMode);
	}

	public eGameMode getGameMode()
	{
		return _gameMode;
	}

	public void setGameMode(eGameMode pMode)
	{
		_gameMode = pMode;
	}

	public ePlayerCarType getPlayerCarType()
	{
		return _playerCarType;
	}

	public void setPlayerCarType(ePlayerCarType pType)
	{
		_playerCarType = pType;
		PlayerPrefs.SetInt("PlayerCar", (int)pType);
	}
	
	public void setIndexCarSelected(int pType)
	{
		PlayerPrefs.SetInt("IndexCarSelection", pType);
	}
	
	public int getIndexCarSelect()
	{
		return PlayerPrefs.GetInt("IndexCarSelection", 0);
	}
	
	public int getPlayerCarColor(ePlayerCarType pType)
	{
		return PlayerPrefs.GetInt("PlayerCarColor_" + (int)pType, 0);
	}
	
	public void setPlayerCarColor(ePlayerCarType pType, int IdColor)
	{
		PlayerPrefs.SetInt("PlayerCarColor_" + (int)pType, IdColor);
	}

	public eCamara getCamara()
	{
		// Defaults to camera index 1 when nothing has been saved.
		return (eCamara)PlayerPrefs.GetInt("Camara", 1);
	}

	public void setCamara(eCamara pType)
	{
		PlayerPrefs.SetInt("Camara", (int)pType);
	}

	public void setInputSelectionShowed()
	{
		PlayerPrefs.SetInt("InputSelection",1);
	}
	
	public bool getInputSelectionShowed()
	{
		return PlayerPrefs.GetInt("InputSelection", 0) == 1;
	}
	
	public void changeMusic()
	{
		_musicEnabled = !_musicEnabled;
		PlayerPrefs.SetInt("Music", _musicEnabled ? 1 : 0);
	}
	
	public void changeSound()
	{
		_soundEnabled = !_soundEnabled;
		PlayerPrefs.SetInt("Sound", _soundEnabled ? 1 : 0);
	}
	
	public bool getMusic()
	{
		return _musicEnabled;
	}
	
	public bool getSound()
	{
		return _soundEnabled;
	}

	public bool getNightMode()
	{
		return _nightMode;
	}

	public void setNightMode(bool pMode)
	{
		_nightMode = pMode;
	}
	
	public float getScaleXFactor()
	{
		// Divides 0.6 by the height/width ratio. At 1280x800 that ratio is 0.625, which gives
		// 0.96. The result is clamped to the range 0.5 to 2.0.
		float x = Screen.width;
		float y = Screen.height;
		
		float xCreator = 0.6f; // Calculado con la resolución 1280 x 799
		float ratioCreator = y / x; // Ratio en el que se adaptaron los elementos para el "Creator"
		float ratioActual = xCreator / ratioCreator; //Ratio actual que nos indica en qué factor debemos reducir o ampliar la distancia entre los elementos
		
		//Si sobrepasa los limites, los ponemos a mano para que no se descuadre todo
		if (ratioActual > 2.0f)
		{
			ratioActual = 2.0f;
		}
		
		if (ratioActual < 0.5f)
		{
			ratioActual = 0.5f;
		}
		
		return ratioActual;
	}
	
	public float getScaleYFactor()
	{
		return 1.0f;
	}
	
	public bool getLoginLeaderboardShowed()
	{
		return PlayerPrefs.GetInt("LoginLeaderboardShowed", 0) == 1;
	}
	
	public void setLoginLeaderboardShowed()
	{
		PlayerPrefs.SetInt("LoginLeaderboardShowed", 1);
	}

	public void loadIngame()
	{
		// The input selection scene loads until it has been marked shown; after that, night mode
		// picks the race scene.
		if(getInputSelectionShowed())
		{
			if( getNightMode() )
				Application.LoadLevel("SceneInGameNight");
			else
				Application.LoadLevel("SceneInGame");
		}
		else
			Application.LoadLevel("SceneInputSelection");
	}
	
	public bool getShowUnlockGui()
	{
		bool lRes = false;
		// Counting happens only while neither 'unlockall' nor 'removeads' has been bought. The
		// counter starts at 1 and is saved incremented after each call.
		if (Market.Store.Instance.FindTicket("unlockall").Quantity == 0 && Market.Store.Instance.FindTicket("removeads").Quantity == 0)
		{
			int lTmp = PlayerPrefs.GetInt("UnlockGuiCount", 1);
			
			if (PlayerPrefs.GetInt("UnlockGuiInitialShowed", 0) == 0)
			{
				// The first phase shows the offer once, when the counter equals
				// unlock_all_initial_show (default 2), which is the second call. It then marks
				// that phase done and resets the counter.
				if (lTmp == BxLib.BxAds.BxAds.GetInstance().GetIntProperty("unlock_all_initial_show", 2))
				{
					lRes = true;
					lTmp = 0;
					PlayerPrefs.SetInt("UnlockGuiInitialShowed", 1);
				}
			} else
			{
				// After that, the offer shows when the counter is a multiple of
				// unlock_all_repeat_show (default 5). Because the counter restarts at 1, that is
				// every fifth call.
				if ( lTmp % BxLib.BxAds.BxAds.GetInstance().GetIntProperty("unlock_all_repeat_show", 5) == 0)
				{
					lRes = true;
					lTmp = 0;
				}
			}
			
			PlayerPrefs.SetInt("UnlockGuiCount", lTmp + 1);
		}
		return lRes;
	}
}
