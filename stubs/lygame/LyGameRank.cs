// Stand-in for the lygame game server SDK's LyGameRank (the real SDK is not available here).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace lygame
{
    /// <summary>
    /// Ranking service, per mode id: the user's profile, goods counts, score and the leaderboard
    /// computed from the stored scores. Callback codes: 0 success.
    /// </summary>
    public static class LyGameRank
    {
        public delegate void UpdateRankInfoCallback(int retcode);
        public delegate void SubmitRankScoreCallback(int retcode);
        public delegate void SubmitUserInfoCallback(int retcode);

        private static readonly Dictionary<string, GameUserInfo> defaultUsers = new Dictionary<string, GameUserInfo>();
        private static readonly Dictionary<string, Dictionary<string, int>> defaultGoods =
            new Dictionary<string, Dictionary<string, int>>();

        /// <summary>
        /// Refreshes the leaderboard; the data is local, so it always succeeds.
        /// </summary>
        public static void updateRankInfo(string modeId, string rankMode, UpdateRankInfoCallback callback)
        {
            if (callback != null)
            {
                callback(0);
            }
        }

        public static void submitRankScore(string modeId, string score, SubmitRankScoreCallback callback)
        {
            LyGameStore.Mode(modeId).Self.Score = score;
            LyGameStore.Save();
            if (callback != null)
            {
                callback(0);
            }
        }

        /// <summary>
        /// Everyone with a score (other players and self), highest first, rank_id from 1.
        /// </summary>
        public static List<GameRankUserInfo> getRankInfo(string modeId, string rankMode)
        {
            return BuildRank(modeId).Select(entry => entry.Info).ToList();
        }

        /// <summary>
        /// Self's rank_id in getRankInfo, -1 when self has no score.
        /// </summary>
        public static int getSelfRankId(string modeId, string rankMode)
        {
            foreach (RankEntry entry in BuildRank(modeId))
            {
                if (entry.IsSelf)
                {
                    return entry.Info.rank_id;
                }
            }
            return -1;
        }

        /// <summary>
        /// Self's stored score, "" when none.
        /// </summary>
        public static string getSelfRankScore(string modeId, string rankMode)
        {
            return LyGameStore.Mode(modeId).Self.Score ?? string.Empty;
        }

        /// <summary>
        /// Remembers the default user and stores it when the mode has no user yet.
        /// </summary>
        public static void setDefaultUserInfo(string modeId, GameUserInfo userInfo)
        {
            if (userInfo == null)
            {
                return;
            }
            defaultUsers[modeId ?? string.Empty] = Copy(userInfo);
            LyGameStore.SelfData self = LyGameStore.Mode(modeId).Self;
            if (self.UserName == null)
            {
                StoreUser(self, userInfo);
                LyGameStore.Save();
            }
        }

        /// <summary>
        /// A fresh copy of the stored user, else of the default, else an empty user.
        /// </summary>
        public static GameUserInfo getSelfInfo(string modeId)
        {
            LyGameStore.SelfData self = LyGameStore.Mode(modeId).Self;
            if (self.UserName != null)
            {
                return new GameUserInfo { user_name = self.UserName, sex = self.Sex, head_id = self.HeadId ?? "0" };
            }
            GameUserInfo def;
            if (defaultUsers.TryGetValue(modeId ?? string.Empty, out def))
            {
                return Copy(def);
            }
            return new GameUserInfo { user_name = string.Empty, sex = 0, head_id = "0" };
        }

        public static void submitUserInfo(string modeId, GameUserInfo userInfo, SubmitUserInfoCallback callback)
        {
            if (userInfo == null)
            {
                if (callback != null)
                {
                    callback(1);
                }
                return;
            }
            StoreUser(LyGameStore.Mode(modeId).Self, userInfo);
            LyGameStore.Save();
            if (callback != null)
            {
                callback(0);
            }
        }

        /// <summary>
        /// Remembers the default count of a goods id and stores it when the id has no count yet.
        /// </summary>
        public static void setDefaultGoodsNum(string modeId, int goodsId, int goodsNum)
        {
            string key = modeId ?? string.Empty;
            Dictionary<string, int> defaults;
            if (!defaultGoods.TryGetValue(key, out defaults))
            {
                defaults = new Dictionary<string, int>();
                defaultGoods[key] = defaults;
            }
            string id = GoodsKey(goodsId);
            defaults[id] = goodsNum;
            Dictionary<string, int> goods = LyGameStore.Mode(modeId).Self.Goods;
            if (!goods.ContainsKey(id))
            {
                goods[id] = goodsNum;
                LyGameStore.Save();
            }
        }

        /// <summary>
        /// The stored count, else the registered default, else defNum.
        /// </summary>
        public static int getSelfGoods(string modeId, int goodsId, int defNum)
        {
            string id = GoodsKey(goodsId);
            int count;
            if (LyGameStore.Mode(modeId).Self.Goods.TryGetValue(id, out count))
            {
                return count;
            }
            Dictionary<string, int> defaults;
            if (defaultGoods.TryGetValue(modeId ?? string.Empty, out defaults) && defaults.TryGetValue(id, out count))
            {
                return count;
            }
            return defNum;
        }

        public static void setSelfGoods(string modeId, int goodsId, int goodsNum)
        {
            LyGameStore.Mode(modeId).Self.Goods[GoodsKey(goodsId)] = goodsNum;
            LyGameStore.Save();
        }

        public static void addSelfGoods(string modeId, int goodsId, int goodsNum, int defNum)
        {
            setSelfGoods(modeId, goodsId, getSelfGoods(modeId, goodsId, defNum) + goodsNum);
        }

        /// <summary>
        /// Takes goodsNum away when there are enough and returns true; otherwise changes nothing.
        /// </summary>
        public static bool useSelfGoods(string modeId, int goodsId, int goodsNum, int defNum)
        {
            int count = getSelfGoods(modeId, goodsId, defNum);
            if (count < goodsNum)
            {
                return false;
            }
            setSelfGoods(modeId, goodsId, count - goodsNum);
            return true;
        }

        private class RankEntry
        {
            public GameRankUserInfo Info;
            public bool IsSelf;
            public double Value;
        }

        private static List<RankEntry> BuildRank(string modeId)
        {
            LyGameStore.ModeData mode = LyGameStore.Mode(modeId);
            List<RankEntry> entries = new List<RankEntry>();
            foreach (LyGameStore.PlayerData player in mode.Players)
            {
                if (player != null && !string.IsNullOrEmpty(player.Score))
                {
                    entries.Add(Entry(player.UserName, player.Sex, player.HeadId, player.Score, false));
                }
            }
            if (!string.IsNullOrEmpty(mode.Self.Score))
            {
                GameUserInfo self = getSelfInfo(modeId);
                entries.Add(Entry(self.user_name, self.sex, self.head_id, mode.Self.Score, true));
            }
            // OrderByDescending is stable: equal scores keep file order, self after the others.
            List<RankEntry> sorted = entries.OrderByDescending(entry => entry.Value).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                sorted[i].Info.rank_id = i + 1;
            }
            return sorted;
        }

        private static RankEntry Entry(string userName, int sex, string headId, string score, bool isSelf)
        {
            double value;
            if (!double.TryParse(score, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                value = double.NegativeInfinity;
            }
            return new RankEntry
            {
                Info = new GameRankUserInfo
                {
                    user_name = userName ?? string.Empty,
                    sex = sex,
                    head_id = headId ?? "0",
                    score = score,
                },
                IsSelf = isSelf,
                Value = value,
            };
        }

        private static void StoreUser(LyGameStore.SelfData self, GameUserInfo userInfo)
        {
            self.UserName = userInfo.user_name ?? string.Empty;
            self.Sex = userInfo.sex;
            self.HeadId = userInfo.head_id;
        }

        private static GameUserInfo Copy(GameUserInfo userInfo)
        {
            return new GameUserInfo { user_name = userInfo.user_name, sex = userInfo.sex, head_id = userInfo.head_id };
        }

        private static string GoodsKey(int goodsId)
        {
            return goodsId.ToString(CultureInfo.InvariantCulture);
        }
    }
}
