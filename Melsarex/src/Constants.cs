/*
 * Shared constants for the Melsarex namespace: button-state bit flags, warp directions, key
 * states, user flags and a click event delegate.
 */
namespace Melsarex
{
    public enum BUTTON_STATE
    {
        TEAMSHARE_BUTTON_NONE = 0,
        TEAMSHARE_BUTTON_MIN = 0,
        /// <summary>
        /// Each button has its own down bit and up bit. Button n down is 1 &lt;&lt; (2n-2) and up
        /// is 1 &lt;&lt; (2n-1), so button 3 up is 1 &lt;&lt; 5 = 32. MAX lies one bit past the
        /// last flag.
        /// </summary>
        TEAMSHARE_BUTTON_1_DN = 1 << 0,
        TEAMSHARE_BUTTON_1_UP = 1 << 1,
        TEAMSHARE_BUTTON_2_DN = 1 << 2,
        TEAMSHARE_BUTTON_2_UP = 1 << 3,
        TEAMSHARE_BUTTON_3_DN = 1 << 4,
        TEAMSHARE_BUTTON_3_UP = 1 << 5,
        TEAMSHARE_BUTTON_4_DN = 1 << 6,
        TEAMSHARE_BUTTON_4_UP = 1 << 7,
        TEAMSHARE_BUTTON_5_DN = 1 << 8,
        TEAMSHARE_BUTTON_5_UP = 1 << 9,
        TEAMSHARE_BUTTON_MAX = 1 << 10
    }

    /// <summary>
    /// The screen edges across which a cursor warps to the other screen of a Plus session.
    /// </summary>
    public enum TEAMSHARE_WARP_TYPE
    {
        TEAMSHARE_WARP_NONE,
        TEAMSHARE_WARP_HORIZONTAL,
        TEAMSHARE_WARP_VERTICAL
    }

    public delegate void ClickedEventHandler(object sender, System.EventArgs e);

    public enum TEAMSHARE_KEY_STATE
    {
        /// <summary>
        /// With MIN and MAX as bounds, DN is 1 and UP is 2.
        /// </summary>
        TEAMSHARE_KEY_MIN,
        TEAMSHARE_KEY_DN,
        TEAMSHARE_KEY_UP,
        TEAMSHARE_KEY_MAX
    }

    internal enum USER_FLAGS
    {
        EKIT_USER_FLAG_NONE = 0,
        EKIT_USER_FLAG_MIN = 0,
        /// <summary>
        /// Flags start at bit 1, leaving bit 0 unused. DEFAULT is ACTIVE | VIRTUAL = 2 | 8 = 10.
        /// </summary>
        EKIT_USER_FLAG_ACTIVE = 1 << 1,
        EKIT_USER_FLAG_LOCAL = 1 << 2,
        EKIT_USER_FLAG_VIRTUAL = 1 << 3,
        EKIT_USER_FLAG_MOUSE = 1 << 4,
        EKIT_USER_FLAG_KEYBOARD = 1 << 5,
        EKIT_USER_FLAG_MAX = 1 << 6,
        EKIT_USER_FLAG_DEFAULT = EKIT_USER_FLAG_ACTIVE | EKIT_USER_FLAG_VIRTUAL
    }
}
