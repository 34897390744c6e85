/*
 * Shows one combatant's name and stats on text meshes and draws scratch-out sprites over them when
 * the combatant's life is zero or below. reset puts config-driven titles on the labels and blanks
 * the values, while updateCombatStats copies the current numbers in and chooses scratched or
 * clear. The skill label, skill value and talent scratch-out may be left unassigned, since each is
 * null-checked before use.
 */
using UnityEngine;
using System;

public class BBCombatantView : MonoBehaviour {
	
	public BBCombatant combatant;
	
	public TextMesh lifeLabel;
	public TextMesh skillLabel;
	public TextMesh attackLabel;
	public TextMesh defendLabel;
	public BBAutoSizeText combatantName;
	public TextMesh lifeValue;
	public TextMesh skillValue;
	public TextMesh attackValue;
	public TextMesh defendValue;
	
	public BBSpriteController nameScratchout;
	public BBSpriteController lifeScratchout;
	public BBSpriteController attackScratchout;
	public BBSpriteController defendScratchout;
	public BBSpriteController talentScratchout;
	
	void Init() {
		reset();
	}
	
	public void resetLabels()
	{
		lifeLabel.text = BBConfigManager.instance.stringForKey("combat life title");
		if (skillLabel != null)
		{
			skillLabel.text = BBConfigManager.instance.stringForKey("combat skill title");
		}
		attackLabel.text = BBConfigManager.instance.stringForKey("combat attack title");
		defendLabel.text = BBConfigManager.instance.stringForKey("combat defend title");
	}
	
	public void reset() {
		resetLabels();
		nameScratchout.hide();
		lifeScratchout.hide();
		attackScratchout.hide();
		defendScratchout.hide();
		if (talentScratchout != null)
		{
			talentScratchout.hide();
		}
		lifeValue.text = String.Empty;
		if (skillValue != null)
		{
			skillValue.text = String.Empty;
		}
		attackValue.text = String.Empty;
		defendValue.text = String.Empty;
		combatantName.setContent(String.Empty);
	}
	
	/// <summary>
	/// With no combatant assigned nothing changes, so values from an earlier combatant stay on
	/// screen until reset.
	/// </summary>
	public void updateCombatStats() {
		if(combatant == null)
		{return;}
		combatantName.setContent(combatant.combatantName);
		lifeValue.text 			= combatant.life.ToString();
		attackValue.text 		= combatant.attack.ToString();
		defendValue.text 		= combatant.defend.ToString();
		if (skillValue != null)
		{
			skillValue.text 		= combatant.fitness.ToString();
		}
		
		// The two checks together cover every life value, so each update sets the scratch-outs
		// explicitly and clears them if life is above zero again.
		if (combatant.life <= 0) {
			scratchout();
		}
		if (combatant.life > 0) {
			unscratchout();
		}
	}
	
	public void unscratchout() {
		nameScratchout.hide();
		lifeScratchout.hide();
		attackScratchout.hide();
		defendScratchout.hide();
		if (talentScratchout != null)
		{
			talentScratchout.hide();
		}
	}
	
	public void scratchout() {
		nameScratchout.show();
		lifeScratchout.show();
		attackScratchout.show();
		defendScratchout.show();
		if (talentScratchout != null)
		{
			talentScratchout.show();
		}
	}
	
}
