/*
 * Builds a vertical scrollbar from start, mid and end cap sprites, a background and a draggable
 * nub. The nub's height maps to a 0..1 scroll point on the BBScrollController attached to the
 * background. Start lays out the sprites, computes the nub's travel limits minY and maxY, and
 * parks the nub at maxY, which is scroll point 0. Each frame, a left-button drag on the controller
 * follows the mouse, or else the scroll wheel moves the nub. Both go through
 * updateScrollController, which clamps the value and converts it.
 */
using UnityEngine;

public class BBFrameScroll : MonoBehaviour {
    
    public BBSpriteController ScrollStart;
    public BBSpriteController ScrollMid;
    public BBSpriteController ScrollEnd;
    public BBSpriteController ScrollNub;
    public BBSpriteController ScrollBG;
    private float minY;
    private float maxY;
    private BBScrollController theScroller;
    
    public float height = 65;
    public float width = 120;
    public float acceleration = 20;
  
    void OnDrawGizmos() {
        Gizmos.color = new Color(0,0,1,0.25f);
        this.updateGizmoFrame();
        Gizmos.DrawCube(this.transform.position,new Vector3(this.width,this.height,1));
        Gizmos.DrawWireCube(this.transform.position,new Vector3(this.width,this.height,1));
        Gizmos.DrawWireCube(this.transform.position,new Vector3(this.width-3,this.height-3,1));
    }
    
	// Use this for initialization
	void Start () {
        this.updateFrame();
        
        // Puts the nub at the top of the frame before the limits are computed and the first scroll
        // point is set.
        this.moveSprite(this.ScrollNub,0,1);
        
        // Calculate the scroll points.
        this.minY = (this.gameObject.transform.position.y) - (this.height/2 - (this.ScrollStart.pixelHeight * 2));
        this.maxY = (this.gameObject.transform.position.y) + (this.height/2 - (this.ScrollEnd.pixelHeight * 2));
        
        // Fetched here and read in every Update, so the background must carry a
        // BBScrollController.
        this.theScroller = this.ScrollBG.GetComponent<BBScrollController>();
        
        // Nudges the nub 1 unit along its own x axis.
        this.ScrollNub.gameObject.transform.Translate(1,0,0);
        this.updateScrollController(this.maxY);
    }
    
    public void OnDestroy() {
        this.ScrollStart.deleteSprite();
        this.ScrollMid.deleteSprite();
        this.ScrollEnd.deleteSprite();
        this.ScrollBG.deleteSprite();
        this.ScrollNub.deleteSprite();
    }
    
    public void showFrame() {
        this.ScrollStart.show();
        this.ScrollMid.show();
        this.ScrollEnd.show();
        this.ScrollNub.show();
        this.ScrollBG.show();
        this.updateFrame();
    }
    
    public void hideFrame() {
        this.BroadcastMessage("hide",SendMessageOptions.DontRequireReceiver);
    }
    
    public void Update() {
    
        if (Input.GetMouseButton(0) && this.theScroller.clickedOn) {
            Vector3 mouseClick = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            this.updateScrollController(mouseClick.y);
        } else if (Input.GetAxis("Mouse ScrollWheel") != 0) {
            // Wheel input moves the nub by axis × acceleration. For example, 0.1 × 20 moves it 2
            // units, then it is clamped like a drag.
            this.updateScrollController(this.ScrollNub.gameObject.transform.position.y + Input.GetAxis("Mouse ScrollWheel") * this.acceleration);
        }
    }
    
    public void updateScrollController(float nubY) {
        // Set the y position of the nub - constrained to the controller's min and max - and then set the scroll point for theScroller
        // to a value from 0 to 1.

        if (nubY < this.minY) nubY = this.minY;
        else if (nubY > this.maxY) nubY = this.maxY;
        
        // Top maps to 0 and bottom to 1. With limits −22.5 and 22.5, a nubY of 22.5 gives 0, 0
        // gives 0.5, and −22.5 gives 1.
        this.theScroller.setScrollPoint(1 - ((nubY - this.minY)/(this.maxY - this.minY)));
        
        this.ScrollNub.gameObject.transform.position = new Vector3(this.ScrollNub.gameObject.transform.position.x,nubY,this.ScrollNub.gameObject.transform.position.z);
        // Only the nub's y changes; x and z are kept, and updateMe lets it redraw.
        this.ScrollNub.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
        
    }
    
    public void updateGizmoFrame() {
    
        this.moveSprite(this.ScrollStart,0,1);
        this.moveSprite(this.ScrollEnd,0,-1);
        this.moveSprite(this.ScrollMid,0,0);
        this.moveSprite(this.ScrollBG,0,0);
    }
    
    public void updateFrame() {
        // Move the sprites around.
        this.moveSprite(this.ScrollStart,0,1);
        this.moveSprite(this.ScrollEnd,0,-1);
        this.moveSprite(this.ScrollMid,0,0);
        this.moveSprite(this.ScrollBG,0,0);
        
        // Adjust Size
        this.adjustSize(this.ScrollStart,true,false,0,0);
        this.adjustSize(this.ScrollEnd,true,false,0,0);
        // The mid piece spans the frame height minus both caps' heights plus 8. For example,
        // height 65, scaleFactor 1 and caps of 5 give 63.
        this.adjustSize(this.ScrollMid,true,true,0,-(this.ScrollStart.pixelHeight + this.ScrollEnd.pixelHeight - 8));
        // The background is 4 pixels narrower than the frame.
        this.adjustSize(this.ScrollBG,true,true,-4,0);
    }
    
    public void moveSprite(BBSpriteController sprite, float xDirection, float yDirection) {
        Vector3 thePosition = this.transform.position;
        Vector3 spriteScale = sprite.gameObject.transform.localScale;
        thePosition.y += (this.height/2 - (spriteScale.y / 2)) * yDirection;
        thePosition.x += (this.width/2 - (spriteScale.x / 2)) * xDirection;
        sprite.gameObject.transform.position = thePosition;
    }
    
    public void adjustSize(BBSpriteController sprite, bool setX, bool setY, float offsetX, float offsetY) {
        if (setX) {
            // Offsets are added after dividing by scaleFactor, so they are in sprite pixels, not
            // world units.
            sprite.pixelWidth = this.width / sprite.scaleFactor + offsetX;
        }
        if (setY) {
            sprite.pixelHeight = this.height / sprite.scaleFactor + offsetY;
        }
        sprite.setAtlasKey(sprite.atlasKey);
    }
}
