namespace GMenuBase.Entity
{
    /// <summary>
    /// 快捷键 (HotKeyInfo 以 using static 引入; 快捷键的类型与明细见 HotKeyType / HotKeyDetail)
    /// </summary>
    public static class HotKey
    {
    }
}
