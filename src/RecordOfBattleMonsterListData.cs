/*
 * Entry type for the monster list with no data of its own; Create returns a new instance after
 * running Init, which only defers to ListDataOne.
 */
using UnityEngine;

public class RecordOfBattleMonsterListData : ListDataOne
{
    public RecordOfBattleMonsterListData() {}

    public override void Init()
    {
        base.Init();
    }

    public override void DebugDump() {}

    public static RecordOfBattleMonsterListData Create()
    {
        RecordOfBattleMonsterListData instance = new RecordOfBattleMonsterListData();
        instance.Init();

        return instance;
    }
}
