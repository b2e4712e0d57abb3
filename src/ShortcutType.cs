using System;

[Version("v4")]
public enum ShortcutType
{
    NONE = 0,       //없음
    AREA = 1,       //스토리(지역)
    BOX_OPEN,       //상자 오픈(전체)
    SPECIAL_SHOP,   //특별상점
    WEEKDUNGEON,    //주간던전(재화)
    EXPEDITION,     //원정
    MEMBER,         //영웅목록
    TOWER,          //탑
    GACHA,          //소환
    TUTORIAL,       //튜토리얼
    LOGINSTAMP,     //출석 도장
    CRAFT,          //장비 조합
    /// <summary>
    /// TITANSHOP 12 equals its position after CRAFT at 11; inserting an earlier member would make
    /// CRAFT 12 as well.
    /// </summary>
    TITANSHOP = 12,     //타이탄상점
}
