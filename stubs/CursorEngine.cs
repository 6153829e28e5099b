// Stand-in for the cursor engine of the Local session, which gives every mouse on this computer a
// cursor of its own. That engine (mouse devices and the cursor renderer) can't be had here: this
// stand-in only writes the session it is asked for, and its end, to standard output.
using System;

namespace melsarex.teamplayer3
{
    internal static class CursorEngine
    {
        public static void Start(int maxUsers, int flags)
        {
            Console.WriteLine("Local session started: {0} users, cursor colour {1}, cursor text {2}", maxUsers,
                OnOff(flags & TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_COLOR), OnOff(flags & TeamShareWrapper.TEAMSHARE_FLAG_CURSOR_TEXT));
        }

        public static void Stop()
        {
            Console.WriteLine("Local session ended");
        }

        private static string OnOff(int flag)
        {
            return flag != 0 ? "on" : "off";
        }
    }
}
