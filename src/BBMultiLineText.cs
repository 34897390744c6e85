/*
 * Word-wraps a string into a TextMesh so each line's rendered width stays within `width`, by
 * trial-measuring the mesh as words are added. setContent finds the mesh on first use and calls
 * the static setWrappedText, which also works on any other mesh. meshHeight reports the wrapped
 * text's rendered height. The gizmo draws a box of the target width, shifted for left or right
 * anchors.
 */
using UnityEngine;

public class BBMultiLineText : MonoBehaviour {
    private TextMesh theMesh;
    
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
    
    public int width;
    
    public void setContent(string newContent) {
        if (this.theMesh == null) this.theMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
        BBMultiLineText.setWrappedText(newContent,this.theMesh,this.width);
    }
    
    public int meshHeight() {
        // Truncates the rendered height to a whole number.
        return (int)this.theMesh.renderer.bounds.size.y;
    }
    
    public static void setWrappedText(string details, TextMesh textMesh, int textWidth) {
        // Split it into an array of words
        string[] words = details.Split(" "[0]);
        
        string lastText = "";
        // Starts the current line with the first word; an empty input leaves a single empty word
        // and empty text.
        string line = words[0];
        
        for (int i = 1; i < words.Length; i++) {
            // Only the line being filled is measured.
            textMesh.text = line + " " + words[i];
            // A word that does not fit starts a new line, even if that word alone is wider than
            // the limit. For example, with width 100, "aa bb" at 90 and "aa bb cc" at 130, "cc"
            // moves to the next line.
            if (textMesh.renderer.bounds.size.x > textWidth) {
                lastText += line + "\n";
                line = words[i];
            } else {
                line = textMesh.text;
            }
        }
        // Completed lines plus the line still being filled become the final text.
        textMesh.text = lastText + line;
    }
}
