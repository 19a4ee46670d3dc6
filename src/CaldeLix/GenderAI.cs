/*
 * Two-valued enum; Nam is zero, so default(GenderAI) is Nam.
 */
namespace CaldeLix
{
    public enum GenderAI
    {
        Nam,
        Nu
    }
}
