/*
 * Party formation kinds: three player types, and enemy layouts whose value is the two digits in
 * the name, so enemy_2_1 is 21; the members are not listed in numeric order.
 */
using UnityEngine;

[Version("v4")]
public enum PartyFormationType
{
    type1   = 1,
    type2   = 2,
    type3   = 3,
    enemy_1_0 = 10,
    enemy_2_0 = 20,
    enemy_1_1 = 11,
    enemy_3_0 = 30,
    enemy_2_1 = 21,
    enemy_1_2 = 12,
    enemy_4_0 = 40,
    enemy_3_1 = 31,
    enemy_2_2 = 22,
    enemy_1_3 = 13,
    enemy_4_1 = 41,
    enemy_3_2 = 32,
    enemy_2_3 = 23,
    enemy_1_4 = 14,
}
