// Stand-in for the Unity engine's SpriteRenderer: its draw order and colour, with no renderer behind it.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        public int sortingOrder;
        public Color color = Color.white;
    }
}
