/*
 * Lays out one line of text: words and button sprites are placed left to right from the draw point
 * as they are added, and anything that would pass maxX is refused so the caller can start another
 * line. Once filled, layout shifts the items to centre them or respaces them to justify, while
 * left alignment keeps the positions set while adding.
 */
using UnityEngine;
using System.Collections;

public class BBLayoutLine {
	
	public float width;
	public float height;
	public int inlineYOffset;
	public Vector3 drawPoint;
	private Vector3 insertionPoint;
	public float totalWordWidth;
	public bool linebreak;
	private float maxX;
	public int spaceWidth = 2;
	private ArrayList words = new ArrayList();
	public BBTextAlignment textAlignment = BBTextAlignment.JUSTIFY;
	
	/// <summary>
	/// width must already be set, because maxX is derived from it here; width itself is not reset.
	/// </summary>
	public void clearToPoint(Vector3 newDrawPoint)
	{
		words.Clear();
		drawPoint = newDrawPoint;
		insertionPoint = newDrawPoint;
		totalWordWidth = 0f;
		linebreak = false;
		maxX = drawPoint.x + width;
	}
	
	/// <summary>
	/// Fit is tested for the word alone; the trailing space is added after placing, so a word may
	/// end exactly at maxX. Once linebreak is set the line accepts nothing more.
	/// </summary>
	public bool addWord(BBLayoutWord word)
	{
		if (linebreak)
		{
			return false;
		}
		
		float wordWidth = word.wordWidth();
		if (wordWidth + insertionPoint.x > maxX)
		{
			return false;
		}
		
		word.gameObject.transform.position = insertionPoint;
		words.Add(word);
		totalWordWidth += wordWidth;
		insertionPoint.x += wordWidth + spaceWidth;
		return true;
	}
	
	public void layout()
	{
		if (textAlignment == BBTextAlignment.LEFT)
		{
			return;
		}
		if (textAlignment == BBTextAlignment.CENTER)
		{
			layoutCenterAlign();
			return;
		}
		if (textAlignment == BBTextAlignment.JUSTIFY)
		{
			layoutJustify();
		}
	}
	
	public void layoutCenterAlign()
	{
		// Takes back the trailing space after the last word and splits the leftover room evenly.
		// For example, maxX 100 with insertion point at 82 and space 2 gives 10.
		float offset = maxX - insertionPoint.x;
		offset += spaceWidth;
		offset /= 2f;
		
		Vector3 position;
		foreach (MonoBehaviour item in words)
		{
			position = item.gameObject.transform.position;
			position.x += offset;
			item.gameObject.transform.position = position;
		}
	}
	
	/// <summary>
	/// Spreads the width left over by the items evenly between them, starting from drawPoint; width
	/// 100 with three words totalling 70 gives gaps of 15. With one item the divisor is zero, but
	/// the gap is only added after that item is placed.
	/// </summary>
	public void layoutJustify()
	{
		if (linebreak)
		{
			return;
		}
		
		float gap = width - totalWordWidth;
		gap /= words.Count - 1f;
		
		Vector3 position = drawPoint;
		foreach (MonoBehaviour item in words)
		{
			if (item.GetType() == typeof(BBLayoutWord))
			{
				item.gameObject.transform.position = position;
				position.x += item.gameObject.renderer.bounds.size.x + gap;
			}
			else if (item.GetType() == typeof(BBSpriteController))
			{
				BBSpriteController sprite = item as BBSpriteController;
				float spriteWidth = sprite.pixelWidth * sprite.scaleFactor;
				item.gameObject.transform.position = position + imageOffset(sprite);
				position.x += spriteWidth + gap;
				sprite.updateMe();
			}
		}
	}
	
	/// <summary>
	/// Call after clearToPoint, which would reset the draw and insertion points; the width cut here
	/// persists across later clearToPoint calls.
	/// </summary>
	public void addIndent(int indentWidth)
	{
		drawPoint.x += indentWidth;
		insertionPoint.x += indentWidth;
		maxX -= indentWidth;
		width -= indentWidth;
	}
	
	/// <summary>
	/// Moves the sprite half its scaled width right and down by half its scaled height less 7; a 20
	/// by 20 sprite at scale 1 gets (10, -3).
	/// </summary>
	public Vector3 imageOffset(BBSpriteController subview)
	{
		float subviewWidth = subview.pixelWidth * subview.scaleFactor;
		float subviewHeight = subview.pixelHeight * subview.scaleFactor;
		
		Vector3 offset = Vector3.zero;
		offset.x += subviewWidth / 2f;
		offset.y -= subviewHeight / 2f - 7f;
		return offset;
	}
	
	/// <summary>
	/// The word and its button must fit together, so the pair never splits across lines.
	/// </summary>
	public bool addButtonView(BBSpriteController subview, BBLayoutWord word)
	{
		if (linebreak)
		{
			return false;
		}
		
		float subviewWidth = subview.pixelWidth * subview.scaleFactor;
		float wordWidth = word.wordWidth();
		if (subviewWidth + wordWidth + insertionPoint.x > maxX)
		{
			return false;
		}
		
		addWord(word);
		// Takes back the space addWord added so the sprite sits against the word; the space
		// returns after the sprite.
		insertionPoint.x -= spaceWidth;
		subview.gameObject.transform.position = insertionPoint + imageOffset(subview);
		subview.updateMe();
		words.Add(subview);
		totalWordWidth += subviewWidth;
		insertionPoint.x += subviewWidth + spaceWidth;
		return true;
	}
}
