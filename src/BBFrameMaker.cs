/*
 * Lays out a rectangle of four edge sprites and four corners around this object's position, sized
 * by width and height, with optional fancy NE/SW corners and a backdrop. updateFrame runs at Start
 * and from showFrame. It places the sprites on the rectangle's sides, stretches the edges to span
 * it, and pushes the edges outward by a configured offset. It then chooses plain or fancy corners,
 * toggles the backdrop, and broadcasts updateMe so children redraw. updateGizmoFrame repeats only
 * the placement and corner choice, so the editor preview tracks width and height.
 */
using UnityEngine;

public class BBFrameMaker : MonoBehaviour {
    
    public BBSpriteController NE_Corner;
    public BBSpriteController SE_Corner;
    public BBSpriteController SW_Corner;
    public BBSpriteController NW_Corner;
    
    public BBSpriteController N_Edge;
    public BBSpriteController E_Edge;
    public BBSpriteController S_Edge;
    public BBSpriteController W_Edge;
    
    public GameObject backdrop;
    public BBSpriteController NE_Fancy;
    public BBSpriteController SW_Fancy;

    public float height = 65;
    public float width = 120;
    public bool isNEFancy = true;
    public bool isSWFancy = false;
    public bool showsBackdrop = true;
    
    void OnDrawGizmos() {
        Gizmos.color = new Color(0,0,1,0.25f);
        // Moves the real sprites while drawing gizmos, so changing width or height in the editor
        // repositions them.
        this.updateGizmoFrame();
        Gizmos.DrawCube(this.transform.position,new Vector3(this.width,this.height,1));
        Gizmos.DrawWireCube(this.transform.position,new Vector3(this.width,this.height,1));
        Gizmos.DrawWireCube(this.transform.position,new Vector3(this.width-3,this.height-3,1));
    }
    
	// Use this for initialization
	void Start () {
        this.updateFrame();
    }
    
    public void showFrame() {
        this.N_Edge.show();
        this.S_Edge.show();
        this.E_Edge.show();
        this.W_Edge.show();
        // Only NW and SE corners are shown directly. NE and SW visibility is decided by the fancy
        // flags inside updateFrame.
        this.NW_Corner.show();
        this.SE_Corner.show();
        this.updateFrame();
    }
    
    public void hideFrame() {
        this.BroadcastMessage("hide",SendMessageOptions.DontRequireReceiver);
        // The broadcast hides every child that answers hide; the backdrop is also deactivated.
        this.backdrop.active = false;
    }
    
    public void updateGizmoFrame() {
        // Set the center
        this.backdrop.transform.localPosition = Vector3.zero;
        
        this.moveSprite(this.N_Edge,0,1);
        this.moveSprite(this.S_Edge,0,-1);
        this.moveSprite(this.E_Edge,1,0);
        this.moveSprite(this.W_Edge,-1,0);
        
        this.moveSprite(this.NE_Corner,1,1);
        this.moveSprite(this.NE_Fancy,1,1);
        this.moveSprite(this.NW_Corner,-1,1);
        this.moveSprite(this.SE_Corner,1,-1);
        this.moveSprite(this.SW_Corner,-1,-1);
        this.moveSprite(this.SW_Fancy,-1,-1);
        
        if (this.isNEFancy) {
            this.NE_Fancy.show();
            this.NE_Corner.hide();
        } else {
            this.NE_Fancy.hide();
            this.NE_Corner.show();
        }
        if (this.isSWFancy) {
            this.SW_Fancy.show();
            this.SW_Corner.hide();
        } else {
            this.SW_Fancy.hide();
            this.SW_Corner.show();
        }
    }
    
    
    
    public void updateFrame() {
        // The backdrop is pushed 50 along local z and scaled to exactly width by height.
        this.backdrop.transform.localPosition = new Vector3(0,0,50);
        this.backdrop.transform.localScale = new Vector3(this.width,this.height,1);
        
        // Move the sprites around.
        this.moveSprite(this.N_Edge,0,1);
        this.moveSprite(this.S_Edge,0,-1);
        this.moveSprite(this.E_Edge,1,0);
        this.moveSprite(this.W_Edge,-1,0);
        
        this.moveSprite(this.NE_Corner,1,1);
        this.moveSprite(this.NE_Fancy,1,1);
        this.moveSprite(this.NW_Corner,-1,1);
        this.moveSprite(this.SE_Corner,1,-1);
        this.moveSprite(this.SW_Corner,-1,-1);
        this.moveSprite(this.SW_Fancy,-1,-1);
        
        // Adjust Size
        this.adjustSize(this.N_Edge,true,false);
        this.adjustSize(this.S_Edge,true,false);
        this.adjustSize(this.E_Edge,false,true);
        this.adjustSize(this.W_Edge,false,true);
        
        // Do we offset?
        float offset = BBConfigManager.instance.floatForKey("popupFrameOffset");
        // A zero offset leaves the edges where moveSprite put them.
        if (offset != 0) {
            // Each edge moves outward along its own axis: N up, S down, E right, W left.
            this.offsetSprite(this.N_Edge,0,offset);
            this.offsetSprite(this.S_Edge,0,-offset);
            this.offsetSprite(this.E_Edge,offset,0);
            this.offsetSprite(this.W_Edge,-offset,0);
        }

        if (this.isNEFancy) {
            this.NE_Fancy.show();
            this.NE_Corner.hide();
        } else {
            this.NE_Fancy.hide();
            this.NE_Corner.show();
        }
        if (this.isSWFancy) {
            this.SW_Fancy.show();
            this.SW_Corner.hide();
        } else {
            this.SW_Fancy.hide();
            this.SW_Corner.show();
        }
        
        if (this.showsBackdrop) {
            this.backdrop.active = true;
            this.backdrop.SendMessage("show",SendMessageOptions.DontRequireReceiver);
        } else {
            this.backdrop.active = false;
            this.backdrop.SendMessage("hide",SendMessageOptions.DontRequireReceiver);
        }
        
        // Sent last, so children redraw with their final positions, sizes and visibility.
        this.gameObject.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
    }
    
    /// <summary>
    /// Places a sprite's centre so its outer side lines up with the frame's side in the given
    /// direction. For example, width 120, height 65, sprite scale 10x10 and direction (1,1) gives x
    /// + (60 − 5) = +55 and y + (32.5 − 5) = +27.5.
    /// </summary>
    public void moveSprite(BBSpriteController sprite, float xDirection, float yDirection) {
        
        Vector3 thePosition = this.transform.position;
        
        Vector3 spriteScale = sprite.gameObject.transform.localScale;
        
        // A direction of 0 leaves the sprite centred on that axis.
        thePosition.y += (this.height/2 - (spriteScale.y / 2)) * yDirection;
        thePosition.x += (this.width/2 - (spriteScale.x / 2)) * xDirection;
        
        sprite.gameObject.transform.position = thePosition;
    }
    
    public void offsetSprite(BBSpriteController sprite, float xDirection, float yDirection) {
        // Offsets are relative to the sprite's current position, so they must follow moveSprite,
        // or repeated calls would pile up.
        Vector3 thePosition = sprite.gameObject.transform.position;
        thePosition.x += xDirection;
        thePosition.y += yDirection;
        sprite.gameObject.transform.position = thePosition;
    }
    
    public void adjustSize(BBSpriteController sprite, bool setX, bool setY) {
        if (setX) {
            // Pixel size is the frame size divided by the sprite's scaleFactor. For example, width
            // 120 with scaleFactor 2 gives pixelWidth 60.
            sprite.pixelWidth = this.width / sprite.scaleFactor;
        }
        if (setY) {
            sprite.pixelHeight = this.height / sprite.scaleFactor;
        }
        sprite.setAtlasKey(sprite.atlasKey);
    }

}
