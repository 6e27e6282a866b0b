using UnityEngine;

public class HelpLang : MonoBehaviour {
    public tk2dTextMesh txtMest;
    public tk2dFontData fontTQ;
    public tk2dFontData fontTA;
	// Use this for initialization
	void Start () {
        // The text is paired with fontTQ so its glyphs render.
        txtMest.text = "拖动以瞄准目标.\n按右键射击。";
        txtMest.font = fontTQ;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
