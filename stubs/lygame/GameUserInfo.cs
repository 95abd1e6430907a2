// Stand-in for the lygame game server SDK's GameUserInfo (the real SDK is not available here).
namespace lygame
{
    /// <summary>
    /// The player's profile as the ranking service keeps it.
    /// </summary>
    public class GameUserInfo
    {
        public string user_name;
        public int sex;
        public string head_id;
    }
}
