using UnityEngine;
using System.Collections;

/// <summary>
/// One combat roll: dice count, roller and bonus. The best die decides a hit, so the attack's best
/// die must beat the defence's best die (a tie is a dodge).
/// </summary>
public class BBCombatRoll
{
	public int dice;
	public BBCombatant roller;
	public string diceColorKey=string.Empty;
	public int bonus;
	public int rollTotal;
	/// <summary>
	/// The rolled values in roll order, and the index of the best one (the big die on the sheet).
	/// </summary>
	public ArrayList results=new ArrayList();
	public int bestIndex;
	
	public void roll()
	{
		results.Clear();
		rollTotal=0;
		bestIndex=0;
		for(int i=0; i<dice; i++)
		{
			int v=Random.Range(1,7);
			results.Add(v);
			rollTotal+=v;
			if(v>(int)results[bestIndex])
			{
				bestIndex=i;
			}
		}
	}
	
	public int bestValue()
	{
		if(results.Count==0)
		{
			return 0;
		}
		return (int)results[bestIndex];
	}
	
	public bool doesHitVs(BBCombatRoll defendRoll)
	{
		return bestValue()>defendRoll.bestValue();
	}
	
	/// <summary>
	/// e.g. "3, 5, 1 (best 5)".
	/// </summary>
	public string summary()
	{
		string values=string.Empty;
		for(int i=0; i<results.Count; i++)
		{
			if(i>0)
			{
				values+=", ";
			}
			values+=results[i];
		}
		return values+" (best "+bestValue()+")";
	}
}
