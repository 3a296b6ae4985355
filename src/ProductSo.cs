/*
 * Looks up data assets by ID in a serialized array and returns them cast to T, or null. The ID map
 * is built on the first Create call and reused after that.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using GARMERO.GameProgress;

public abstract class ProductSo<T> : ScriptDataBase where T : ScriptDataBase
{
    [SerializeField] private ScriptDataBase[] ItemDatas;
    Dictionary<int, ScriptDataBase> alldatas;
    public T Create(int id)
    {
        ScriptDataBase entry;

        if (alldatas == null && ItemDatas != null)
        {
            alldatas = new Dictionary<int, ScriptDataBase>();
            foreach (ScriptDataBase data in ItemDatas)
            {
                Debug_M.Log($"data.ID:{data.ID},data:{data}");
                // A repeated ID makes Dictionary.Add throw, so each entry's ID must be unique.
                alldatas.Add(data.ID, data);
            }
            alldatas =ItemDatas.ToDictionary(p => p.ID, p=>p);
        }

        if (ItemDatas == null)
        {
            Debug_M.LogErr($"{GetType()}没有配置要生产物品数据");
            return null;
        }

        if (alldatas.TryGetValue(id, out entry))
        {
            // An entry of another type comes back as null through the as cast.
            return entry as T;
        }
        else
        {
            return null;
        }
    }
}
