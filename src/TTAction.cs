public enum TTAction
{
    /// <summary>
    /// Values are 1, 101, 201 and 9999; 0 matches no action.
    /// </summary>
    Error       = -1,   // 에러
    Action      =  1,   // 기능 (화면 호출 없이 기능만 수행)
    Scene       =  101, // 화면 호출
    Popup       =  201, // 팝업 띄우기
    UserReport  = 9999, // 유저 제보
}
