/*
 * Reads one fixed-layout team-technique record from the binary table. MONSTER_TECH_HEADER calls
 * Load once per record in sequence, so every byte read or skipped here moves where the next record
 * starts.
 */
using System.Text;

/// <summary>
/// member_num is how many units the technique needs, supplied by the important IDs and the support
/// pool at support_member_offset; the percent arrays hold chances per use count, and combi_bonus
/// holds the six bonus codes.
/// </summary>
public class MONSTER_TECH_DATA
{
    public const int TEAM_CAPS_DMY_LEN = 26;
    public const int IMPORTANT_MENBER_ID_NUM = 3;
    public const int TECH_NAME_DMY_LEN = 26;
    public const int PERCENT_TOURNAMENT_NUM = 3;
    public const int PERCENT_NORMAL_NUM = 3;
    public const int COMBI_BONUS_NUM = 6;

    public ushort tech_id;
    public string team_caption_dmy;
    public byte member_num;
    public byte actor_num;
    public byte support_member_num;
    public ushort support_member_offset;
    public string tech_name_dmy;
    public ushort action_id;
    public string team_caption;
    public string tech_name;
    public ushort[] important_member_id = new ushort[IMPORTANT_MENBER_ID_NUM];
    public byte[] percent_tournament = new byte[PERCENT_TOURNAMENT_NUM];
    public byte[] percent_normal = new byte[PERCENT_NORMAL_NUM];
    public byte[] combi_bonus = new byte[COMBI_BONUS_NUM];

    public void Load(ref BytePtr rawData)
    {
        this.tech_id = rawData.GetUInt16();
        {
            this.team_caption_dmy = rawData.GetString(TEAM_CAPS_DMY_LEN, false);
        }
        this.member_num = rawData.GetByte();
        this.actor_num = rawData.GetByte();
        rawData.GetUInt16Array(this.important_member_id);
        this.support_member_num = rawData.GetByte();
        // One byte is skipped between the support count and the 16-bit offset.
        rawData = rawData + 1;
        this.support_member_offset = rawData.GetUInt16();
        {
            this.tech_name_dmy = rawData.GetString(TECH_NAME_DMY_LEN, false);
        }
        this.action_id = rawData.GetUInt16();
        rawData.GetByteArray(this.percent_tournament);
        rawData = rawData + 1;
        rawData.GetByteArray(this.percent_normal);
        rawData = rawData + 1;
        rawData.GetByteArray(this.combi_bonus);
        // Fourteen trailing bytes are skipped unread.
        rawData = rawData + 2;
        rawData = rawData + 4;
        rawData = rawData + 4;
        rawData = rawData + 4;

        // The fixed-width _dmy strings are kept only as read; the name and caption start empty and
        // are filled from the text file.
        this.team_caption = string.Empty;
        this.tech_name = string.Empty;
    }
}
