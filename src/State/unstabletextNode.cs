/*
 * Makes a label image drift slowly inside a small box around its starting spot. Once per update,
 * unstableTexure moves the position one speed step in the current direction and clamps it to the
 * box. When it touches an edge, it flags that the next call should pick a new random direction.
 * Draw renders the label at the current position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;


using System;
using tankTest;

namespace tankTest.State
{
    class unstabletextNode
    {
        private Texture2D unstableTexture;
        private Vector2 unstableP;
        private Rectangle rect;
        private float speed;
        /// <summary>
        /// num starts at 3, so the first moves go straight down (+Y) until an edge is hit.
        /// </summary>
        private int initialDir, num = 3;//指定方向
        private bool whetherRan;//指定是否需要随机方向

        public Texture2D UnstableTexture
        {
            get { return unstableTexture; }
            set { unstableTexture = value; }
        }

        public Vector2 UnstableP
        {
            get { return unstableP; }
            set { unstableP = value; }
        }

        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        public unstabletextNode(Texture2D text,Vector2 vector,float s)
        {
            unstableTexture = text;
            unstableP = vector;
            // The box is the texture bounds grown by 5 px on every side; it is fixed here, so a
            // later texture swap through UnstableTexture keeps this box.
            rect = new Rectangle((int)(vector.X-5), (int)(vector.Y-5), text.Width +10, text.Height +10);
            speed = s;
        }

        public void unstableTexure()
        {
            if (whetherRan)
            {
                Random r = new Random();
                // One of the eight directions below, 1 to 8.
                num = r.Next(1, 9);
                whetherRan = false;
            }
            switch (num)
            {
                case 1: unstableP.X+= speed; break;
                case 2: unstableP.X-= speed; break;
                case 3: unstableP.Y+= speed; break;
                case 4: unstableP.Y-= speed; break;
                case 5: unstableP.X += speed; unstableP.Y += speed; break;
                case 6: unstableP.X -= speed; unstableP.Y -= speed; break;
                case 7: unstableP.X += speed; unstableP.Y -= speed; break;
                case 8: unstableP.X -= speed; unstableP.Y += speed; break;
            }

            // A 40 by 20 texture at (100, 155) with speed 0.5 has the box (95, 150, 50, 30).
            // Moving down, Y reaches 160 after ten calls, where Y + 20 meets 180, so Y is clamped
            // to 160 and a new direction is drawn on the next call.
            if (unstableP.X <= rect.X)
            {
                whetherRan = true;
                unstableP.X = rect.X;
            }
            else if (unstableP.X + unstableTexture.Width >= rect.X + rect.Width)
            {
                whetherRan = true;
                unstableP.X = rect.X + rect.Width - unstableTexture.Width;
            }
            if (unstableP.Y <= rect.Y)
            {
                whetherRan = true;
                unstableP.Y = rect.Y;
            }
            else if (unstableP.Y + unstableTexture.Height >= rect.Y + rect.Height)
            {
                whetherRan = true;
                unstableP.Y = rect.Y + rect.Height - unstableTexture.Height;
            }

        }
        public void  Draw()
        {

            // Drawn at scale 2 with the top-left at unstableP, while the box checks use the
            // unscaled size.
            GameMain.spriteBatch.Draw(unstableTexture, unstableP, null, Color.White, 0f, Vector2.Zero,
                2, SpriteEffects.None, 1f);
        }
       



    }
}
