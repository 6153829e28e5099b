/*
 * Holds one user's pointer state: absolute position, relative motion, six button slots, label,
 * color and a left-server flag. The constructor calls the virtual init to set defaults, so a
 * subclass override changes them.
 */
using Melsarex.Common;

namespace Melsarex
{
    public class TeamShareUser
    {
        public enum ButtonStatus
        {
            UP = 0, DOWN
        }
        protected int x, y, dx, dy;
        protected ButtonStatus[] buttons;
        int lastbuttonindex;
        public string Label { set; get; }
        public System.Drawing.Color Color { set; get; }
        public bool DidLeftServer { set; get; }
        public bool SetButtonStatus(int button,
          ButtonStatus status)
        {
            // An index of six or more returns false with no change. Otherwise the result is true
            // only on an actual change: setting button 2 to DOWN twice gives true, then false.
            if (button >= buttons.Length) return false;
            ButtonStatus old = buttons[button];
            buttons[button] = status;
            // Updated even when the status is unchanged.
            lastbuttonindex = button;
            return (old != status);
        }
        public int LastButtonIndex
        {
            get { return lastbuttonindex; }
        }
        public int X
        {
            set { x = value; }
            get { return x; }
        }
        public int Y
        {
            set { y = value; }
            get { return y; }
        }
        public int DX
        {
            set { dx = value; }
            get { return dx; }
        }
        public int DY
        {
            set { dy = value; }
            get { return dy; }
        }
        protected virtual void init()
        {
            x = y = 0;
            dx = dy = 0;
            // Slots 0 to 5 all start UP, because UP is 0.
            buttons = new ButtonStatus[6];
            Label = "";
            Color = System.Drawing.Color.White;
        }
        public TeamShareUser()
        {
            init();
        }
    }
}
