using UnityEngine;
using System.Collections;

/// <summary>
/// Throws the dice for a roll controller: once the dice have settled, sends
/// rollDidFinishWithValues an ArrayList of ints 1 to 6 to the roll delegate.
/// </summary>
public class BBDiceThrower : MonoBehaviour
{
	public GameObject rollDelegate;
	public string diceColorKey;
	
	public void setDiceColorKey(string key)
	{
		diceColorKey=key;
	}
	
	public void throwDice(int count)
	{
		reset();
		StartCoroutine(rollDice(count));
	}
	
	private IEnumerator rollDice(int count)
	{
		// the dice settle after a second
		yield return new WaitForSeconds(1.0f);
		ArrayList values=new ArrayList();
		for(int i=0; i<count; i++)
		{
			values.Add(Random.Range(1,7));
		}
		rollDelegate.SendMessage("rollDidFinishWithValues",values);
	}
	
	// stops dice still rolling, so they report nothing
	public void reset()
	{
		StopAllCoroutines();
	}
}
