using Zenas.ClassLib;
using GToolBase.Entity.Common;
namespace GTool.Core
{
    /// <summary>
    /// DTS接口
    /// </summary>
    public interface IDTS : IDisPlay
    {
        /// <summary>
        /// 获取DTS数据
        /// </summary>
        /// <returns></returns>
        JsonResult GetDtsData();

        /// <summary>
        /// 设置system wide APO状态  
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetAPO(int iValue);

        /// <summary>
        /// 自动感知音效状态 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetAutoContentMode(int iValue);

        /// <summary>
        /// 全景声状态设置 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetSpatial(int iValue);

        /// <summary>
        /// 当前模式(IG或者S) 
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        JsonResult SetCurrentOperateMode(string mode);

        /// <summary>
        /// 虚拟环境震动 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetVirtualization(int iValue);

        /// <summary>
        /// 响度均衡器状态调整 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetLoudnessControl(int iValue);

        /// <summary>
        /// 声音增强器状态设置 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetDialogEnhancement(int iValue);

        /// <summary>
        /// 房间类型 
        /// </summary>
        /// <param name="room"></param>
        /// <returns></returns>
        JsonResult SetRooms(string room);

        /// <summary>
        /// 低音开关状态设置 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetBassTbhdx(int iValue);

        /// <summary>
        /// Headphone EQ状态 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetHeadphoneEq(int iValue);

        /// <summary>
        /// 音频输出效果 
        /// </summary>
        /// <param name="stereoPreference"></param>
        /// <returns></returns>
        JsonResult SetStereoPreference(string stereoPreference);

        /// <summary>
        /// Graphic EQ状态 
        /// </summary>
        /// <param name="iValue"></param>
        /// <returns></returns>
        JsonResult SetGraphicEq(int iValue);

        /// <summary>
        /// Graphic EQ 重置
        /// </summary>
        /// <returns></returns>
        JsonResult GraphicEqRest();

        /// <summary>
        /// 设置Graphic EQ每个频段数值 
        /// </summary>
        /// <param name="iValues"></param>
        /// <returns></returns>
        JsonResult SetGeqBandGain(int[] iValues);
    }
}
