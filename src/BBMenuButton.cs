/*
 * Base class for menu rows, carrying a row height that defaults to 35 and that subclasses may
 * overwrite.
 */
using UnityEngine;

public class BBMenuButton : MonoBehaviour {
    public float buttonHeight = 35;
}
