/*
 * Shrinks a TextMesh's uniform scale until its rendered width fits within `width`, starting every
 * fit from a remembered maximum scale. Awake records the starting x scale as that maximum.
 * setContentScale replaces the maximum and refits the current text through refresh, which
 * re-enters setContent. In the editor it draws a translucent box of the target width, shifted by
 * half the width for middle-left or middle-right anchors so the box lines up with the text.
 */
using UnityEngine;

public class BBAutoSizeText : MonoBehaviour {

    public TextMesh theMesh;
    /// <summary>
    /// Upper bound each fit starts from; setContent resets all three axes to this value before
    /// shrinking.
    /// </summary>
    private float maxScale;
    
    public int width;
    
    // Use this for initialization
    void Awake () {
        if (this.theMesh == null) {
            this.theMesh = (TextMesh)this.gameObject.GetComponent(typeof(TextMesh));
        }
        this.maxScale = this.transform.localScale.x;
    }
    
    public float textWidth() {
        // World-space width of the text at whatever scale the last fit left it.
        return this.theMesh.renderer.bounds.size.x;
    }
    
    public void setContentScale(float newScale) {
        this.maxScale = newScale;
        this.refresh();
    }
    
    void OnDrawGizmos() {
    
        float xoffset = 0;
        if (this.theMesh == null) {
            this.theMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
        }
    
        if (this.theMesh.anchor == TextAnchor.MiddleLeft) {
            xoffset = this.width / 2f;
        }
    
        if (this.theMesh.anchor == TextAnchor.MiddleRight) {
            xoffset = -this.width / 2f;
        }
    
        Gizmos.color = new Color(1,1,0,0.25f);
        Vector3 gizmoSize = new Vector3(10,10,1);
        gizmoSize.y = 30;
        gizmoSize.x = this.width;
        Vector3 gizmoVector = this.transform.position;
        gizmoVector.x += xoffset;
        Gizmos.DrawCube(gizmoVector,gizmoSize);
        Gizmos.color = new Color(1,0,1,0.25f);
        Gizmos.DrawWireCube(gizmoVector,gizmoSize);
        gizmoSize.x -= 5;
        gizmoSize.y -= 5;
        Gizmos.DrawWireCube(gizmoVector,gizmoSize);
    }
    
    public void setContentUppercase(string newContent) {
        this.setContent(newContent.ToUpper());
    }
    
    public void refresh() {
        this.setContent(this.theMesh.text);
    }
    
    public void setContent(string newContent) {
        if (this.theMesh == null) {
            this.theMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
        }
        
        this.theMesh.text = newContent;
        this.transform.localScale = new Vector3(this.maxScale,this.maxScale,this.maxScale);
        // Steps all axes down by 0.1 per pass and re-measures. For example, maxScale 2 with text
        // 150 wide against width 100 shrinks until the measured width is no longer above 100.
        while (this.theMesh.renderer.bounds.size.x > this.width) {
            Vector3 newScale = this.transform.localScale;
            newScale.x -= .1f;
            newScale.y -= .1f;
            newScale.z -= .1f;
            this.transform.localScale = newScale;
            // Stops once the scale drops below 1, so the text may stay wider than `width`. For
            // example, a start of 1.05 steps to 0.95 and then ends.
            if (newScale.x < 1) break;
        }
    }
    
    
}
