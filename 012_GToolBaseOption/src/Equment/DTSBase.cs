using GTool.Core;
using Evrenor.ClassLib;

namespace GToolBase.Option.Equment
{
    /// <summary>
    /// dts接口层
    /// </summary>
    public class DTSBase : DisPlayBase                               
    {
        #region DTS相关接口
        /// <summary>
        /// 获取 DTS相关数据
        /// </summary>
        public static JsonResult GetDtsData()
        {
            return (EquimentBase.Equment as IDTS).GetDtsData();
        }
        #region 是否启用

        /// <summary>
        /// 是否启用
        /// </summary>
        /// <param name="iValue">APO开关(true:开启， false:关闭) </param>
        public static JsonResult SetAPO(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetAPO(iValue);
        }
        #endregion

        #region 内容模式
        /// <summary>
        /// 内容模式
        /// </summary>
        /// <param name="iValue">0 游戏 1 电影 2 音乐</param>
        public static JsonResult SetAutoContentMode(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetAutoContentMode(iValue);
        }

        #endregion

        #region 空间感知 
        /// <summary>
        /// 空间感知 
        /// </summary>
        /// <param name="iValue">0 关闭 1 耳机 2 房间</param>
        public static JsonResult SetSpatial(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetSpatial(iValue);
        }
        #endregion

        #region 设置扩展模式

        /// <summary>
        /// 设置扩展模式
        /// </summary>
        /// <param name="mode">0 Music, 1 Video, 2 Interface</param>
        public static JsonResult SetCurrentOperateMode(string mode)
        {
            return (EquimentBase.Equment as IDTS).SetCurrentOperateMode(mode);
        }
        #endregion

        #region 设置Virtualization - 虚拟环绕
        /// <summary>
        /// 设置Virtualization - 虚拟环绕/* 0~10 */
        /// </summary>
        /// <param name="iValue"></param>
        public static JsonResult SetVirtualization(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetVirtualization(iValue);
        }
        #endregion

        #region 设置 Speaker Equalization
        /// <summary>
        ///  设置Bass - 低音/* -100~100 */
        /// </summary>
        /// <param name="iValue"></param>/* -100~100 */
        public static JsonResult SetLoudnessControl(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetLoudnessControl(iValue);
        }
        #endregion

        /// <summary>
        /// 设置清晰度 - Dialogue Enhancement 
        /// </summary>
        /// <param name="iValue">清晰度 - Dialogue Enhancement 0~10</param>
        public static JsonResult SetDialogEnhancement(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetDialogEnhancement(iValue);
        }


        #region 设置虚拟环绕房间大小 
        /// <summary>
        /// 设置虚拟环绕房间大小 
        /// </summary>
        /// <param name="room">大小 "Small", "Medium" 和 "Large"</param>
        public static JsonResult SetRooms(string room)
        {
            return (EquimentBase.Equment as IDTS).SetRooms(room);
        }
        #endregion

        #region  设置 Bass - 低音'/* -100~100 */
        /// <summary>
        /// 设置低音
        ///  设置Bass - 低音'/* -100~100 */
        /// </summary>
        /// <param name="iValue"></param>
        public static JsonResult SetBassTbhdx(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetBassTbhdx(iValue);
        }

        #endregion


        #region 均衡器

        #region 耳机均衡

        /// <summary>
        /// 耳机均衡
        /// </summary>
        public static JsonResult SetHeadphoneEq(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetHeadphoneEq(iValue);
        }

        #endregion

        #region 立体声优先级

        /// <summary>
        /// 立体声优先级
        /// </summary>
        /// <param name="stereoPreference">Headphone Speaker</param>   
        public static JsonResult SetStereoPreference(string stereoPreference)
        {
            return (EquimentBase.Equment as IDTS).SetStereoPreference(stereoPreference);
        }
        #endregion

        #region 图形均衡器
        /// <summary>
        /// 图形均衡器
        /// </summary>
        /// <param name="iValue">图形均衡器 0~8</param>
        public static JsonResult SetGraphicEq(int iValue)
        {
            return (EquimentBase.Equment as IDTS).SetGraphicEq(iValue);
        }
        /// <summary>
        /// 图形均衡器 重置
        /// </summary>
        public static JsonResult GraphicEqRest()
        {
            return (EquimentBase.Equment as IDTS).GraphicEqRest();
        }

        /// <summary>
        /// 写图形均衡器的10个Band 频率值
        /// </summary>
        public static JsonResult SetGeqBandGain(int[] iValues)
        {
            return (EquimentBase.Equment as IDTS).SetGeqBandGain(iValues);
        }
        #endregion
        #endregion
        #endregion
    }
}
