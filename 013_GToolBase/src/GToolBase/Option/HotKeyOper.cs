/*
 * Builds a hotkey parameter table from a template, adding one key entry for each selected hotkey
 * type and then the Windows key setting.
 */
using GToolBase;
using GToolBase.Entity;
using DraraNo.GTool.Main.KeyBoard;
using Zenas.ClassLib;

namespace GToolBase.Option
{
    public class HotKeyOper
    {
        #region 热键
        /// <summary>
        /// 设置热键
        /// </summary>
        /// <param name="hotKeys"></param>
        /// <returns></returns>
        public static CMainDefine.TMain_ParameterItem SetHotKey(HotKeyInfo hotKeys)
        {
            CMainDefine.TMain_ParameterItem tMain_ParameterItem =
                CButtonTable.getcButtonTable().ButtonTable_hotKey.ToCloning();
            // Entries are appended in list order, with WinKey always last.
            foreach (HotKeyType hotKeyType in hotKeys.HotKeyList)
            {
                // sHotKeySet passes dataCnt with a post-increment, so each call writes the slot at
                // the current count and then moves the count on. From a template count of 0, two
                // hotkeys fill slots 0 and 1 and WinKey fills slot 2.
                sHotKeySet((int)hotKeyType, ref tMain_ParameterItem);
            }
            sHotKeySet(hotKeys.WinKey, ref tMain_ParameterItem);
            return tMain_ParameterItem;
        }

        /// <summary>
        /// 设置和管理热键数据
        /// </summary>
        /// <param name="uUsagePageID"></param>
        private static void sHotKeySet(int uUsagePageID,ref CMainDefine.TMain_ParameterItem tMain_ParameterItem)
        {
            //传入两个热键参数 fwVirtualKeyCode ：枚举自定义键值 usShiftState：0X0000：直接按键 0X0001：按下SHIFT后在按键
            tMain_ParameterItem.fnSetdataMAIN_PARAMETER_DATA_TYPE_KEY((ushort)0, (ushort)0, tMain_ParameterItem.dataCnt++, (ushort)uUsagePageID.ToByte());

        }

        /// <summary>
        /// 读取热键: SetHotKey 的逆过程, 前面各项为热键类型, 最后一项为 Windows 键设定
        /// </summary>
        public static HotKeyInfo GetHotKey(CMainDefine.TMain_ParameterItem tMain_ParameterItem)
        {
            HotKeyInfo hotKeyInfo = new HotKeyInfo();
            // 只有快捷键类型的按键 (同 ButtonTable_hotKey 的 type) 才带有热键数据
            if (tMain_ParameterItem.type != CButtonTable.getcButtonTable().ButtonTable_hotKey.type || tMain_ParameterItem.dataCnt == 0)
            {
                return hotKeyInfo;
            }
            for (byte i = 0; i < tMain_ParameterItem.dataCnt - 1; i++)
            {
                hotKeyInfo.HotKeyList.Add((HotKeyType)tMain_ParameterItem.fnGetdataMAIN_PARAMETER_DATA_TYPE_KEY(i));
            }
            hotKeyInfo.WinKey = tMain_ParameterItem.fnGetdataMAIN_PARAMETER_DATA_TYPE_KEY((byte)(tMain_ParameterItem.dataCnt - 1));
            return hotKeyInfo;
        }
        #endregion
    }
}
