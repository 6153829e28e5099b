/*
 * Groups the network-protocol enumerations: handshake kinds, error and event codes, packet type
 * identifiers, the protocol version pair and warp directions.
 */
namespace Melsarex.Common
{
    public static class EkitEnumerations
    {
        public enum NETWORK_AUTHORIZATION
        {
            HANDSHAKE_SIMPLE,
            HANDSHAKE_PASSWORD
        }

        public enum NETWORK_ERROR
        {
            OLD_VERSION
        }

        public enum NETWORK_EVENT
        {
            LEAVE
        }

        public enum NETWORK_PACKET
        {
            ERROR,
            EVENT,
            REPLY,
            VERSION,
            AUTH,
            /// <summary>
            /// From here on, values are explicit and spaced apart. ERROR through AUTH keep the
            /// implicit values 0 to 4, and the USER_ packets sit at fixed codes such as 0x6E (110)
            /// and 0xC8 (200).
            /// </summary>
            SCREEN_DIMENSIONS = 10,
            USER_ENTER = 0x6E,
            USER_REMOVE = 0xC8,
            USER_LEAVE = 0xD2,
            USER_COLOR = 0x12C,
            USER_TEXT = 0x190,
            USER_ALIVE = 0x1F4,
            USER_MOUSE_MOTION_ABS = 0x3E8,
            USER_MOUSE_MOTION_REL = 0x44C,
            USER_MOUSE_BUTTON = 0x4B0,
            USER_MOUSE_WHEEL = 0x514,
            USER_KEYBOARD_KEY = 0x7D0,
            USER_CUSTOM = 0xBB8,
            USER_CUSTOM_A = 0x1388,
            USER_CUSTOM_B = 0x1770
        }

        public enum NETWORK_VERSION
        {
            /// <summary>
            /// MAJOR and MINOR together read as version 1.0.
            /// </summary>
            MAJOR = 1,
            MINOR = 0
        }

        public enum NETWORK_WARPTYPE
        {
            NONE,
            YMIN,
            YMAX,
            XMIN,
            XMAX
        }
    }
}
