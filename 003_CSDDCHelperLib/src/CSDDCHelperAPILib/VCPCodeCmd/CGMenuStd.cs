using System;

namespace CSDDCHelperAPILib.VCPCodeCmd
{
    /// <summary>
    /// VCP扩展应用
    /// </summary>
    public class CGMenuStdVCPCmd
    {
        public const byte MonitorSlaveSourceAddress = 0x6E; // Monitor Slave Source Address

        #region 获取值/设置值

        public const byte SourceAddress = 0x51; // Source Address

        public const byte DestinationAddress = 0x6F; // Destination Address

        public const byte GetVCPFeature_Lenth = 0x82; // Get VCP Feature Code length

        public const byte GetVCPFeatureCOMMAND = 0x01; // Get VCP Feature Code COMMAND

        #region Reply

        public const byte GetVCPFeatureReply_Lenth = 0x88; // Get VCP Feature Code length

        public const byte GetVCPFeatureReplyOpCode = 0x02; // Get VCP Feature Reply OpCode

        public const byte GetVCPFeatureReply_MH_Idx = 0x06; // Get VCP Feature Reply MaxValue High Byte(Most significant byte) Index

        public const byte GetVCPFeatureReply_ML_Idx = 0x07; // Get VCP Feature Reply MaxValue Low Byte(least significant byte) Index

        public const byte GetVCPFeatureReply_SH_Idx = 0x08; // Get VCP Feature Reply CurrValue High Byte(Most significant byte) Index

        public const byte GetVCPFeatureReply_SL_Idx = 0x09; // Get VCP Feature Reply CurrValue Low Byte(least significant byte) Index

        public const byte GetVCPFeatureReply_OFFSET = 0x04; // Get VCP Feature Reply OFFSET

        #endregion Reply

        public const byte SetVCPFeature_Lenth = 0x84; // Set VCP Feature Code length (132)

        public const byte SetVCPFeatureCOMMAND = 0x03; // Set VCP Feature Code COMMAND

        #endregion 获取值/设置值

        #region 保存当前设置

        public const byte SaveCurrentSettings_Lenth = 0x81; // Save Current Settings(129)

        public const byte SaveCurrentSettingsCommand = 0x0C; // Save Current Settings(12)

        #endregion 保存当前设置

        #region 获取当前设备能力请求

        public const byte CapabilitiesRequest_Lenth = 0x83; // Capabilities Request(131)

        // 限制：实际偏移量需要 Fragment Segment Offset 偏移量的修正
        // 长度规定：逻辑操作长度不能超过 0x7chex

        public const byte CapabilitiesRequestCOMMAND = 0xf3; // Capabilities Request COMMAND

        #region Reply

        public const byte CapabilitiesReply_Length = 0x00; // Capabilities Reply variable length(0)

        public const byte CapabilitiesReplyOpCode = 0xe3; // Capabilities Reply OpCode

        #endregion Reply

        #endregion 获取当前设备能力请求
    }
    public class CGMenuUICmdVal
    {
        #region Feature Flag     

        public const int FunFlag_On = 0x01;

        public const int FunFlag_Off = 0x00;
        #endregion

        #region Mute
        public const int Mute_On = 0x01;

        public const int Mute_Off = 0x02;
        #endregion
    }
}
