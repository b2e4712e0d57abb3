/*
 * Lets the player equip runes on the selected character and take them off. Tapping an inventory
 * rune selects it and shows its two option lines. Tapping an empty, unlocked slot while a rune is
 * selected sends a put-on request, and OnClickOff sends a take-off request for a slot index. After
 * either request succeeds, the character is read again, the list of unequipped runes is rebuilt
 * and its first entry is selected, so selectedItem either points at a rune still in the list or
 * becomes null.
 */
using Galrarel;
using System.Collections;
using TMPro;
using UnityEngine;

public class ModuleRune : ModuleCharacter {
    public PopupMemberInfo popup;
    public UIStar rank;
    public UIRuneItemList runeList;
    public UICharacterRune runeSlots;
    public TextMeshProUGUI option1;
    public TextMeshProUGUI option2;

    public Item selectedItem;

    protected override void UpdateModule() {
        base.UpdateModule();
        if (selectedChar != null) {
            UpdatePanel();
        }
    }

    void UpdatePanel() {
        rank.val = ReefUtil.GetRankOrder(selectedChar.rank);
        runeList.SetList(Reef.user.runes.GetNotEquipItems());
        runeSlots.UpdateSlots(selectedChar);
    }

    public void OnClickInvenSlot(Item item) {
        RuneItem runeItem = item as RuneItem;
        if (runeItem == null) {
            // A tap on something that is not a rune clears both option lines but leaves
            // selectedItem as it was.
            option1.text = string.Empty;
            option2.text = string.Empty;
            return;
        }

        SoundControl.PlayFxs("23001");

        selectedItem = item;
        // An option number of 0 means the rune has no such option. The value is scaled by 100 and
        // passed as format argument {2}, e.g. 0.15 is passed as 15.
        if (runeItem.detail.option1_no != 0) {
            option1.text = string.Format(GameString.GetString("condition_desc_" + runeItem.detail.option1_no), 0, 0, runeItem.detail.option1_val * 100f);
        } else {
            option1.text = string.Empty;
        }

        if (runeItem.detail.option2_no != 0) {
            option2.text = string.Format(GameString.GetString("condition_desc_" + runeItem.detail.option2_no), 0, 0, runeItem.detail.option2_val * 100f);
        } else {
            option2.text = string.Empty;
        }
    }

    public void OnClickSlot(UISlotHandler handler) {
        UIRuneSlot slot = handler.slot as UIRuneSlot;
        if (slot != null) {
            if (slot.isLock) {
                return;
            }

            // A rune is equipped only onto an empty slot. A tap on a filled slot marks it selected
            // instead, and a tap on an empty slot with nothing selected does nothing.
            if (selectedItem != null && slot.slotState == UIRuneSlot.RuneSlotState.EMPTY) {
                CoroutineRunner.Start(SetRuneOnCharacter(slot));
            } else {
                if (slot.slotState != UIRuneSlot.RuneSlotState.EMPTY) {
                    slot.slotState = UIRuneSlot.RuneSlotState.SELECT;
                }
            }
        }
    }

    public void OnClickOff(int index) {
        CoroutineRunner.Start(SetRuneOffCharacter(index));
    }

    IEnumerator SetRuneOnCharacter(UIRuneSlot slot) {
        yield return NetworkCheck.Check();

        SetRunePutOnRequest req = Reef.SetRunePutOn(selectedChar.charNo, selectedItem.ii_num, slot._index);
        yield return req;

        if (req.isError) {
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError, 3f);
            yield break;
        }

        // Writes the rune into the character's rune array at the slot index and into the slot
        // view; this happens before the character is read again below.
        slot.item = selectedChar.runes[slot._index] = selectedItem as RuneItem;
        slot.slotState = UIRuneSlot.RuneSlotState.ON;

        runeList.SetList(Reef.user.runes.GetNotEquipItems());
        SelectFirstRuneItem();

        // The character is read again, and the popup is handed the result so it shows the equipped
        // rune.
        selectedChar = Reef.user.characters[selectedChar.charNo];
        popup.character = selectedChar;

        Reef.user.gameReporter.SetGameReport(GameReportType.Rune, 1);
    }

    IEnumerator SetRuneOffCharacter(int idx) {
        yield return NetworkCheck.Check();

        SetRuneTakeOffRequest req = Reef.SetRuneTakeOff(selectedChar.charNo, idx);
        yield return req;

        if (req.isError) {
            yield return SessionCheck.Check(req.response.error);
            Toast.Show(req.displayError, 3f);
            yield break;
        }

        selectedChar = Reef.user.characters[selectedChar.charNo];
        runeList.SetList(Reef.user.runes.GetNotEquipItems());
        SelectFirstRuneItem();
    }

    void SelectFirstRuneItem() {
        // Selecting index 0 after every change keeps a rune ready to equip. With an empty list the
        // selection is cleared, so OnClickSlot will not try to equip.
        var item = runeList.GetItem(0);
        if (item != null) {
            runeList.SelectItem(item);
        } else {
            selectedItem = null;
        }
    }

    public void OnClickSort() {
        PopupRuneSort popup = PopupRuneSort.ShowPopup(runeList);
        popup.onSort = () => {
        };
    }

    public void OnUnderConstruction() {
        Toast.Show(GameString.GetString("under_construction"), 3f);
    }
}
