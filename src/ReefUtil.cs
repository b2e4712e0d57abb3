using System;
using System.Collections;
using UnityEngine;
using Galrarel;

/// <summary>
/// Small helpers shared by the game's screens.
/// </summary>
public static class ReefUtil
{
    const string marketUri = "https://play.google.com/store/apps/details?id=";

    /// <summary>
    /// Opens this app's store page, where the player gets the version the server asks for.
    /// </summary>
    public static void MoveMarket()
    {
        Application.OpenURL(marketUri + Application.identifier);
    }

    /// <summary>
    /// The rank's place in the order C, B, A, S, SS, SR, SSR: 1 for C up to 7 for SSR, 0 unranked.
    /// </summary>
    public static int GetRankOrder(RankType rank)
    {
        int order = 0;
        for (int bits = (int)rank; bits > 0; bits >>= 1)
            ++order;
        return order;
    }

    /// <summary>
    /// Seconds as h:mm:ss, for example 3725 as 1:02:05; negative times show as 0:00:00.
    /// </summary>
    public static string GetTimeString(int seconds)
    {
        if (seconds < 0) seconds = 0;
        return string.Format("{0}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }

    /// <summary>
    /// True once the animator's current state on the base layer has played through once.
    /// </summary>
    public static bool IsAnimationEnd(Animator animator)
    {
        return animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f;
    }

    /// <summary>
    /// A box item's param is its grade, 1 (wood) to 8 (titan), in the order of PlayerExpType's
    /// box entries.
    /// </summary>
    public static PlayerExpType GetBoxExpType(string param)
    {
        return PlayerExpType.BOX_WOOD + (int.Parse(param) - 1);
    }

    /// <summary>
    /// The opening effect holds one box model per grade, from index 0 for grade 1.
    /// </summary>
    public static int GetBoxModelIndex(string param)
    {
        return int.Parse(param) - 1;
    }

    /// <summary>
    /// Loads the character's model (its model_01 bundle) as a new object and hands it over with a
    /// T on it: the one the model carries, or one added now. Ends once the callback has run.
    /// </summary>
    public static IEnumerator LoadCharacter<T>(Character character, Action<T> callback) where T : Component
    {
        T player = null;
        bool loaded = false;
        ModelPool.GetCharacter(character.data.model_01, delegate (GameObject go) {
            // A missing bundle gives no model: logged and gone on with (as FactoryManager's effect loader does), a
            // blank object standing in for it.
            if (go == null)
            {
                Debug.LogError("no model " + character.data.model_01);
                go = new GameObject(character.data.model_01);
            }
            player = go.GetComponent<T>();
            if (player == null)
                player = go.AddComponent<T>();
            loaded = true;
        });

        while (!loaded)
            yield return null;

        callback(player);
    }

    public static string GetMoneyString(MoneyType type)
    {
        return GameString.GetString("money_" + type.ToString().ToLower());
    }
}
