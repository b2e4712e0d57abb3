/*
 * Keeps client preferences in Unity's PlayerPrefs under fixed string keys: language,
 * notifications, battle options, sound toggles, popup and simulator values, four tower member
 * slots and three push toggles. Every get reads its key afresh with a default, and every setter
 * writes straight back, so nothing is cached. Most setters wrap the write in a try/catch that
 * discards the exception and leaves the old stored value; repatch has none. Booleans are stored as
 * 1 or 0 and read as true for any value above zero.
 */
using UnityEngine;

public static class ReefPrefs
{
    #region constants
    const string key_set_lan                 = "key.set.lan";
    const string key_enable_noti             = "key.enable.noti";

    // 전투
    const string key_battle_auto             = "key.battle.auto";
    const string key_battle_speed            = "key.battle.speed";
    const string key_battle_camera           = "key.battle.camera";

    // 볼륨
    const string key_enable_bgm             = "key.enable.bgm";
    const string key_enable_sfx             = "key.enable.sfx";

    // 유저
    const string key_event_popup_close      = "key.event.popup.close";
    const string key_daily_popup_close      = "key.daily.popup.close";

    // 시뮬레이터
    const string key_show_prev_quest        = "key.show.prev.quest";
    const string key_open_usericon_level    = "key.open.usericon.level";

    // 전투 AI
    const string key_battle_ai              = "key.battle.ai";

    // 속공 원정대&보스방
    const string key_tower_member_1         = "key.tower.member.1";
    const string key_tower_member_2         = "key.tower.member.2";
    const string key_tower_member_3         = "key.tower.member.3";
    const string key_tower_member_4         = "key.tower.member.4";
    #endregion

    #region or
    /// <summary>
    /// Plain static field that is never written to PlayerPrefs, so it holds its value only in
    /// memory.
    /// </summary>
    public static bool simulator = false;
    #endregion

    #region simulator fields
    /// <summary>
    /// Like simulator, this lives only in memory and starts as false.
    /// </summary>
    public static bool designerMode = false;
    #endregion

    // 언어팩
    public static SystemLanguage language
    {
        get 
        {
            // The stored value is read, but the getter returns SystemLanguage.Japanese whatever is
            // saved.
            var ret = SystemLanguage.Japanese;
            var defLanguage = ret;
            var sysLanguage = (SystemLanguage) PlayerPrefs.GetInt(key_set_lan, (int)defLanguage);
            
            //해외버전에서는 언어팩 기능 제거
            return SystemLanguage.Japanese; 
        }

        set 
        {
            try
            {
                PlayerPrefs.SetInt(key_set_lan, (int)value);
            }
            catch(System.Exception ex)
            {
                // If the first write throws, the device's Application.systemLanguage is stored
                // instead.
                PlayerPrefs.SetInt(key_set_lan, (int)Application.systemLanguage);
            }
        }
    }

    //알림 설정
    public static bool enableNoti 
    {
        get
        {
            // The default is 1, so notifications count as enabled until the user turns them off.
            int enableNoti = PlayerPrefs.GetInt(key_enable_noti, 1);
            return enableNoti > 0 ? true : false;
        }

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_enable_noti, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }
    
    // 전투(자동)
    public static bool battleAuto
    {
        get 
        {
            // The default is 0, so auto battle is off until it is set.
            int nauto = PlayerPrefs.GetInt(key_battle_auto, (int) 0);
            return nauto > 0; 
        }

        set 
        {
            try
            {
                PlayerPrefs.SetInt(key_battle_auto, value == true ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    // 전투(속도)
    public static float battleSpeed
    {
        get 
        {
            // The default speed is 1. Any stored float is returned without a range check.
            float nspeed = PlayerPrefs.GetFloat(key_battle_speed, 1);
            return nspeed;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetFloat(key_battle_speed, value);
            }
            catch(System.Exception ex)
            {
            }
       }
    }

    // 전투(ai)
    public static BattleAi battleAi
    {
        get
        {
            // The default is 1. The stored int is cast to BattleAi without checking that it names
            // a member.
            var nai = PlayerPrefs.GetInt(key_battle_ai, (int) 1);
            return (BattleAi) nai;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetInt(key_battle_ai, (int) value);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    // 전투 화면 모드
    public static BattleCameraType battleCameraType
    {
        get
        {
            var value = PlayerPrefs.GetInt(key_battle_camera, (int) 0);
            // Stored values outside 0 to 2 fall back to normal. For example, a stored 5 or -1
            // returns BattleCameraType.normal, while 2 is cast directly.
            if (value > 2 || value < 0)
                return BattleCameraType.normal;

            return (BattleCameraType) value;
        }

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_battle_camera, (int) value);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    // 볼륨 bgm
    public static bool enableBgm
    {
        get 
        {
            // Background music is on by default (1).
            int enableVolume = PlayerPrefs.GetInt(key_enable_bgm, 1);
            return enableVolume > 0 ? true : false;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetInt(key_enable_bgm, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    // 볼륨 sfx
    public static bool enableSfx
    {
        get 
        {
            // Sound effects are on by default (1).
            int enableSFX = PlayerPrefs.GetInt(key_enable_sfx, 1);
            return enableSFX > 0 ? true : false;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetInt(key_enable_sfx, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    public static int eventPopupClose
    {
        get
        {
            // Returns the raw stored int, or 0 when it was never set.
            var value = PlayerPrefs.GetInt(key_event_popup_close, 0);
            return value;
        }

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_event_popup_close, value);                
            }
            catch
            {

            }
        }
    }

    public static int dailyPopupClose
    {
        get
        {
            // Same pattern as eventPopupClose: the raw int, with 0 when missing.
            var value = PlayerPrefs.GetInt(key_daily_popup_close, 0);
            return value;
        }

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_daily_popup_close, value);                
            }
            catch
            {

            }
        }
    }

    public static bool showPrevQuest
    {
        get
        {
            // Off by default. Any stored value above zero reads as true.
            var value = PlayerPrefs.GetInt(key_show_prev_quest, 0);
            return value > 0 ? true : false;
        }           

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_show_prev_quest, value ? 1 : 0);
            }
            catch
            {
            }
        }
    }

    public static int userIconLevel
    {
        get
        {
            // The default is 1 when the key is missing.
            var value = PlayerPrefs.GetInt(key_open_usericon_level, 1);
            return value;
        }           

        set
        {
            try
            {
                PlayerPrefs.SetInt(key_open_usericon_level, value);
            }
            catch
            {
            }
        }
    }

    public static string towerMember1
    {
        get
        {
            var str = key_tower_member_1;
            // Returns an empty string when no member has been saved for this slot.
            var value = PlayerPrefs.GetString(str, string.Empty);
            return value;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetString(key_tower_member_1, value);
            }
            catch
            {

            }
       }
    }
    public static string towerMember2
    {
        get
        {
            var str = key_tower_member_2;
            var value = PlayerPrefs.GetString(str, string.Empty);
            return value;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetString(key_tower_member_2, value);
            }
            catch
            {

            }
       }
    }

    public static string towerMember3
    {
        get
        {
            var str = key_tower_member_3;
            var value = PlayerPrefs.GetString(str, string.Empty);
            return value;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetString(key_tower_member_3, value);
            }
            catch
            {

            }
       }
    }

    public static string towerMember4
    {
        get
        {
            var str = key_tower_member_4;
            var value = PlayerPrefs.GetString(str, string.Empty);
            return value;
        }

        set 
        {
            try
            {
                PlayerPrefs.SetString(key_tower_member_4, value);
            }
            catch
            {

            }
       }
    }

    public static System.Collections.Generic.List<string> towerMember
    {
        get
        {
            var value1 = towerMember1;
            var value2 = towerMember2;
            var value3 = towerMember3;
            var value4 = towerMember4;

            // Builds a new list on every read, with slots 1 to 4 in order and unset slots as empty
            // strings. Changing the list does not write anything back.
            return new System.Collections.Generic.List<string>() { value1, value2, value3, value4 };
        }
    }

    const string key_enable_push_ap = "key.enable.push.ap";
    const string key_enable_push_expedition = "key.enable.push.expedition";
    const string key_enable_push_boxopen = "key.enable.push.boxopen";

    /// <summary>
    /// ap 푸시 활성화 여부
    /// </summary>
    public static bool enablePushAp
    {
        get 
        {
            // The push toggles default to enabled (1) until the user changes them.
            int ret = PlayerPrefs.GetInt(key_enable_push_ap, 1);

            return ret > 0 ? true : false;            
        }

        set
        {
            try
            {
               PlayerPrefs.SetInt(key_enable_push_ap, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// 원정 푸시 활성화 여부
    /// </summary>
    public static bool enablePushExpediition
    {
        get 
        {
            int ret = PlayerPrefs.GetInt(key_enable_push_expedition, 1);

            return ret > 0 ? true : false;            
        }

        set
        {
            try
            {
               PlayerPrefs.SetInt(key_enable_push_expedition, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// 상자 열림 푸시 활성화 여부
    /// </summary>
    public static bool enablePushBoxopen
    {
        get 
        {
            int ret = PlayerPrefs.GetInt(key_enable_push_boxopen, 1);

            return ret > 0 ? true : false;            
        }

        set
        {
            try
            {
               PlayerPrefs.SetInt(key_enable_push_boxopen, value ? 1 : 0);
            }
            catch(System.Exception ex)
            {
            }
        }
    }

    public static bool repatch
    {
        get
        {
            // Uses the literal key "repatch" instead of a constant. Its setter has no try/catch,
            // so an exception from SetInt reaches the caller.
            return PlayerPrefs.GetInt("repatch", 0) > 0;
        }
        
        set
        {
            PlayerPrefs.SetInt("repatch", (value==true) ? 1 : 0);
        }
    }
}
