/*
 * Reads the gold amount stored in the player's data.
 */
using PlayerData;

namespace GlobalData
{
    public static class GoldHelper
    {
        public static int GetCurrentGold()
        {
            return PlayerDataHandler.Instance.Data.Gold;
        }
    }
}
