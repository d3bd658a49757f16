namespace ObmeFen.PropertiesData
{
    /// <summary>
    /// 检测通道注册表操作类型
    /// </summary>
    public enum REGISTER_OPERATION
    {
        /// <summary>
        /// 用于创建注册表（纠正通道后，需要创建此注册表）
        /// </summary>
        CREATE_REGISTER,
        /// <summary>
        /// 用于删除注册表（一键排查后，需要删除检测通道标记的注册表）
        /// </summary>
        DELETE_REGISTER
    }

    /// <summary>
    /// 设备接口返回的检测通道数据结构
    /// </summary>
    public struct ChannelCheck
    {
        /// <summary>
        /// 检测通道状态
        /// 0未开始
        /// 1已开始
        /// 2检测失败
        /// 3检测成功
        /// </summary>
        public int state;
        /// <summary>
        /// 设备通道数
        /// </summary>
        public int oemchannel;
        /// <summary>
        /// 物理通道数
        /// </summary>
        public int devchannel;
        /// <summary> 注册表操作
        /// 0创建注册表
        /// 1删除注册表
        /// </summary>
        public int RegisterOperation;
    }
}
