/*
 * Lists the languages a player's config can select for the game.
 */
namespace PlayerData
{
    public enum Language
    {
        English,
        Vietnamese,
        TQ_GianThe,
        TQ_PhonThe,
        Thai,
        Indo,
        Japanese,
        Korea
    }
}
