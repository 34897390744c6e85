using UnityEngine;
using System.Collections;

/// <summary>
/// Lays the current section's records out into pages: words in justified, centred or left lines,
/// inline images and link buttons, filling each column of the page top to bottom before the next.
/// Turns the pages on BBFlipForward and BBFlipBackward, lays out again on BBUpdateFont and follows
/// the links the reader presses.
/// </summary>
public class BBMasterLayout : MonoBehaviour {
	
	public GameObject wordPrefab;
	public BBLayoutColumn[] columns;
	public BBLayoutImageManager imageManager;
	public BBLayoutLinkManager linkManager;
	public BBCameraPageFlipper pageFlipper;
	public BBPageMarkerController pageMarkerController;
	public BBRollDispatch rollDispatch;
	
	public ArrayList pages = new ArrayList();
	public int currentPageIndex;
	
	private BBGameController gameController;
	private bool isFlipping;
	
	private ArrayList allWords = new ArrayList();
	private int wordIndex;
	// Links keep their section titles once mapped, because the book keeps its sections.
	private Hashtable mappedLinks = new Hashtable();
	
	private ArrayList activeColumns = new ArrayList();
	private int columnIndex;
	private float columnLeft;
	private float columnTop;
	private float columnBottom;
	private float columnWidth;
	private float columnHeight;
	private float columnZ;
	
	private BBLayoutPage page;
	private BBLayoutLine line;
	private int lineItemCount;
	private float lineTop;
	private float lineHeight;
	private float wordScale;
	private int spaceWidth;
	private BBTextAlignment alignment;
	
	void Start () {
		gameController = BBGameController.instance;
		linkManager.linkDelegate = this;
		rollDispatch.gameController = gameController;
		rollDispatch.rollDelegate = gameObject;
		rollDispatch.delegateAction = "rollDidComplete";
		
		BBNotificationServer.instance.addObserver(gameObject, "BBFlipForward");
		BBNotificationServer.instance.addObserver(gameObject, "BBFlipBackward");
		BBNotificationServer.instance.addObserver(gameObject, "BBUpdateFont");
		
		StartCoroutine(firstLayout());
	}
	
	/// <summary>
	/// Waits a frame so the managers have read their config in their own Start. A character
	/// coming from character creation has its section already; otherwise the autosaved character
	/// enters its section here.
	/// </summary>
	IEnumerator firstLayout()
	{
		yield return null;
		if (gameController.section == null)
		{
			gameController.loadCurrentCharacterSection();
		}
		layoutSection(0);
	}
	
	public void BBFlipForward()
	{
		flipToPage(currentPageIndex + 1, true);
	}
	
	public void BBFlipBackward()
	{
		flipToPage(currentPageIndex - 1, false);
	}
	
	/// <summary>
	/// The font size comes from PlayerPrefs, so the same section is laid out again at the new size.
	/// </summary>
	public void BBUpdateFont()
	{
		layoutSection(currentPageIndex);
	}
	
	/// <summary>
	/// Sent by BBRollDispatch when a roll link's roll is over; the roll's items change the links.
	/// </summary>
	public void rollDidComplete()
	{
		layoutSection(currentPageIndex);
	}
	
	/// <summary>
	/// Only an active link does anything. A turn-to moves the character and lays out the new
	/// section from its first page, or starts a new hero when the move killed this one; rolls go
	/// to the roll dispatch and come back to rollDidComplete; a trade is applied at once.
	/// </summary>
	public void linkPressed(BBStoryLink link)
	{
		if (!link.active)
		{
			return;
		}
		
		if (link.type == BBLinkType.TURN)
		{
			gameController.changeSection(link.sectionID);
			if (gameController.deadPlayer())
			{
				rollDispatch.startCreateRoll();
				return;
			}
			layoutSection(0);
		}
		else if (link.type == BBLinkType.COMBAT)
		{
			rollDispatch.startCombatRoll((BBCombatLink)link);
		}
		else if (link.type == BBLinkType.SKILL)
		{
			rollDispatch.startSkillRoll((BBSkillLink)link);
		}
		else if (link.type == BBLinkType.STAT)
		{
			rollDispatch.startStatRoll((BBStatRollLink)link);
		}
		else if (link.type == BBLinkType.ROLL)
		{
			rollDispatch.startGenericRoll((BBRollLink)link);
		}
		else if (link.type == BBLinkType.TRADE)
		{
			((BBTradeLink)link).applyTrade(gameController.character);
			layoutSection(currentPageIndex);
		}
	}
	
	/// <summary>
	/// Lays out the current section and shows the given page, or the last page when the section
	/// is shorter.
	/// </summary>
	public void layoutSection(int pageIndex)
	{
		clearLayout();
		
		BBSection section = gameController.section;
		imageManager.imageMeta = gameController.book.images;
		imageManager.resourceDirectory = gameController.book.resourceDirectory();
		Hashtable sectionTitles = gameController.book.sectionTitles();
		
		measureFont();
		findColumns();
		alignment = BBTextAlignment.JUSTIFY;
		startPage();
		newLine();
		
		foreach (Hashtable record in section.records)
		{
			string type = record[BBConstants.BBGAMLKEY_TYPE] as string;
			
			if (type == BBConstants.BBGAMLKEY_TEXT)
			{
				addText(record[BBConstants.BBGAMLKEY_VALUE] as string);
			}
			else if (type == BBConstants.BBGAMLKEY_PARABREAK)
			{
				endLine(true);
				// No paragraph gap at the top of a column.
				if (lineTop < columnTop)
				{
					lineTop -= lineHeight * BBConfigManager.instance.floatForKey("unityLayoutParagraphSpacing");
				}
				newLine();
			}
			else if (type == BBConstants.BBGAMLKEY_LINEBREAK)
			{
				// A break on an empty line leaves a blank line.
				if (lineItemCount == 0)
				{
					lineTop -= lineHeight;
				}
				endLine(true);
				newLine();
			}
			else if (type == BBConstants.BBGAMLKEY_INDENT)
			{
				line.addIndent(BBConfigManager.instance.intForKey("unityLayoutIndentWidth"));
			}
			else if (type == BBConstants.BBGAMLKEY_ALIGN)
			{
				alignment = alignmentForValue(record[BBConstants.BBGAMLKEY_VALUE] as string);
				line.textAlignment = alignment;
			}
			else if (type == BBConstants.BBGAMLKEY_IMAGE)
			{
				addImage(record);
			}
			else if (type == BBConstants.BBGAMLKEY_PAGEBREAK)
			{
				endLine(true);
				if (!page.isEmpty())
				{
					startPage();
				}
				newLine();
			}
			else
			{
				BBStoryLink link = section.linkForRecord(record);
				if (link != null)
				{
					if (mappedLinks[link] == null)
					{
						link.setDisplaySectionWithMap(sectionTitles);
						mappedLinks[link] = true;
					}
					addLink(link);
				}
			}
		}
		endLine(true);
		
		// A break at the very end can leave empty pages behind.
		while (pages.Count > 1 && ((BBLayoutPage)pages[pages.Count - 1]).isEmpty())
		{
			pages.RemoveAt(pages.Count - 1);
		}
		
		showPage(pageIndex);
	}
	
	/// <summary>
	/// Shows one page and hides the others, points the columns and the page markers at it.
	/// </summary>
	void showPage(int pageIndex)
	{
		if (pageIndex > pages.Count - 1)
		{
			pageIndex = pages.Count - 1;
		}
		
		for (int i = 0; i < pages.Count; i++)
		{
			if (i != pageIndex)
			{
				((BBLayoutPage)pages[i]).hide();
			}
		}
		BBLayoutPage shownPage = (BBLayoutPage)pages[pageIndex];
		shownPage.show();
		currentPageIndex = pageIndex;
		
		foreach (BBLayoutColumn column in activeColumns)
		{
			column.page = shownPage;
		}
		
		pageMarkerController.pageCount = pages.Count;
		pageMarkerController.markerIndex = pageIndex + 1;
		pageMarkerController.updateMarker();
	}
	
	void flipToPage(int pageIndex, bool forward)
	{
		if (isFlipping || pageIndex < 0 || pageIndex >= pages.Count)
		{
			return;
		}
		isFlipping = true;
		if (forward)
		{
			pageFlipper.doFlipForward();
		}
		else
		{
			pageFlipper.doFlipBackward();
		}
		StartCoroutine(finishFlip(pageIndex));
	}
	
	/// <summary>
	/// The flip folds the page camera's view away to no width; the new page shows once the flip
	/// has ended, and the camera is put back.
	/// </summary>
	IEnumerator finishFlip(int pageIndex)
	{
		// The flipper's loop takes one more step after its view has folded away.
		yield return new WaitForSeconds(pageFlipper.duration + 2f / pageFlipper.animFPS);
		showPage(pageIndex);
		pageFlipper.reset();
		isFlipping = false;
	}
	
	void clearLayout()
	{
		foreach (BBLayoutPage oldPage in pages)
		{
			oldPage.hide();
		}
		pages.Clear();
		foreach (BBLayoutWord word in allWords)
		{
			word.gameObject.active = false;
		}
		wordIndex = 0;
		imageManager.clearCache();
		linkManager.clearLinks();
	}
	
	/// <summary>
	/// Words are scaled by the stored font size (10 when none is stored). The line height and the
	/// space come from measuring sample words at that scale.
	/// </summary>
	void measureFont()
	{
		float fontSize = PlayerPrefs.GetFloat("BBFontSize", 10f);
		wordScale = fontSize * BBConfigManager.instance.floatForKey("unityLayoutFontScale");
		
		BBLayoutWord sample = nextWord("Ag");
		lineHeight = sample.wordHeight() * BBConfigManager.instance.floatForKey("unityLayoutLineSpacing");
		sample.setWord("x x", wordScale);
		float spacedWidth = sample.wordWidth();
		sample.setWord("xx", wordScale);
		spaceWidth = (int)(spacedWidth - sample.wordWidth() + 0.5f);
		
		sample.gameObject.active = false;
		wordIndex = 0;
	}
	
	/// <summary>
	/// Columns switched off (the second column in portrait) take no text.
	/// </summary>
	void findColumns()
	{
		activeColumns.Clear();
		foreach (BBLayoutColumn column in columns)
		{
			if (column.gameObject.active)
			{
				activeColumns.Add(column);
			}
		}
		
		if (Screen.height > Screen.width)
		{
			columnWidth = BBConfigManager.instance.floatForKey("unityLayoutPortraitColumnWidth");
			columnHeight = BBConfigManager.instance.floatForKey("unityLayoutPortraitColumnHeight");
		}
		else
		{
			columnWidth = BBConfigManager.instance.floatForKey("unityLayoutColumnWidth");
			columnHeight = BBConfigManager.instance.floatForKey("unityLayoutColumnHeight");
		}
	}
	
	void startPage()
	{
		page = new BBLayoutPage();
		pages.Add(page);
		columnIndex = 0;
		startColumn();
	}
	
	void nextColumn()
	{
		columnIndex++;
		if (columnIndex >= activeColumns.Count)
		{
			startPage();
			return;
		}
		startColumn();
	}
	
	/// <summary>
	/// A column's object sits at the centre of its text area.
	/// </summary>
	void startColumn()
	{
		Vector3 centre = ((BBLayoutColumn)activeColumns[columnIndex]).transform.position;
		columnLeft = centre.x - columnWidth / 2f;
		columnTop = centre.y + columnHeight / 2f;
		columnBottom = centre.y - columnHeight / 2f;
		columnZ = centre.z;
		lineTop = columnTop;
	}
	
	/// <summary>
	/// A line that would pass the bottom of the column starts the next column (or page).
	/// </summary>
	void newLine()
	{
		if (lineTop - lineHeight < columnBottom && lineTop < columnTop)
		{
			nextColumn();
		}
		line = new BBLayoutLine();
		line.width = columnWidth;
		line.height = lineHeight;
		line.spaceWidth = spaceWidth;
		line.textAlignment = alignment;
		line.clearToPoint(new Vector3(columnLeft, lineTop, columnZ));
		lineItemCount = 0;
	}
	
	/// <summary>
	/// A line ended by a break is not stretched to full width. An empty line takes no room.
	/// </summary>
	void endLine(bool isBreak)
	{
		if (isBreak)
		{
			line.linebreak = true;
		}
		line.layout();
		if (lineItemCount > 0)
		{
			lineTop -= lineHeight;
		}
	}
	
	BBTextAlignment alignmentForValue(string value)
	{
		if (value == BBConstants.BBGAMLKEY_CENTER)
		{
			return BBTextAlignment.CENTER;
		}
		if (value == BBConstants.BBGAMLKEY_LEFT)
		{
			return BBTextAlignment.LEFT;
		}
		return BBTextAlignment.JUSTIFY;
	}
	
	BBLayoutWord nextWord(string text)
	{
		if (allWords.Count <= wordIndex)
		{
			GameObject wordObject = (GameObject)Instantiate(wordPrefab);
			allWords.Add(wordObject.GetComponent(typeof(BBLayoutWord)));
		}
		BBLayoutWord word = (BBLayoutWord)allWords[wordIndex];
		wordIndex++;
		word.gameObject.active = true;
		word.setWord(text, wordScale);
		return word;
	}
	
	/// <summary>
	/// Words are split on single spaces; the empty words of double spaces are skipped.
	/// </summary>
	void addText(string text)
	{
		if (text == null)
		{
			return;
		}
		foreach (string wordText in text.Split(' '))
		{
			if (wordText != string.Empty)
			{
				placeWord(nextWord(wordText));
			}
		}
	}
	
	void placeWord(BBLayoutWord word)
	{
		if (!line.addWord(word))
		{
			endLine(false);
			newLine();
			if (!line.addWord(word))
			{
				// Wider than the column: it gets a line of its own.
				word.transform.position = line.drawPoint;
				page.addItem(word.gameObject);
				lineItemCount++;
				endLine(true);
				newLine();
				return;
			}
		}
		page.addItem(word.gameObject);
		lineItemCount++;
	}
	
	/// <summary>
	/// The pre-link text flows as text; the link's last word is kept on one line with its button.
	/// </summary>
	void addLink(BBStoryLink link)
	{
		addText(link.record[BBConstants.BBGAMLKEY_PRE_LINK_TEXT] as string);
		
		int lastIndex = link.linkWords.Count - 1;
		for (int i = 0; i < lastIndex; i++)
		{
			addText(link.linkWords[i] as string);
		}
		string lastText = string.Empty;
		if (lastIndex >= 0)
		{
			lastText = link.linkWords[lastIndex] as string;
		}
		
		BBLayoutWord word = nextWord(lastText);
		BBSpriteController button = linkManager.buttonForStorylink(link);
		if (!line.addButtonView(button, word))
		{
			endLine(false);
			newLine();
			if (!line.addButtonView(button, word))
			{
				// Wider than the column: the pair gets a line of its own.
				word.transform.position = line.drawPoint;
				button.transform.position = line.drawPoint + new Vector3(word.wordWidth(), 0f, 0f) + line.imageOffset(button);
				button.updateMe();
				page.addItem(word.gameObject);
				page.addItem(button.gameObject);
				lineItemCount++;
				endLine(true);
				newLine();
				return;
			}
		}
		page.addItem(word.gameObject);
		page.addItem(button.gameObject);
		lineItemCount++;
	}
	
	/// <summary>
	/// An image takes the full width of the column on lines of its own, centred, and moves to the
	/// next column when it does not fit below the text.
	/// </summary>
	void addImage(Hashtable record)
	{
		BBInlineImage image = imageManager.imageForRecord(record);
		if (image == null)
		{
			return;
		}
		endLine(true);
		
		float imageHeight = image.finalHeight;
		if (lineTop - imageHeight < columnBottom && lineTop < columnTop)
		{
			nextColumn();
		}
		image.transform.position = new Vector3(columnLeft + columnWidth / 2f, lineTop - imageHeight / 2f, columnZ);
		page.addItem(image.gameObject);
		lineTop -= imageHeight + BBConfigManager.instance.floatForKey("unityLayoutImageSpacing");
		newLine();
	}
}
