/*
 * Keeps an object alive across scene loads that rounds each float score to the nearest integer,
 * submits it to its own leaderboard id through the BxAds singleton, and opens the leaderboards
 * through it.
 */
using UnityEngine;

public class LeaderBoard : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        Initialize();
    }

    void Initialize()
    {
    }

   public void reportScore(float pScore)
   {
 		// Mathf.RoundToInt rounds halves to even, so 2.5 reports 2 and 3.5 reports 4.
 		BxLib.BxAds.BxAds.GetInstance().GPGReportScore( Mathf.RoundToInt(pScore), "YOUR_LEADERBOARD_ID_TOTAL_SCORE");
   }

   public void reportMaxHighSpeedTime(float pScore)
   {
		BxLib.BxAds.BxAds.GetInstance().GPGReportScore( Mathf.RoundToInt(pScore), "YOUR_LEADERBOARD_ID_TOP_SPEED");
   }

   public void reportDistance(float pScore)
   {
		BxLib.BxAds.BxAds.GetInstance().GPGReportScore( Mathf.RoundToInt(pScore), "YOUR_LEADERBOARD_ID_TOTAL_DISTANCE");
   }

   public void reportOppositeDistance(float pScore)
   {
		BxLib.BxAds.BxAds.GetInstance().GPGReportScore( Mathf.RoundToInt(pScore), "YOUR_LEADERBOARD_ID_OPPOSITE_DISTANCE");
   }
 
    public void showLeaderBoard()
    {
		BxLib.BxAds.BxAds.GetInstance().GPGShowLeaderboards();
	}
  
}
