namespace Enemies
{
    /// <summary>
    /// How much a wave scales an enemy's base HP, speed and size.
    /// </summary>
    public class ScaledField
    {
        public float hpScale;
        public float speedScale;
        public float sizeScale;

        public ScaledField(float hpScale, float speedScale, float sizeScale)
        {
            this.hpScale = hpScale;
            this.speedScale = speedScale;
            this.sizeScale = sizeScale;
        }
    }
}
