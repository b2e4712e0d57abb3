/*
 * Wraps one numbered item-pocket slot for use in battle and keeps its own use counter, separate
 * from the slot's count. Every status property is computed from the slot: a missing or locked slot
 * hides the item, and Reset copies the slot's count back into the counter.
 */
using System;
using UnityEngine;

[Version("v4")]
public class BattlePocketItem
{
        public readonly int no;
        ItemPocketSlot _slot;
        BattleItem m_item;

        public SecInt count = 0;

        public BattlePocketItem(int no)
        {
                this.no = no;
                this.slot = null;
                count = 0;
        }

        public BattlePocketItem(int no, ItemPocketSlot slot)
        {
                this.no = no;
                this.slot = slot;
                // The counter starts from the slot's count and is then spent separately from it.
                this.count = slot.count;
        }

        public ItemPocketSlot slot
        {
                get { return _slot; }
                set
                {
                        _slot = value;
                }
        }

        public BattleItem item
        {
                get
                {
                        if (slot == null ||
                                slot.isLock)
                        {
                                return null;
                        }

                        return slot.item;
                }
        }

        public bool isSetted
        {
                get
                {
                        return slot != null &&
                                item != null;
                }
        }

        public bool isEmpty
        {
                get
                {
                        // A null slot counts as locked, so isEmpty is true only for an unlocked
                        // slot that holds no item.
                        return !isSetted && !isLock;
                }
        }

        public bool canUse
        {
                get
                {
                        // isSetted already requires a present, unlocked slot with an item, so this
                        // adds only the counter test.
                        return isSetted && (int)count > 0;
                }
        }

        public bool isLock
        {
                get
                {
                        return slot == null ? true : slot.isLock;
                }
        }

        public void Reset()
        {
                // Needs a non-null slot; on an item built with the one-argument constructor this
                // throws.
                count = slot.count;
        }
}
