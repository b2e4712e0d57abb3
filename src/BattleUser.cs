using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One side's commander: the player (me) or the monsters. It holds the parties still to come;
/// Build takes the next one into the field, and InitPlayers makes its fighters. Auto hands every
/// command to the AI.
/// </summary>
public class BattleUser
{
    readonly BattleManager battle;
    public readonly bool isMe;
    public ControlType controlType;
    public List<BattleParty> nextParties = new List<BattleParty>();
    public BattleParty party;
    public BattleTeam team;
    public List<BattlePlayer> players = new List<BattlePlayer>();

    public BattleUser(BattleManager battle, bool isMe)
    {
        this.battle = battle;
        this.isMe = isMe;
    }

    public bool auto
    {
        get { return controlType == ControlType.Auto; }
    }

    /// <summary>
    /// The next party takes the field; with none left the current one stays.
    /// </summary>
    public void Build()
    {
        if (nextParties.Count == 0)
        {
            return;
        }
        party = nextParties[0];
        nextParties.RemoveAt(0);
    }

    /// <summary>
    /// Makes a fighter for each member of the current party, in its seat on its side's line,
    /// with the model from the bundles when they are loaded.
    /// </summary>
    public IEnumerator InitPlayers()
    {
        foreach (BattlePlayer old in players)
        {
            if (old != null)
            {
                Object.Destroy(old.gameObject);
            }
        }
        players.Clear();
        if (party == null)
        {
            yield break;
        }
        for (int i = 0; i < BattleParty.MAX_MEMBER; i++)
        {
            FieldCharacter member = party[i];
            if (member == null || member.character == null || member.character.data == null)
            {
                continue;
            }
            int seat = member is FieldEnemy && ((FieldEnemy)member).position > 0 ? ((FieldEnemy)member).position - 1 : i;
            GameObject model = null;
            if (Galrarel.AssetBundleManager.isDone)
            {
                Galrarel.AssetLoader loader = Galrarel.ModelPool.GetCharacter(member.character.data.model_01);
                yield return loader;
                model = loader.isError ? null : loader.Instantiate<GameObject>();
            }
            var go = new GameObject(member.character.data.model_01);
            BattlePlayer p = go.AddComponent<BattlePlayer>();
            if (model != null)
            {
                model.transform.SetParent(go.transform, false);
                p.body = model.transform;
            }
            p.Init(member, this, team, WaitPos(seat), i);
            players.Add(p);
        }
    }

    /// <summary>
    /// Allies stand on the row 3 in front of the centre, enemies 3 behind it, seats 2 apart.
    /// </summary>
    Vector3 WaitPos(int seat)
    {
        int x = Mathf.Clamp(4 + seat * 2, 0, 16);
        int y = team.isAlly ? 5 : 11;
        return battle.positions[x, y].position;
    }
}
