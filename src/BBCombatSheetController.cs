using UnityEngine;
using System.Collections;

/// <summary>
/// The combat screen: a stat panel and a dice row for each fighter, slid in and out by its camera.
/// </summary>
public class BBCombatSheetController : MonoBehaviour
{
	public BBCameraAnimator cameraAnimator;
	public BBCombatantView playerView;
	public BBCombatantView enemyView;
	public BBCombatDiceResults playerDice;
	public BBCombatDiceResults enemyDice;
	
	public void reset()
	{
		cameraAnimator.turnCameraOff();
		playerView.reset();
		enemyView.reset();
		playerDice.reset();
		enemyDice.reset();
	}
	
	public void setCombatants(BBCombatant player, BBCombatant enemy)
	{
		playerView.combatant=player;
		enemyView.combatant=enemy;
		updateStats();
	}
	
	public void updateStats()
	{
		playerView.updateCombatStats();
		enemyView.updateCombatStats();
	}
	
	/// <summary>
	/// Lays the roll's dice out on its roller's side, the best die big.
	/// </summary>
	public void showRoll(BBCombatRoll aRoll)
	{
		BBCombatDiceResults diceResults=enemyDice;
		if(aRoll.roller==playerView.combatant)
		{
			diceResults=playerDice;
		}
		diceResults.setResults(aRoll.results,aRoll.bestIndex);
		diceResults.updateDice();
	}
	
	public void slideIn()
	{
		cameraAnimator.turnCameraOn();
		cameraAnimator.gotoEnd(gameObject,"cameraDidFinishAnimatingIn");
	}
	
	public void slideOut()
	{
		cameraAnimator.gotoStart(gameObject,"cameraDidFinishAnimatingOut");
	}
	
	public void cameraDidFinishAnimatingOut()
	{
		reset();
	}
}
