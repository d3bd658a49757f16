using System.Runtime.InteropServices;

namespace GToolBase.Option.JALBERIO.Common
{
    class Constraint
    {
        //!USB Packet Size
        public const int FLASH_SECTOR_SIZE = 128;

        //! USB Max packet size
        public const int USB_PKT_MAX_SIZE = 135;

        //! init device
        public const int DOWNLOAD_CMD_INIT_DEVICE = 0x80;

        //! erase
        public const int DOWNLOAD_CMD_ERASE_BLOCK = 0x81;

        //! write
        public const int DOWNLOAD_CMD_WRITE = 0x82;

        //! read
        public const int DOWNLOAD_CMD_READ = 0x83;

        //! end
        public const int DOWNLOAD_CMD_END = 0x84;

        //! dummy command for command recv error
        public const int DOWNLOAD_CMD_DUMMY = 0xFF;
    }

    public struct TUsb_TrPacket
    {
        public static TUsb_TrPacket Default => new TUsb_TrPacket
        {
            data = new byte[Common.Constraint.FLASH_SECTOR_SIZE]
        };

        /*!
        * Report ID
        */
        public byte repId;

        /*!
        * command ID
        */
        public byte cmd;

        /*!
        * USB packet status
        */
        public byte sts;

        /*!
        * USB packet address
        */
        public ushort addr;

        /*!
        * USB packet data size
        */
        public byte dataLen;

        /*!
        * USB packet data
        */
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = Common.Constraint.FLASH_SECTOR_SIZE)]
        public byte[] data;

        /*!
        * USB packet checksum
        */
        public byte checksum;
    }
}
