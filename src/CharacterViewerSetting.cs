using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Viewer 모드의 Character 에서 사용되는 Value와 Animation 값을 사용하기 쉽게 만든 클래스.
/// </summary>
public class CharacterViewerSetting : MonoBehaviour {
    public JobType job;
    public CharacterPathType type;
    public string _name;
    public List<string> skills;
    public Weapon weapon_assassin, weapon_ranger, weapon_defender, weapon_knight, weapon_magician;
}
