// Stand-in for the 2D Toolkit plug-in's text mesh: the text and the font it is drawn in.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public tk2dFontData font;
}
