// Stand-in for the lygame game server SDK's GameRankUserInfo (the real SDK is not available here).
namespace lygame
{
    /// <summary>
    /// One row of a leaderboard; rank_id starts at 1, -1 means not ranked.
    /// </summary>
    public class GameRankUserInfo
    {
        public int rank_id;
        public string user_name;
        public int sex;
        public string score;
        public string head_id;
    }
}
