namespace IxleRel.Data
{
    /// <summary>
    /// 鼠标数据的固定属性
    /// </summary>
    public static class DataAttributes
    {
        /// <summary>
        /// 驱动返回的成功码
        /// </summary>
        public const int RESULT_OK = 0;

        /// <summary>
        /// 写入设备的分辨率档位数（第7档与第6档相同）
        /// </summary>
        public const uint CPI_GEAR_COUNT = 7;

        /// <summary>
        /// 按键数（MelviBexMouseButtonIndex 0～8）
        /// </summary>
        public const int BUTTON_COUNT = 9;

        public const uint DPI_MIN = 200;
        public const uint DPI_MAX = 6400;
        public const uint DPI_STEP = 50;

        /// <summary>
        /// 按键功能类型（ButtonValue.data0）
        /// </summary>
        public const int KEY_TYPE_NONE = 0x00;
        /// <summary> data1 为鼠标按键位（MousePID） </summary>
        public const int KEY_TYPE_MOUSE = 0x01;
        /// <summary> data1 为修饰键位，data2 为键码 </summary>
        public const int KEY_TYPE_KEYBOARD = 0x02;
        /// <summary> data1、data2 为多媒体用途码低、高字节 </summary>
        public const int KEY_TYPE_MEDIA = 0x03;
        /// <summary> data1：1 循环，2 加，3 减 </summary>
        public const int KEY_TYPE_DPI = 0x04;
        /// <summary> data1：1 向上，0xFF 向下 </summary>
        public const int KEY_TYPE_WHEEL = 0x05;
        /// <summary> data1 为鼠标按键位，data2 为间隔 </summary>
        public const int KEY_TYPE_FIRE = 0x06;
        public const int KEY_TYPE_LED = 0x07;
        /// <summary> data1、data2 为宏内容地址高、低字节 </summary>
        public const int KEY_TYPE_MACRO = 0x08;

        /// <summary>
        /// 配置数
        /// </summary>
        public enum Profile_COUNT_E
        {
            ONE = 1
        }
    }
}
