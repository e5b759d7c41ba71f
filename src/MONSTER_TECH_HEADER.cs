/*
 * Parses the technique table: version info, record count and offset, support-ID count and offset,
 * then the records and the support-ID pool. Both offsets are assigned straight to rawData.pos, so
 * rawData must start at the table's first byte.
 */
using UnityEngine;

public class MONSTER_TECH_HEADER
{
    public CVersionInfo VersionInfo;
    public uint data_num;
    public uint data_offset;
    public uint support_member_id_num;
    public uint support_member_id_offset;
    public MONSTER_TECH_DATA[] data;
    public short[] suportMemberId;

    public void Load(ref BytePtr rawData)
    {
        this.VersionInfo = new CVersionInfo();
        this.VersionInfo.Load(ref rawData);
        this.data_num = rawData.GetUInt32();
        this.data_offset = rawData.GetUInt32();
        this.support_member_id_num = rawData.GetUInt32();
        this.support_member_id_offset = rawData.GetUInt32();
        rawData.pos = (int)this.data_offset;
        this.data = mg_memory.NEW_TABLE<MONSTER_TECH_DATA>(null, (int)this.data_num);
        for (int i = 0; i < this.data.Length; i++)
        {
            this.data[i].Load(ref rawData);
        }
        rawData.pos = (int)this.support_member_id_offset;
        // Pool entries are signed 16-bit; CMonsterTech only matches positive IDs as members.
        this.suportMemberId = new short[this.support_member_id_num];
        for (int i = 0; i < suportMemberId.Length; i++)
        {
            suportMemberId[i] = (short)rawData.GetInt16();
        }
    }
}
