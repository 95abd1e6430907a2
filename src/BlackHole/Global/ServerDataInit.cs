/*
 * Registers server defaults: a guest profile, each skin's owned count (1 only for the default
 * skin), the current-skin record set to the default skin ID, and goods 8848 at 0, which
 * OpenCommentUI checks. It then requests rank info and logs when the retcode is non-zero.
 */
using BlackHole.Managers;
using ZallaVexFramework.Log;
using ZallaVexFramework.Singleton;
using lygame;
using QFramework;
using UnityEngine;

namespace BlackHole.Global
{
    public class ServerDataInit : CSingleton<ServerDataInit>
    {
        public void InitServerData()
        {
            GameUserInfo defUser = new GameUserInfo();
        // Integer Random.Range excludes its maximum, so suffixes run from 1000 to 9998.
        defUser.user_name = "游客" + Random.Range(1000, 9999);
            defUser.sex = 0;
            defUser.head_id = 0 + "";
        GameRank.SetDefaultUserInfo(defUser);

            foreach (var item in Singleton<DataManager>.Instance.SkinData)
            {
                //判断是否是默认皮肤 
                if (item.Value.ID == AppConst.defaultSkinID)
                {
                    GameRank.SetDefaultGoodsNum(item.Key.ToInt(), 1);
                }
                else
                {
                    GameRank.SetDefaultGoodsNum(item.Key.ToInt(), 0);
                }
            }
            //用户当前皮肤ID记录初始化
            GameRank.SetDefaultGoodsNum(AppConst.currentSkinRecordID.ToInt(), AppConst.defaultSkinID.ToInt());

            //五星好评记录初始化
            GameRank.SetDefaultGoodsNum(8848, 0);

            GameRank.UpdateRankInfo((int retcode) =>
            {
                if (retcode == 0)
                {
                    
                }else
                {
                    // Failure is only logged; the call is not retried here.
                    this.Log("Network Error! Cannot init server data.");
                }
            });
        }
    }
}
