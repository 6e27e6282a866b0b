using UnityEngine;

namespace Guns
{
    /// <summary>
    /// The crosshair, coloured while the attack booster is on.
    /// </summary>
    public class CrossHairController : MonoBehaviour
    {
        public SpriteRenderer spriteRenderer;
        public Color normalColor = Color.white;
        public Color boostedColor = Color.red;

        public void SetCrosshairColor(bool isBoosted)
        {
            spriteRenderer.color = isBoosted ? boostedColor : normalColor;
        }
    }
}
