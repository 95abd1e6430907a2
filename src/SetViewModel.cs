/*
 * Holds the settings state for SetView and applies it. The constructor seeds the properties from
 * the player info returned by GameRank and from the global volumes in DataManager. SubmitInfo
 * rejects a name that LyGames.isBadWord flags. Otherwise it copies the name and sex into the
 * cached user info, applies and stores both volumes, sends the info to GameRank and closes
 * SetView.
 */
using BlackHole.Global;
using BlackHole.Managers;
using ZallaVexFramework.UI;
using lygame;
using QFramework;

public class SetViewModel : ViewModelBase
{

    /// <summary>
    /// The same object fetched in the constructor is changed in SubmitInfo and then passed to
    /// GameRank.SubmitUserInfo.
    /// </summary>
    GameUserInfo gameUserInfo;
    public readonly Property<int> Sex_Toggle = new Property<int>();

    public readonly Property<string> name_Input = new Property<string>();

    public readonly Property<float> Music_Slider = new Property<float>();
    public readonly Property<float> Audio_Slider = new Property<float>();

    public SetViewModel(IController controller) : base(controller)
    {
        gameUserInfo = GameRank.GetSelfInfo();
        name_Input.Value = gameUserInfo.user_name;
        Sex_Toggle.Value = gameUserInfo.sex;

        Music_Slider.Value = DataManager.Instance.GlobalMusicVolume;
        Audio_Slider.Value = DataManager.Instance.GlobalSfxVolume;
    }

    public void CloseCurUI()
    {
        CurController<MainViewController>().CloseSettingView();
    }

    public void SubmitInfo()
    {
        // A rejected name clears the property, shows a toast and returns before any name, sex or
        // volume change is applied.
        if (LyGames.isBadWord(name_Input.Value))
        {
            name_Input.Value = string.Empty;
            LyGames.showToast("名字中含有非法字符,请重新输入");
            return;
        }

        

        gameUserInfo.user_name = name_Input.Value;
        gameUserInfo.sex = Sex_Toggle.Value;

        SoundManager.Instance.AdjustMusicVolume(Music_Slider.Value);
        SoundManager.Instance.AdjustSfxVolume(Audio_Slider.Value);
        DataManager.Instance.GlobalMusicVolume = Music_Slider.Value;
        DataManager.Instance.GlobalSfxVolume = Audio_Slider.Value;
        // A retCode of -1 shows a network-error toast, 0 a success toast and 1 a failure toast;
        // any other code shows nothing.
        GameRank.SubmitUserInfo(gameUserInfo, (retCode) => 
        {
            switch (retCode)
            {
                //网络错误
                case -1:
                    {
                        LyGames.showToast("网络错误");
                     
                    }
                    break;

                //成功
                case 0:
                    {
                        LyGames.showToast("提交成功");

                    }
                    break;

                //失败
                case 1:                  
                         LyGames.showToast("提交失败");
                    
                    break;

                default:
                    break;
            }
        });
        
        // The panel is closed right after SubmitUserInfo returns, without waiting for retCode.
        UIMgr.CloseUI<SetView>();
    }
}
