using lygame;
namespace BlackHole.Global
{
    /// <summary>
    /// Thin wrapper over LyGameRank that scopes every call to AppConst.mode_id; rank queries also
    /// pass AppConst.rank_mode.
    /// </summary>
    public class GameRank 
    {
        /// <summary>
        /// 拉取排行列表
        /// </summary>
        public static void UpdateRankInfo(LyGameRank.UpdateRankInfoCallback callback)
        {
            LyGameRank.updateRankInfo(AppConst.mode_id, AppConst.rank_mode, callback);
        }
        /// <summary>
        /// 提交分数（为服务器数据库修改得分提交步骤）
        /// </summary>
        public static void SubmitRankScore(string score, LyGameRank.SubmitRankScoreCallback callback)
        {
            // The score is sent as a string.
            LyGameRank.submitRankScore(AppConst.mode_id, score, callback);
        }
        /// <summary>
        /// 获取排行榜
        /// </summary>
        public static System.Collections.Generic.List<GameRankUserInfo> GetRankInfo()
        {
            return LyGameRank.getRankInfo(AppConst.mode_id, AppConst.rank_mode);
        }
        /// <summary>
        /// 获取自己的排名
        /// </summary>
        /// <returns>1+</returns>
        public static int GetSelfRankId()
        {
            return LyGameRank.getSelfRankId(AppConst.mode_id, AppConst.rank_mode);
        }
        /// <summary>
        /// 获取自己的得分
        /// </summary>
        public static string getSelfRankScore()
        {
            return LyGameRank.getSelfRankScore(AppConst.mode_id, AppConst.rank_mode);
        }
        /// <summary>
        /// 默认用户信息
        /// </summary>
        public static void SetDefaultUserInfo(GameUserInfo userInfo)
        {
            LyGameRank.setDefaultUserInfo(AppConst.mode_id, userInfo);
        }
        /// <summary>
        /// 获取自己的信息
        /// </summary>
        public static GameUserInfo GetSelfInfo()
        {
            return LyGameRank.getSelfInfo(AppConst.mode_id);
        }
        /// <summary>
        /// 提交自己的信息
        /// </summary>
        public static void SubmitUserInfo(GameUserInfo userInfo, LyGameRank.SubmitUserInfoCallback callback)
        {
            LyGameRank.submitUserInfo(AppConst.mode_id, userInfo, callback);

        }

        /// <summary>
        /// 设置该商品 id 的默认数量
        /// </summary>
        /// <param name="goodsId">商品 id</param>
        /// <param name="goodsNum">默认数量</param>
        public static void SetDefaultGoodsNum(int goodsId, int goodsNum)
        {
            // Defaults apply per goods ID; this game stores skin ownership, the current skin ID
            // and record 8848 as goods.
            LyGameRank.setDefaultGoodsNum(AppConst.mode_id, goodsId, goodsNum);
        }
        /// <summary>
        /// 根据商品 id 获取拥有的数量
        /// </summary>
        /// <param name="goodsId">商品 id</param>
        public static int GetSelfGoods(int goodsId, int defNum = 0)
        {
            // defNum is passed through to the service for IDs with no record.
            return LyGameRank.getSelfGoods(AppConst.mode_id, goodsId, defNum);
        }
        /// <summary>
        /// 设置该商品 id 的数量(不推荐使用）
        /// </summary>
        /// <param name="goodsId">商品 id</param>
        /// <param name="goodsNum">商品数量</param>
        public static void SetSelfGoods(int goodsId, int goodsNum)
        {
            // Overwrites the count outright; DataManager uses it for unlock flags and the current
            // skin ID.
            LyGameRank.setSelfGoods(AppConst.mode_id, goodsId, goodsNum);
        }
        /// <summary>
        /// 增加该商品 id 的数量
        /// </summary>
        /// <param name="goodsId">商品 id</param>
        /// <param name="goodsNum">增加数量</param>
        public static void AddSelfGoods(int goodsId, int goodsNum, int defNum = 0)
        {
            LyGameRank.addSelfGoods(AppConst.mode_id, goodsId, goodsNum, defNum);
        }
        /// <summary>
        /// 使用/消耗该商品 id 的数量
        /// </summary>
        /// <param name="goodsId">商品 id</param>
        /// <param name="goodsNum">道具数量</param>
        public static bool UseSelfGoods(int goodsId, int goodsNum, int defNum = 0)
        {
            // Returns the service's bool result.
            return LyGameRank.useSelfGoods(AppConst.mode_id, goodsId, goodsNum, defNum);
        }
    }

}
