// Stand-in for the BeiYing vendor library BeiYingUSBLib (BeiYingUSBLib.Data.Entities.ButtonData):
// builds key values as BeiYingDataConverter reads them back.
namespace BeiYingUSBLib.Data.Entities
{
    public static class ButtonData
    {
        /// <summary>
        /// 组合键：第二字节修饰键，第三字节键码
        /// </summary>
        public static int GetCombineButtonValue(int keyHid, int modifyKeys)
        {
            return (int)BeiYingButtonDataType.COMBINE | (modifyKeys & 0xff) << 8 | (keyHid & 0xff) << 16;
        }

        /// <summary>
        /// 连发：第二字节按键，第三字节间隔，第四字节次数
        /// </summary>
        public static int GetFireButtonValue(int button, int interval, int count)
        {
            return (int)BeiYingButtonDataType.FIRE | (button & 0xff) << 8 | (interval & 0xff) << 16 | (count & 0xff) << 24;
        }

        /// <summary>
        /// 宏：第二字节宏序号+1，第三字节 LoopType，第四字节次数
        /// </summary>
        public static int GetMacroValue(int macroIndex, int loopType, int count)
        {
            return (int)BeiYingButtonDataType.MACRO | ((macroIndex + 1) & 0xff) << 8 | (loopType & 0xff) << 16 | (count & 0xff) << 24;
        }
    }
}
