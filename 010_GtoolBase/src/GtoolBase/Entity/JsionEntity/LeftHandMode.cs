using System.ComponentModel;

namespace GToolBase.Entity.JsionEntity
{
    /// <summary>
    /// 左手右手模式
    /// </summary>
    public enum LeftHandMode
    {
        /// <summary>
        /// 右手
        /// </summary>
        [Description("右手")]
        Right,

        /// <summary>
        /// 左手
        /// </summary>
        [Description("左手")]
        Left,

        /// <summary>
        /// 左手 (AZ7 使用的名称)
        /// </summary>
        [Zenas.ClassLib.UnbindEnumExtended]
        [Description("左手")]
        LeftHand = Left,
    }
}
