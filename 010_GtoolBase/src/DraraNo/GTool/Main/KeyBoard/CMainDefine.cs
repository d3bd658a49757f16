using System;
using System.Runtime.InteropServices;

namespace DraraNo.GTool.Main.KeyBoard
{
    /// <summary>
    /// 主界面按键/宏参数定义
    /// </summary>
    public class CMainDefine
    {
        /// <summary>
        /// 一个按键参数项的数据个数 (与设备 MAIN_PARAMETER_PROFILE_KEY_DATA_NUM 相同)
        /// </summary>
        public const int MAIN_PARAMETER_DATA_NUM = 125;

        /// <summary>
        /// 数据字: bit15-14 动作 (0x0000 按下, 0x4000 放开, 0xC000 延时), bit13-12 键类型
        /// (0x0000 键盘, 0x1000 多媒体, 0x2000 鼠标), bit11-0 键值; 延时字的 bit13-0 为毫秒
        /// </summary>
        public const ushort MAIN_PARAMETER_DATA_ACTION_MASK = 0xC000;
        public const ushort MAIN_PARAMETER_DATA_KEY_MASK = 0x0FFF;
        public const ushort MAIN_PARAMETER_DATA_DELAY_MASK = 0x3FFF;

        /// <summary>
        /// 按键参数项 (4 字节头 + 125 个数据字 = 254 字节, 加上校验码为一个 256 字节的按键块)
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TMain_ParameterItem
        {
            /// <summary>
            /// 类型 (0 鼠标键, 3 快捷键, 5 多媒体, 8 宏, 0x88 按住重复的宏 …)
            /// </summary>
            public byte type;
            /// <summary>
            /// 显示字串编号
            /// </summary>
            public byte strIdx;
            /// <summary>
            /// 重复次数 (0 一直重复)
            /// </summary>
            public byte reptCnt;
            /// <summary>
            /// 有效数据个数
            /// </summary>
            public byte dataCnt;
            /// <summary>
            /// 数据字
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAIN_PARAMETER_DATA_NUM)]
            public ushort[] data;

            /// <summary>
            /// 构造, data 补零到 MAIN_PARAMETER_DATA_NUM 个
            /// </summary>
            public TMain_ParameterItem(int type, int strIdx, int reptCnt, int dataCnt, ushort[] data)
            {
                this.type = (byte)type;
                this.strIdx = (byte)strIdx;
                this.reptCnt = (byte)reptCnt;
                this.dataCnt = (byte)dataCnt;
                this.data = new ushort[MAIN_PARAMETER_DATA_NUM];
                Array.Copy(data, this.data, Math.Min(data.Length, MAIN_PARAMETER_DATA_NUM));
            }

            /// <summary>
            /// 设置按键数据: 动作 (按下/放开) | 键类型 | 键值
            /// </summary>
            public void fnSetdataMAIN_PARAMETER_DATA_TYPE_KEY(ushort action, ushort keyType, byte idx, ushort key)
            {
                data[idx] = (ushort)(action | keyType | (key & MAIN_PARAMETER_DATA_KEY_MASK));
            }

            /// <summary>
            /// 设置延时数据: 0xC000 | 毫秒
            /// </summary>
            public void fnSetdataMAIN_PARAMETER_DATA_TYPE_DELAY(ushort action, byte idx, ushort time)
            {
                data[idx] = (ushort)(action | (time & MAIN_PARAMETER_DATA_DELAY_MASK));
            }

            /// <summary>
            /// 取键值
            /// </summary>
            public ushort fnGetdataMAIN_PARAMETER_DATA_TYPE_KEY(byte idx)
            {
                return (ushort)(data[idx] & MAIN_PARAMETER_DATA_KEY_MASK);
            }

            /// <summary>
            /// 取延时 (毫秒)
            /// </summary>
            public int fnGetdataMAIN_PARAMETER_DATA_TYPE_DELAY(byte idx)
            {
                return data[idx] & MAIN_PARAMETER_DATA_DELAY_MASK;
            }
        }
    }
}
