/*
 * Binds each skill slot to the selected character by index and opens a skill-up popup for a chosen
 * skill. When that popup confirms, the character is found again by number so the slots see its new
 * state.
 */
using Galrarel;
using UnityEngine;

[Version("v4")]
public class ModuleSkill : ModuleCharacter {

    public UISkillSlot[] skills = new UISkillSlot[4];

    protected override void UpdateModule() {
        base.UpdateModule();

        if (selectedChar == null) {
            return;
        }

        var length = skills.Length;
        for (int i = 0; i < length; i++) {
            skills[i].index = i;
            skills[i].character = selectedChar;
        }
    }

    public void OnSelectSkill(CharacterSkill skill) {
        PopupSkillup popup = PopupSkillup.Show(selectedChar, skill, false);
        popup.onOk = () => {
            selectedChar = Reef.user.characters.FindCharacter(selectedChar.charNo);
        };
    }

}
