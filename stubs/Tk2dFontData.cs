// Stand-in for the 2D Toolkit plug-in's font data: a named font.
using UnityEngine;

public class tk2dFontData : Object
{
}
