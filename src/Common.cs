/*
 * Holds constants shared by other code: numeric coefficients, an upgrade cap of 3, the
 * revive_coins amount, four leaderboard identifier strings and a store page address used for
 * rating.
 */
using UnityEngine;

/* ***
 * Namespace declaration
 * ***/
#region NameSpaces
using System;							/* System NS */
using System.Xml;						/* System Xml NS */
using System.Collections.Generic;       /* Collections.Generic NS */
#endregion

public class Common {

	public const float cCoeficienteVelocidad = 2.0f;
	public const float cCoeficienteUpgrade = 0.05f;
	public const int cMaxUpgrade = 3;
	public const int revive_coins = 10000;

	
	//Leaderboard ID's
	public const string IDLeaderBoardDistance = "YOUR_LEADERBOARD_DISTANCE_ID";
	public const string IDLeaderBoardScore = "YOUR_LEADERBOARD_SCORE_ID";
	public const string IDLeaderBoardMaxHighSpeedTime = "YOUR_LEADERBOARD_MAX_HIGH_SPEED_TIME_ID";
	public const string IDLeaderBoardOppositeDistance = "YOUR_LEADERBOARD_OPPOSITE_DISTANCE_ID";


	public const string urlRate = "https://play.google.com/store/apps/details?id=com.quaroteclimited.racethetrafficnitro" ;


}
