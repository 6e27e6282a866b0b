/*
 * Item kinds, used to find items in the player's inventory.
 */
namespace GlobalData
{
    public enum ItemType
    {
        Revive,
        AttackBooster
    }
}
