/*
 * Shows combat dice one at a time in a row beside this object. setResults clears the old dice and
 * stores the new values with the index of the die drawn large, and updateDice starts the coroutine
 * that places and shows them. The sign of displayDirection sets which way the row grows, and a
 * positive value also uses mirrored sprites.
 */
using UnityEngine;
using System.Collections;

public class BBCombatDiceResults : MonoBehaviour
{
	public BBSpriteController[] dice;
	public int bigIndex;
	public float displayTimeStep=0.2f;

	/// <summary>
	/// Negative values lay the row out leftward; positive values lay it out rightward and switch
	/// faces 2 and 3 to their "Right" sprites.
	/// </summary>
	public float displayDirection=-1;

	public float bigDiceSize=80;
	public float smallDiceSize=44;

	public ArrayList diceResults=new ArrayList();

	
	private void Start()
	{
		reset();
	}
	
	public void reset()
	{
		foreach(BBSpriteController s in dice)
		{
			s.transform.localPosition=Vector3.zero;
			s.hide();
		}
		diceResults.Clear();
	}
	
	public void setResults(ArrayList results, int bigDiceIndex)
	{
		// Reset comes first so dice from an earlier result are hidden; the dice array must have at
		// least as many sprites as results.
		reset();
		bigIndex=bigDiceIndex;
		diceResults.AddRange(results);
	}

	public void updateDice()
	{
		StartCoroutine(displayResults());
	}
	
	private IEnumerator displayResults()
	{
		Vector3 placement=transform.position;
		float xOffset=0.0f;
		for(int i=0; i<diceResults.Count;i++)
		{

			string atlasKey=""+diceResults[i]+"dice";
			
			if(displayDirection>0) // we are player so mirror images
			{
				if((int)diceResults[i]==2 || (int)diceResults[i]==3)
				{
					atlasKey+="Right";
				}
			}
			
			if(i==bigIndex)
			{
				dice[i].pixelWidth=bigDiceSize;
				dice[i].pixelHeight=bigDiceSize;
			}
			else
			{
				dice[i].pixelWidth=smallDiceSize;
				dice[i].pixelHeight=smallDiceSize;
			}
			// Direction -1, bigIndex 0, sizes 80/44: die 0 moves 40 left; die 1 moves
			// 44*0.78=34.32 plus 8 for following the big die, 42.32 in total; later dice move
			// 34.32 each.
			if(i==0) // overlap given for smaller size dice
			{
				xOffset=(dice[i].pixelWidth*0.5f)*displayDirection;
			}
			else
			{
				xOffset=(dice[i].pixelWidth*0.78f)*displayDirection;
				// A big die that is not first steps 80*0.78-16=46.4 instead of 62.4.
				if(i==bigIndex)
				{
					xOffset-=(bigDiceSize*0.2f)*displayDirection;
				}
			}
			if(i==bigIndex+1)
			{
				xOffset+=(bigDiceSize*0.1f)*displayDirection;
			}

			placement.x+=xOffset;
			dice[i].transform.position=placement;

			dice[i].setAtlasKey(atlasKey);
			dice[i].show();
			// Waits displayTimeStep between dice so they appear one after another.
			yield return new WaitForSeconds(displayTimeStep);
		}
		
	}
}
