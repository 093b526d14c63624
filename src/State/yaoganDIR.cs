/*
 * Implements an on-screen drag knob. Update moves the knob texture with touches in the lower-left
 * region (X below 300, Y above 240), keeps it near the fixed point (90, 387), and snaps it back to
 * OldP on release. GetDirection reads the knob's offset from that point as Up, Down, Left, Right
 * or stop.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
namespace tankTest.State
{
    public class yaoganDIR
    {
        /// <summary>
        /// Offset from the touch to the knob's top-left, recorded on press so that dragging keeps
        /// the grip point under the finger.
        /// </summary>
        public Point XYcha=new Point(0,0);
        private Direction _NodeDirection;
        /// <summary>
        /// 属性  位置移动
        /// </summary>
        public Direction NodeDirection
        {
            get { return _NodeDirection; }

            set { _NodeDirection = value; }
        }

        private Vector2 _Position;
        /// <summary>
        /// 属性
        /// </summary>
        /// 
        public Vector2 Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private Vector2 _OldP;
        /// <summary>
        /// 属性  复制缓冲
        /// </summary>
        /// 
        public Vector2 OldP
        {
            get { return _OldP; }
            set { _OldP = value; }
        }
        private Texture2D _Showtexture;
        /// <summary>
        /// 属性
        /// </summary>
        /// 
        public Texture2D Showtexture
        {
            get { return _Showtexture; }

            set { _Showtexture = value; }
        }
        private Rectangle _Rect;
        /// <summary>
        /// 属性  虚拟对象碰撞体序
        /// </summary>
        /// 
        public Rectangle Rect
        {
            get
            {
                // Requires Showtexture to be set. The rectangle is rebuilt on each read, so it
                // always reflects the current Position.
                _Rect = new Rectangle((int)Position.X, (int)Position.Y, Showtexture.Width, Showtexture.Height);
                return _Rect;
            }

        }
        public yaoganDIR(Texture2D texB, Vector2 position)
        {
            Showtexture = texB;
            Position = position;
            OldP = position;
        }
        
        public void Update(TouchLocation t)
        {

            //判断虚拟对象是否被拖动
            if (t.Position.X < 300 && t.Position.Y > 240)
            {
                if (t.State==TouchLocationState.Pressed)
                {
                    // Only a press that lands on the knob records a new offset; otherwise the
                    // previous XYcha is reused on Moved.
                    if (Rect.Contains(new Point((int)t.Position.X, (int)t.Position.Y)))
                    {

                        XYcha.X=(int)(Position.X-t.Position.X);
                        XYcha.Y=(int)(Position.Y-t.Position.Y);
                    }
                }
                else if (t.State==TouchLocationState.Moved)
                {
                if (Vector2.Distance(t.Position,new Vector2(90f,387))<50)
                {
                    Position = new Vector2(t.Position.X + XYcha.X, t.Position.Y + XYcha.Y);
                }
                else
                {
                    // Within 50 pixels of (90, 387) the knob follows the finger. Beyond that, the
                    // position is placed 60 pixels from (60, 357) along the direction from (90,
                    // 387) to the touch. Example: a touch at (190, 387) is 100 away, so c is 0.6
                    // and the position becomes (120, 357).
                    float c = 60 / Vector2.Distance(t.Position, new Vector2(90f, 387));
                   float cx=(t.Position.X - 90f) * c +60;
                   float cy=(t.Position.Y - 387) * c +357;
                   Position = new Vector2( cx,cy);
                }
                }
                
            }
            // Release is checked outside the region test, so lifting a finger anywhere resets the
            // knob.
            if (t.State==TouchLocationState.Released)
                {
                    Position = OldP;
                }
        }
        public  void setbegin()
        {
            Position = OldP;
        }
        //判断方向
        
        public Direction GetDirection(TouchLocation t)
        {
            Direction d = Direction.stop;
            //判断虚拟对象是否被拖动
            if (t.Position.X < 300 && t.Position.Y > 240)
            {
                Point pA = Rect.Center;
                Point pB = new Point(90, 387);
                int x = pA.X - pB.X;
                int y = pA.Y - pB.Y;
                // Offsets of 5 pixels or less on both axes count as stop. Otherwise the larger
                // axis wins, and equal magnitudes also fall through to stop. Example: a knob
                // center at (120, 380) gives x 30 and y -7, so Right; negative y is Up in screen
                // coordinates.
                if (Math.Abs(x) > 5 || Math.Abs(y) > 5)
                {
                    if (x < 0 && Math.Abs(x) > Math.Abs(y))
                        return Direction.Left;
                    if (x > 0 && Math.Abs(x) > Math.Abs(y))
                        return Direction.Right;
                    if (y < 0 && Math.Abs(y) > Math.Abs(x))
                        return Direction.Up;
                    if (y > 0 && Math.Abs(y) > Math.Abs(x))
                        return Direction.Down;
                }


            }

            return d;
        }

    }
}
