/*
 * Contracts for data containers with an enumerator-returning Load and an Init step, and for
 * records exposing a key and write-only string items.
 */
using System.Collections;
using System.Collections.Generic;


namespace Galrarel
{
    public interface IDataBox {
        IEnumerator Load(DBHelper helper);
        void Init();
    }

    public interface IBaseData<K>
    {
        K no { get; }
        string[] items { set; }
    }
}
