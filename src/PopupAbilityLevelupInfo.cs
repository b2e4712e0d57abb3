/*
 * Compares an ability at its current level with the next level and performs the level-up. Init
 * builds the next-level Ability and fills both descriptions and soulpiece costs. It then fills the
 * gold and item needs from the current level's enhance pattern, setting the two shortage flags
 * that SetShortage reads. OnClickLevelup checks gold, then warns when an activation job would lack
 * soulpieces. Finally SetAbilityLevelup sends the request, calls onOk on success and closes the
 * popup.
 */
using Galrarel;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class PopupAbilityLevelupInfo : SystemPopup {
    Ability beforeAbility;
    Ability afterAbility;

    public TextMeshProUGUI beforeDesc;
    public TextMeshProUGUI beforeSoulpiece;
    public TextMeshProUGUI afterDesc;
    public TextMeshProUGUI afterSoulpiece;
    public TextMeshProUGUI gold;
    public GameObject beforePointFont;
    public GameObject afterPointFont;
    public UIItemDataSlot[] items;
    public ToggleText[] itemsCount;
    public ToggleText tgGold;
    public ToggleText desc;
    public GameObject shortage;
    public GameObject canLevelup;

    public static PopupAbilityLevelupInfo Show(Ability ability) {
        PopupAbilityLevelupInfo popup = Show<PopupAbilityLevelupInfo>("popup ability levelup info");
        popup.Init(ability);
        return popup;
    }

    public Action onOk;

    bool item1shortage;
    bool item2shortage;

    public void Init(Ability ability) {
        beforeAbility = ability;
        // The after view is a fresh Ability on the same data at lv + 1, e.g. level 3 is compared
        // with level 4.
        afterAbility = new Ability(beforeAbility.data, beforeAbility.lv + 1);
        SetBeforeAbilityInfo();
        SetAfterAbilityInfo();
        SetItems();
        SetShortage();
    }

    void SetBeforeAbilityInfo() {
        // The option value fills format argument {2}; the first two arguments are 0.
        beforeDesc.text = string.Format(GameString.GetString("condition_desc_" + beforeAbility.data.option_1), 0, 0, beforeAbility.enhanceData.option1_value);

        // A zero soulpiece cost hides the number and its point label.
        if (beforeAbility.soulPieceCost > 0) {
            beforeSoulpiece.text = beforeAbility.soulPieceCost.ToString();
        } else {
            beforeSoulpiece.gameObject.SetActive(false);
            beforePointFont.SetActive(false);
        }
    }

    void SetAfterAbilityInfo() {
        afterDesc.text = string.Format(GameString.GetString("condition_desc_" + afterAbility.data.option_1), 0, 0, afterAbility.enhanceData.option1_value);

        if (afterAbility.soulPieceCost > 0) {
            afterSoulpiece.text = afterAbility.soulPieceCost.ToString();
        } else {
            afterSoulpiece.gameObject.SetActive(false);
            afterPointFont.SetActive(false);
        }
    }

    void SetItems() {
        SoulPieceEnhancePatternData pattern = beforeAbility.enhancePattern;
        // With no pattern there is no listed cost: gold and both item slots are hidden, and
        // neither item counts as short.
        if (pattern == null) {
            gold.gameObject.SetActive(false);
            items[0].SetActive(false);
            items[1].SetActive(false);

            item1shortage = false;
            item2shortage = false;
        } else {
            gold.text = pattern.gold.ToString();
            // Gold only sets this toggle. It does not feed the shortage flags and is checked again
            // when the level-up button is clicked.
            tgGold.isOn = Reef.user.CheckMoney(MoneyType.GOLD, pattern.gold);

            ItemData itemData1 = ItemSheet.sheet.GetItem(pattern.item_1);
            if (itemData1 == null) {
                items[0].SetActive(false);
                item1shortage = false;
            } else {
                items[0].data = itemData1;

                Item item1 = Reef.user.inventory.FindItem(itemData1.no);
                // An item the player does not own counts as 0, e.g. "0 / 5", and is marked short.
                if (item1 == null) {
                    items[0].count.text = string.Format("{0} / {1}", 0, pattern.item_1_cnt);
                    itemsCount[0].isOn = false;
                    item1shortage = true;
                } else {
                    items[0].count.text = string.Format("{0} / {1}", item1.cnt, pattern.item_1_cnt);
                    // Owning 3 of 5 shows "3 / 5" with the toggle off and marks the item short;
                    // owning 5 or more clears the flag.
                    itemsCount[0].isOn = item1.cnt >= pattern.item_1_cnt;
                    item1shortage = item1.cnt < pattern.item_1_cnt;
                }
            }

            ItemData itemData2 = ItemSheet.sheet.GetItem(pattern.item_2);
            if (itemData2 == null) {
                items[1].SetActive(false);
                item2shortage = false;
            } else {
                items[1].data = itemData2;

                Item item2 = Reef.user.inventory.FindItem(itemData2.no);
                if (item2 == null) {
                    items[1].count.text = string.Format("{0} / {1}", 0, pattern.item_2_cnt);
                    itemsCount[1].isOn = false;
                    item2shortage = true;
                } else {
                    items[1].count.text = string.Format("{0} / {1}", item2.cnt, pattern.item_2_cnt);
                    itemsCount[1].isOn = item2.cnt >= pattern.item_2_cnt;
                    item2shortage = item2.cnt < pattern.item_2_cnt;
                }
            }
        }
    }

    void SetShortage() {
        // Any short item, or an unmet player-level requirement, shows the shortage view instead of
        // the level-up view.
        if (item1shortage || item2shortage || !beforeAbility.canUpPlayerLv) {
            desc.isOn = true;
            shortage.SetActive(true);
            canLevelup.SetActive(false);

            // The player-level message replaces the text only when it is the sole reason; item
            // shortages keep the existing text.
            if (!item1shortage && !item2shortage && !beforeAbility.canUpPlayerLv) {
                desc.textPro.text = GameString.GetString("msg_ability_levelup_short_plv");
            }
        } else {
            desc.isOn = false;
            shortage.SetActive(false);
            canLevelup.SetActive(true);
        }
    }

    public override bool IsInited() {
        return true;
    }

    public override bool OnEscape() {
        OnClickClose();
        return true;
    }

    public void OnClickClose() {
        Destroy(gameObject);
    }

    public void OnClickLevelup() {
        // Gold is checked first. When gold is short, the shortage dialog's callback closes this
        // popup.
        if (beforeAbility.enhancePattern != null && !Reef.user.CheckMoney(MoneyType.GOLD, beforeAbility.enhancePattern.gold)) {
            SystemLayer.ShowShortage(MoneyType.GOLD, () => {
                OnClickClose();
            });
            return;
        }

        // Each activation job is asked whether the next level would leave it short of soulpieces.
        // The first job that would asks for confirmation and ends the method.
        foreach (int job in Reef.user.ability.activations.Keys) {
            if (Reef.user.ability.IsShortageSoulpiece(job, afterAbility.job, afterAbility.idx, afterAbility.lv)) {
                SystemLayer.ShowPopup(GameString.GetString("label_soulpiece_shortage"), GameString.GetString("msg_soulpiece_shortage"), () => {
                    // On confirmation, the level-up request and the deactivation of the affected
                    // ability start as two separate coroutines, and neither waits for the other.
                    CoroutineRunner.Start(SetAbilityLevelup());
                    CoroutineRunner.Start(Reef.user.ability.DeactiveShortageSoulpieceAbility(afterAbility));
                });
                return;
            }
        }
        CoroutineRunner.Start(SetAbilityLevelup());
    }

    System.Collections.IEnumerator SetAbilityLevelup() {
        yield return NetworkCheck.Check();

        SetAbilityLevelupRequest req = Reef.SetAbilityLevelup(beforeAbility.job, beforeAbility.idx);
        yield return req;

        if (req.isError) {
            yield return SessionCheck.Check(req.errorCode);

            // A failed request is logged and the popup is closed without calling onOk.
            Debug.LogError(req.displayError);
            OnClickClose();
            yield break;
        }

        // onOk is called only on success, before the report is sent and the popup closes.
        if (onOk != null) {
            onOk();
        }

        Reef.user.gameReporter.SetGameReport(GameReportType.AbilityUp, 1);
        OnClickClose();
    }
}
