/*
 * Declares the battle turn contract: adding and removing players, starting a turn, building an
 * action queue (random defaults to false), reading, peeking at and dequeuing its entries, and
 * logging.
 */
using System.Collections.Generic;

public interface IBattleTurnManager
{
    int currentTurn  {get;}
    void AddPlayer(BattlePlayer player);
    void AddPlayers(List<BattlePlayer> players);
    void RemovePlayer(BattlePlayer player);
    void Reset();
    int InitTurn();
    void InitActionQueue(bool random = false);
    void DoActionQueue();
    void AddActionQueue(BattlePlayer player);
    void ResetActionQueue();
    void ReturnActionPoint();
    bool IsEmpty();
    BattlePlayer GetTurnPlayer();
    bool Peek();
    void Dequeue();
    void Clear();
    void RemoveActionItem(BattlePlayer player);
    void DebugLog();
    void AddLog(string log);
}
