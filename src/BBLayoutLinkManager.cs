/*
 * Gives each story link on a page a button sprite, reusing buttons parked by clearLinks before
 * instantiating new ones from the prefab. Buttons are keyed by link object and also listed in
 * first-request order, so activateLink can fire a link by index through linkDelegate. Start
 * resolves the up and down atlas keys for every link type from config, and buttonForStorylink
 * wires those keys, the link and the delegate into the button's components.
 */
using UnityEngine;
using System.Collections;

public class BBLayoutLinkManager : MonoBehaviour {

	private Hashtable links = new Hashtable();
	private ArrayList unusedButtons = new ArrayList();
	private ArrayList linksInOrder = new ArrayList();
	public float buttonScale;
	
	public BBGameController gameController;
	public GameObject arrowButtonPrefab;
	
	public BBMasterLayout linkDelegate;
	
	/// <summary>
	/// Atlas keys filled by Start, each the config value's text before its first dot.
	/// </summary>
	string arrowOnKey;
	string arrowOffKey;
	string blockOnKey;
	string blockOffKey;
	string skillOnKey;
	string skillOffKey;
	string combatOnKey;
	string combatOffKey;
	string tradeOnKey;
	string tradeOffKey;
	string rollOnKey;
	string rollOffKey;
	
	public void Start()
	{
		gameController = BBGameController.instance;
		
		arrowOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_ARROW");
		arrowOffKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_ARROW_OFF");
		blockOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_BLOCK");
		blockOffKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_BLOCK_OFF");
		skillOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_SKILL");
		skillOffKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_SKILL_OFF");
		combatOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_FIGHT");
		combatOffKey	= keyWithConfig("BBLINK_BUTTON_IMAGE_FIGHT_OFF");
		tradeOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_TRADE");
		tradeOffKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_TRADE_OFF");
		rollOnKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_ROLL");
		rollOffKey		= keyWithConfig("BBLINK_BUTTON_IMAGE_ROLL_OFF");
		
	}
	/// <summary>
	/// Buttons are parked 1000 units below the origin rather than disabled, then queued for reuse;
	/// emptying both collections restarts link indices at zero.
	/// </summary>
	public void clearLinks()
	{
		foreach (object key in links.Keys)
		{
			BBSpriteController button = links[key] as BBSpriteController;
			button.gameObject.transform.position = Vector3.down * 1000;
			button.updateMe();
			unusedButtons.Add(button);
		}
		links.Clear();
		linksInOrder.Clear();
	}
	
	/// <summary>
	/// Takes the oldest parked button first; buttonForStorylink then overwrites its scale, link,
	/// delegate and state keys.
	/// </summary>
	BBSpriteController nextAvailableButton()
	{
		if (unusedButtons.Count > 0)
		{
			BBSpriteController button = unusedButtons[0] as BBSpriteController;
			unusedButtons.RemoveAt(0);
			return button;
		}
		
		GameObject newButtonObject = (GameObject)Instantiate(arrowButtonPrefab);
		BBSpriteController newButton = (BBSpriteController)newButtonObject.GetComponent(typeof(BBSpriteController));
		
		return newButton;
	}
	
	/// <summary>
	/// Grows linearly by 0.04 per font point from 0.4 at size 7; the default size 10 gives
	/// ((10-7)*0.2)/5+0.4 = 0.52.
	/// </summary>
	public float scaleForButton()
	{
		float fontSizeFromPrefs = PlayerPrefs.GetFloat("BBFontSize", 10f);
		
		float newScale			= ((fontSizeFromPrefs-7f)*0.2f)/5f + 0.4f;
		
		return newScale;
		
	}
	
	public BBSpriteController buttonForStorylink(BBStoryLink link)
	{
		
		// The link's state is refreshed on every call, even when a button already exists for it.
		link.updateStateForCharacter(gameController.character);
		// Hashtable returns null for an unseen key, which sends new links down the path below.
		if (links[link] != null)
		{
			return links[link] as BBSpriteController;
		}
		
		BBSpriteController newButton = nextAvailableButton();
		newButton.scaleFactor = scaleForButton();
		

		links[link] = newButton;
		// This order is what activateLink indexes: the first link requested after clearLinks is
		// index 0.
		linksInOrder.Add(link);

		BBStoryLinkAction linkAction 			= (BBStoryLinkAction) newButton.gameObject.GetComponent(typeof(BBStoryLinkAction));
		linkAction.linkDelegate 				= linkDelegate;
		linkAction.storyLink 					= link;
		BBPressDownState pressCT 				= (BBPressDownState) newButton.gameObject.GetComponent(typeof(BBPressDownState));
		
		// The button starts on its off image, with the on key held by BBPressDownState for the
		// pressed state.
		pressCT.upStateKey 						= offKeyForType(link.type);
		pressCT.downStateKey					= onKeyForType(link.type);
		newButton.setAtlasKey(pressCT.upStateKey);
		
		return newButton;
	}
	
	/// <summary>
	/// Only the upper bound is checked; asking for index 3 when two links exist does nothing.
	/// </summary>
	public void activateLink(int linkIndex)
	{
		if (linkIndex >= linksInOrder.Count)
		{
			return;
		}
		linkDelegate.linkPressed(linksInOrder[linkIndex] as BBStoryLink);
	}
	
	/// <summary>
	/// A value of arrow.png gives arrow, and a value without a dot comes back whole.
	/// </summary>
	string keyWithConfig(string config)
	{
		string configWithKey 	= BBConfigManager.instance.stringForKey(config);
		string[] split 			= configWithKey.Split(new char[]{'.'});
		return split[0];
	}

	/// <summary>
	/// STAT shares the roll keys, and any type not listed falls back to the block keys.
	/// </summary>
	public string onKeyForType(BBLinkType linkType)
	{
		if (linkType == BBLinkType.TURN)
		{
			return arrowOnKey;
		}
		if (linkType == BBLinkType.BLOCK)
		{
			return blockOnKey;
		}		
		if (linkType == BBLinkType.COMBAT)
		{
			return combatOnKey;
		}		
		if (linkType == BBLinkType.ROLL)
		{
			return rollOnKey;
		}		
		if (linkType == BBLinkType.SKILL)
		{
			return skillOnKey;
		}		
		if (linkType == BBLinkType.TRADE)
		{
			return tradeOnKey;
		}		
		if (linkType == BBLinkType.STAT)
		{
			return rollOnKey;
		}
		return blockOnKey;
	}

	/// <summary>
	/// Mirrors onKeyForType with the off-state keys and the same fallback.
	/// </summary>
	public string offKeyForType(BBLinkType linkType)
	{
		if (linkType == BBLinkType.TURN)
		{
			return arrowOffKey;
		}
		if (linkType == BBLinkType.BLOCK)
		{
			return blockOffKey;
		}		
		if (linkType == BBLinkType.COMBAT)
		{
			return combatOffKey;
		}		
		if (linkType == BBLinkType.ROLL)
		{
			return rollOffKey;
		}		
		if (linkType == BBLinkType.SKILL)
		{
			return skillOffKey;
		}		
		if (linkType == BBLinkType.TRADE)
		{
			return tradeOffKey;
		}		
		if (linkType == BBLinkType.STAT)
		{
			return rollOffKey;
		}
		return blockOffKey;		
	}
}
