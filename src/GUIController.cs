/*
 * Swaps the game's GUI prefabs as the game state changes. Each state instantiates its prefab at
 * the origin and destroys the instance that the previous state left in a field. It also sets
 * `AudioListener.volume`: 0 on pause, 0.3 on revive and 1 on begin, with revive and begin
 * depending on the sound setting. Revive only lowers the volume and schedules
 * `llamarReviveConDelay` two seconds later. The `llamarEnd` methods show the end screen and remove
 * both the in-game and revive GUIs.
 */
using UnityEngine;

public class GUIController : MonoBehaviour{

	[SerializeField] private GameObject GuiEndGameType;
	[SerializeField] private GameObject GuiInGameType;
	[SerializeField] private GameObject GuiInGameOptionsType;
    [SerializeField] private GameObject GuiReviveType;
	private GameObject _guiEndGame;
	private GameObject _guiInGame;
	private GameObject _guiInGameOptions;
    private GameObject _guiRevive;
	// Use this for initialization
	void Start () {		
	}
			
	public void changeGui(eGameState pState){

		switch(pState){
	
		case eGameState.end:
			_guiEndGame = (GameObject)Instantiate(GuiEndGameType,Vector3.zero,Quaternion.identity);
			Destroy(_guiInGame);
		break;
		
		case eGameState.begin:
			_guiInGame = (GameObject)Instantiate(GuiInGameType,Vector3.zero,Quaternion.identity);
			Destroy(_guiEndGame);	
			Destroy(_guiInGameOptions);	
			// Volume returns to 1 only when sound is enabled; otherwise it keeps whatever value it
			// had, such as 0 after a pause.
			if( Configuration.Instance.getSound() )
				AudioListener.volume = 1f;
		break;
		
		case eGameState.pause:
			_guiInGameOptions = (GameObject)Instantiate(GuiInGameOptionsType,Vector3.zero,Quaternion.identity);
			AudioListener.volume = 0f; 
			Destroy(_guiInGame);
		break;
            case eGameState.revive:
                if (Configuration.Instance.getSound())
                    AudioListener.volume = .3f;
                // `Invoke` finds the method by its name string, so renaming `llamarReviveConDelay`
                // without changing this string stops the revive GUI from appearing.
                Invoke("llamarReviveConDelay", 2f);
             
                break;
		}
	}
   /// <summary>
   /// Unlike `llamarEndConDelay`, this also tells the BxAds instance `ExitGame`.
   /// </summary>
   public void llamarEndSinDelay()
		{
            _guiEndGame = (GameObject)Instantiate(GuiEndGameType, Vector3.zero, Quaternion.identity);
            Destroy(_guiInGame);
            Destroy(_guiRevive);
            BxLib.BxAds.BxAds.GetInstance().ExitGame();
		}
		
		
    void llamarEndConDelay()
		{
        _guiEndGame = (GameObject)Instantiate(GuiEndGameType, Vector3.zero, Quaternion.identity);
        Destroy(_guiInGame);
        Destroy(_guiRevive);
      
		}
    void llamarReviveConDelay()
    {

        Destroy(_guiInGame);
        _guiRevive = (GameObject)Instantiate(GuiReviveType, Vector3.zero, Quaternion.identity);
      
    }
}
