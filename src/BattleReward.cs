/*
 * Holds the exp, gold and items a battle grants; isEmpty ignores moneyType and is true only when
 * all three are zero or empty.
 */
using System.Collections.Generic;

public class BattleReward
{
        public MoneyType moneyType;
        public SecInt exp = 0;
        public SecInt gold = 0;
        public List<ItemResponse> item = new List<ItemResponse>();

        public BattleReward()
        {

        }

        public bool isEmpty
        {
                get { return exp == 0 && gold == 0 && item.Count == 0; }
        }
}
