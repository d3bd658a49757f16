/*
 * 生成 GH300 线控灯的 HID 输出报文，供 CDeviceGH300 写入设备：先写停止报文，再写灯效配置报文
 * （效果、颜色表项数、间隔时间）和颜色报文（每条最多 4 个颜色，按表项序号写入），最后写开始报文。
 * 报文定长 ReportLength：[报告ID, 命令, 参数...]，不足补 0。颜色为 {R, G, B}。
 * 亮度等级 0 关、1 低、2 中、3 高；速度等级 0 快、1 中、2 慢。
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GToolBase.Option.Cmedia
{
    public static class GH300LightHelper
    {
        /// <summary>
        /// 输出报文长度：报告ID + 命令 + 序号 + 个数 + 4 个颜色 × 3 字节
        /// </summary>
        public const int ReportLength = 16;

        /// <summary>
        /// Written into byte 0 of every message that CreateMessage builds.
        /// </summary>
        public const byte ReportId = 0x00;

        private const byte CommandStart = 0x01;
        private const byte CommandStop = 0x02;
        private const byte CommandConfig = 0x03;
        private const byte CommandColor = 0x04;

        /// <summary>
        /// 一条颜色报文最多携带的颜色数
        /// </summary>
        private const int ColorsPerMessage = 4;

        /// <summary>
        /// One shared array: the heartbeat and interval sequences yield this same instance for
        /// every off entry, not a new array each time.
        /// </summary>
        private static readonly byte[] Off = { 0x00, 0x00, 0x00 };

        /// <summary>
        /// 开始播放已配置的灯效
        /// </summary>
        public static byte[] StartMessage => CreateMessage(CommandStart);

        /// <summary>
        /// 停止灯效，之后可重新配置
        /// </summary>
        public static byte[] StopMessage => CreateMessage(CommandStop);

        /// <summary>
        /// 七彩：红、橙、黄、绿、青、蓝、紫
        /// </summary>
        public static IEnumerable<byte[]> RGBColors => new[]
        {
            new byte[] { 0xFF, 0x00, 0x00 },
            new byte[] { 0xFF, 0x80, 0x00 },
            new byte[] { 0xFF, 0xFF, 0x00 },
            new byte[] { 0x00, 0xFF, 0x00 },
            new byte[] { 0x00, 0xFF, 0xFF },
            new byte[] { 0x00, 0x00, 0xFF },
            new byte[] { 0x80, 0x00, 0xFF },
        };

        /// <summary>
        /// 灯效配置：效果、颜色表项数、每一项的间隔时间（毫秒，低字节在前）
        /// </summary>
        public static byte[] CreateConfigMessage(GH300LEDEffect effect, int count, int intervalTime)
        {
            // The interval goes out low byte first, and count is cut to its low byte. Example:
            // speed 1 gives 500 = 0x01F4, so the parameters are effect, count, 0xF4, 0x01.
            // Intervals above 65535 lose their upper bits.
            return CreateMessage(CommandConfig, (byte)effect, (byte)count, (byte)(intervalTime & 0xFF), (byte)((intervalTime >> 8) & 0xFF));
        }

        /// <summary>
        /// 颜色报文：从表项 index 开始写入一个颜色
        /// </summary>
        public static byte[] CreateColorMessage(int index, byte[] color)
        {
            return CreateColorMessage(index, new[] { color });
        }

        /// <summary>
        /// 颜色报文：从表项 index 开始写入最多 4 个颜色
        /// </summary>
        public static byte[] CreateColorMessage(int index, IEnumerable<byte[]> colors)
        {
            // Colours after the fourth are dropped without error. A longer table must therefore be
            // split with GetFourItem, and each chunk sent with its own starting index.
            var list = colors.Take(ColorsPerMessage).ToList();
            // The parameters are the index, the colour count, then the colours' bytes. Four
            // colours make 2 + 12 = 14 bytes, exactly the ReportLength - 2 bytes that follow the
            // ID and command.
            var parameters = new List<byte> { (byte)index, (byte)list.Count };
            // Only the first three bytes of each colour are used. A shorter colour adds fewer
            // bytes, so the colours after it start earlier in the message.
            foreach (var color in list)
                parameters.AddRange(color.Take(3));
            return CreateMessage(CommandColor, parameters.ToArray());
        }

        /// <summary>
        /// 速度等级对应的间隔时间（毫秒）
        /// </summary>
        public static int GetIntervalTime(int speed)
        {
            // Speed 0 gives 200 ms and 2 gives 1000 ms. Speed 1 or any other value gives 500 ms.
            switch (speed)
            {
                case 0:
                    return 200;
                case 2:
                    return 1000;
                default:
                    return 500;
            }
        }

        /// <summary>
        /// 按亮度等级缩放颜色
        /// </summary>
        public static byte[] GetColorByBrightness(byte[] color, int brightness)
        {
            int percent = GetBrightnessPercent(brightness);
            // Integer scaling, rounded down: at level 1, 255 becomes 255 * 30 / 100 = 76. Level 0
            // turns every colour off.
            return color.Select(c => (byte)(c * percent / 100)).ToArray();
        }

        public static IEnumerable<byte[]> GetColorsByBrightness(IEnumerable<byte[]> colors, int brightness)
        {
            return colors.Select(c => GetColorByBrightness(c, brightness)).ToList();
        }

        /// <summary>
        /// 按每条颜色报文 4 个颜色分组
        /// </summary>
        public static IEnumerable<IEnumerable<byte[]>> GetFourItem(IEnumerable<byte[]> colors)
        {
            // Chunk gives arrays of up to four, and the last one may be shorter: 18 colours give
            // chunks of 4, 4, 4, 4, 2.
            return colors.Chunk(ColorsPerMessage);
        }

        /// <summary>
        /// 单色呼吸：由暗到亮的渐变表，设备往返播放
        /// </summary>
        public static IEnumerable<byte[]> GetBreatheColors(byte[] color)
        {
            // Sixteen steps that start at 1/16, not at off: a 255 channel runs 15, 31, 47 … 255.
            return LerpColor(color, 16);
        }

        /// <summary>
        /// 七彩呼吸：每个颜色由暗到亮再由亮到暗
        /// </summary>
        public static IEnumerable<byte[]> GetBreatheIntervalRGBColors()
        {
            // Each colour yields its 8-step ramp up, then the same entries in reverse, so the peak
            // appears twice. That is 16 entries per colour and 112 for all seven.
            foreach (var color in RGBColors)
            {
                var ramp = LerpColor(color, 8).ToList();
                foreach (var c in ramp)
                    yield return c;
                for (int i = ramp.Count - 1; i >= 0; i--)
                    yield return ramp[i];
            }
        }

        /// <summary>
        /// 七彩心跳：每个颜色两次快速的亮暗，再熄灭一段
        /// </summary>
        public static IEnumerable<byte[]> GetHeartBeatRGBColors()
        {
            foreach (var color in RGBColors)
            {
                // Each colour gets two beats of 3 steps up and 3 down (12 entries), then 4 off
                // entries, 16 in all. A 255 channel goes 85, 170, 255.
                var ramp = LerpColor(color, 3).ToList();
                for (int beat = 0; beat < 2; beat++)
                {
                    foreach (var c in ramp)
                        yield return c;
                    for (int i = ramp.Count - 1; i >= 0; i--)
                        yield return ramp[i];
                }
                for (int i = 0; i < 4; i++)
                    yield return Off;
            }
        }

        /// <summary>
        /// 七彩闪烁：隔一个取七彩中的颜色，每个颜色后跟一次熄灭，共 8 项
        /// </summary>
        public static IEnumerable<byte[]> GetIntervalRGBColors()
        {
            // Indexes 0, 2, 4 and 6 keep red, yellow, cyan and violet, and each is followed by
            // Off.
            return RGBColors.Where((c, i) => i % 2 == 0).SelectMany(c => new[] { c, Off });
        }

        /// <summary>
        /// 由熄灭到 color 的线性渐变，共 count 项（最后一项为 color）
        /// </summary>
        public static IEnumerable<byte[]> LerpColor(byte[] color, int count)
        {
            for (int i = 1; i <= count; i++)
            {
                int step = i;
                // Step i of count is c * i / count in integer maths, so the last step is the
                // colour itself. Count 3 turns 255 into 85, 170, 255, and a count of 0 or less
                // yields nothing.
                yield return color.Select(c => (byte)(c * step / count)).ToArray();
            }
        }

        /// <summary>
        /// Level 0 maps to 0%, 1 to 30% and 2 to 60%. Level 3 or any other value maps to 100%.
        /// </summary>
        private static int GetBrightnessPercent(int brightness)
        {
            switch (brightness)
            {
                case 0:
                    return 0;
                case 1:
                    return 30;
                case 2:
                    return 60;
                default:
                    return 100;
            }
        }

        private static byte[] CreateMessage(byte command, params byte[] parameters)
        {
            var message = new byte[ReportLength];
            message[0] = ReportId;
            message[1] = command;
            // Parameters beyond ReportLength - 2 bytes are cut off without raising an error, and
            // the zero-filled array supplies the padding after shorter ones.
            Array.Copy(parameters, 0, message, 2, Math.Min(parameters.Length, ReportLength - 2));
            return message;
        }
    }
}
