/*
 * Records the current eGameState and applies its side effects. Entering or leaving a game is
 * reported to the ad service, Time.timeScale is set, and the GUI is told to switch.
 */
using UnityEngine;

public class GameState {
	eGameState _gameState;

	public GameState ()
	{
	}

	public void setGameState(eGameState pState)
	{
		if (pState == eGameState.begin)
		{
			BxLib.BxAds.BxAds.GetInstance().EnterGame();
		}
		else if (pState == eGameState.end || pState == eGameState.pause)
		{
			BxLib.BxAds.BxAds.GetInstance().ExitGame();
		}
		
		if (pState == eGameState.pause)
		{
			Time.timeScale = 0;
		}
		else if (pState == eGameState.begin)
		{
			// Begin keeps time barely moving at 0.00001 rather than stopping it as pause does.
			Time.timeScale = 0.00001f;
		}
		else if (pState == eGameState.play || pState == eGameState.end)
		{
			Time.timeScale = 1.0f;
		}
		
		if (pState == eGameState.revive)
		{
			Time.timeScale = 1.0f;
		}
		
		// Other states leave the time scale unchanged. The state is recorded before the GUI is
		// notified.
		_gameState = pState;
		GameObject.Find("GUI Camera").GetComponent<GUIController>().changeGui(pState);
	}

	public eGameState getGameState()
	{
		return _gameState;
	}
}
