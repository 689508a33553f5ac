/// <summary>
/// Byte-sized developer command codes, all in the 0x90 range.
/// </summary>
public enum CheatPacket : byte
{
    //秘笈指令中尽量不要使用static类型（因为数据会与server运行时生成的非本次登录的情况冲突），保存的时候均保存在userdata（user.db实例）中
    dev_set_status = 0x90,
    dev_set_item = 0x91,

    dev_server_status = 0x93,
};
