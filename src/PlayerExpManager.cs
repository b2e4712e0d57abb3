/*
 * Queues player experience types and later sends them from coroutines started through
 * CoroutineRunner, yielding one PlayerExpWorker per entry. Every send path first waits on
 * NetworkCheck.Check. Queued entries leave the list only after their worker has finished. The Now
 * path skips the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Galrarel;

public class PlayerExpManager
{
    List<PlayerExpType> expList;

    public PlayerExpManager()
    {
        expList = new List<PlayerExpType>();
    }

    public void AddPlayerExp(PlayerExpType type)
    {
        expList.Add(type);
    }

    public void ExecutePlayerExpUp(PlayerExpType type)
    {
        // NONE is ignored and starts no coroutine.
        if (type == PlayerExpType.NONE)
            return;

        CoroutineRunner.Start(_ExecutePlayerExp(type));
    }

    public void ExecutePlayerExpUpAll()
    {
        CoroutineRunner.Start(_ExecutePlayerExpAll());
    }

    public void ExecutePlayerExpUpNow(PlayerExpType type)
    {
        if (type == PlayerExpType.NONE)
            return;

        CoroutineRunner.Start(_ExecutePlayerExpNow(type));
    }

    IEnumerator _ExecutePlayerExp(PlayerExpType type)
    {
        yield return NetworkCheck.Check();

        // The index advances only on a mismatch. A matching entry is removed after its worker
        // finishes, so the same index then holds the next entry. Example: [A, B, A] with type A
        // sends A twice and leaves [B].
        for (int i = 0; i < expList.Count;)
        {
            if (expList[i] != type)
            {
                ++i;
                continue;
            }

            yield return new PlayerExpWorker(expList[i]);

            expList.RemoveAt(i);
        }
    }

    IEnumerator _ExecutePlayerExpAll()
    {
        yield return NetworkCheck.Check();

        // The count is fixed before the loop, so entries added while it waits stay queued for the
        // next call.
        var cnt = expList.Count;
        for (int i = 0; i < cnt; ++i)
            yield return new PlayerExpWorker(expList[i]);
        expList.RemoveRange(0, cnt);
    }

    IEnumerator _ExecutePlayerExpNow(PlayerExpType type)
    {
        yield return NetworkCheck.Check();

        yield return new PlayerExpWorker(type);
    }
}
