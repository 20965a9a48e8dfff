/*
 * Fills the end-of-game summary labels once in `Start` from the `Game` object's totals. Race mode
 * shows a win or lose result, with a race reward only on a win; other modes show the checkpoint
 * count and its reward. Each money label is a statistic multiplied by its per-unit score field and
 * by `getCoeficienteMoney`. `doubleCoins` later doubles a separately stored coin total and
 * rewrites the money label.
 */
using System;
using UnityEngine;
using BxLib.BxAds;

public class LabelsGuiEndGame : MonoBehaviour
{
	[SerializeField] private TextMesh LabelMoney;
	[SerializeField] private TextMesh LabelScore;
	[SerializeField] private TextMesh LabelGameOver;
	[SerializeField] private TextMesh LabelCheckPoint;
	
	[SerializeField] private TextMesh InfoLabelDistance;
	[SerializeField] private TextMesh InfoLabelHighSpeedTime;
	[SerializeField] private TextMesh InfoLabelOverTakes;
	[SerializeField] private TextMesh InfoLabelOppositeDistance;
	[SerializeField] private TextMesh InfoLabelCheckpoints;
	
	[SerializeField] private TextMesh MoneyLabelDistance;
	[SerializeField] private TextMesh MoneyLabelHighSpeedTime;
	[SerializeField] private TextMesh MoneyLabelOverTakes;
	[SerializeField] private TextMesh MoneyLabelOppositeDistance;
	[SerializeField] private TextMesh MoneyLabelCheckpoints;
	
	private eGameMode _gameMode;
	int _totalScore;
	// Use this for initialization
	void Start ()
	{
        Game _game;
		_game = GameObject.Find ("Game").GetComponent<Game> ();
		_gameMode = Configuration.Instance.getGameMode ();
		// `_totalScore` holds the earned coins, not the score-times-coefficient value that
		// `LabelMoney` shows below; only `doubleCoins` uses it.
		_totalScore = _game.getEarnedCoins();
		
        
		if (_gameMode == eGameMode.Race) {
				InfoLabelCheckpoints.text = String.Empty;
				LabelCheckPoint.text = "Win Race";
                if (_game.getPlayerWinRace())
                {
					LabelGameOver.text = "You Win";
                    // Car index 0 or 1 applies no car multiplier; higher indexes multiply the
                    // reward by the index. For example, index 3 with `ScoreWinRace` 100 and
                    // coefficient 2 gives 600.
                    if (Configuration.Instance.getIndexCarSelect() == 1 || Configuration.Instance.getIndexCarSelect() == 0){
                        MoneyLabelCheckpoints.text = (_game.ScoreWinRace * _game.getCoeficienteMoney()).ToString("n0");
                    }else{
                        MoneyLabelCheckpoints.text = (_game.ScoreWinRace * Configuration.Instance.getIndexCarSelect() * _game.getCoeficienteMoney()).ToString("n0");
                    }
               }
                else
                {
					LabelGameOver.text = "You Lose";
					MoneyLabelCheckpoints.text = "0";
				}
		} else {
				LabelCheckPoint.text = "CheckPoints";
				LabelGameOver.text = "Game Over";
				MoneyLabelCheckpoints.text = (_game.getCheckPointCount ()*_game.ScoreCheckpoint* _game.getCoeficienteMoney()).ToString ("n0");
				InfoLabelCheckpoints.text = _game.getCheckPointCount ().ToString ("n0");
		}
		
		LabelScore.text = "score " + _game.getScore ().ToString ("n0");
		LabelMoney.text = "total "+(_game.getScore()* _game.getCoeficienteMoney() ).ToString("n0");
		
			// Distances are divided by 1000 and labelled Km, so 2500 shows as "2.5 Km". The "n1"
			// and "n0" formats use the current culture's separators.
			InfoLabelDistance.text = (_game.getDistance ()/1000).ToString ("n1")+" Km";
			InfoLabelOppositeDistance.text = (_game.getOppositeDistance ()/1000).ToString ("n1")+" Km";
			InfoLabelHighSpeedTime.text = _game.getTotalHighSpeedTime ().ToString ("n1") + "s";
			InfoLabelOverTakes.text = _game.getOverTakes ().ToString ("n0");
			
			MoneyLabelDistance.text = (_game.getDistance () * _game.ScoreDistance * _game.getCoeficienteMoney()).ToString ("n0");
			MoneyLabelOppositeDistance.text = (_game.getOppositeDistance () * _game.ScoreOppositeDistance * _game.getCoeficienteMoney()).ToString ("n0");
			MoneyLabelHighSpeedTime.text = (_game.getTotalHighSpeedTime () * _game.ScoreHighSpeedTime * _game.getCoeficienteMoney()).ToString ("n0");
			MoneyLabelOverTakes.text = (_game.getOverTakes () * _game.ScoreOverTake * _game.getCoeficienteMoney()).ToString ("n0");
		
	}
	
	/// <summary>
	/// Each call doubles the stored value again (150, then 300, then 600) and prints it without the
	/// "n0" grouping used in `Start`.
	/// </summary>
	public void doubleCoins ()
	{
		_totalScore *= 2;
		LabelMoney.text = "total "+_totalScore.ToString();
	}
}
