namespace Game.Core.Option.LOL
{
    /// <summary>
    /// 英雄联盟: 读取对局事件并执行对应灯效
    /// </summary>
    public class LOLRunOper : LoLEventOper
    {
    }
}
