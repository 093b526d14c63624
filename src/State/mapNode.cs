using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using tankTest;

namespace tankTest.State
{
    /// <summary>
    /// A function button with an open flag that picks one of its two textures when drawn.
    /// </summary>
    class MapNode:functionButtonNode
    {
        public bool isopen;

        public bool Isopen
        {
            get { return isopen; }
            set { isopen = value; }
        }

        public MapNode( ContentManager content, Texture2D texB, Texture2D texC, Vector2 position, float angle, Rectangle rect, string function, bool open)
            :base(content,texB,texC,position,angle,rect,function)
        {
            isopen = open;
        }
        /// <summary>
        /// An open node draws the click texture and a locked node the begin texture, both at
        /// scale 1 with no rotation.
        /// </summary>
        public void Draw()
        {
            if (isopen)
               GameMain.spriteBatch.Draw(TextureClick , Position, null, Color.White, 0f, Vector2.Zero,
                   1, SpriteEffects.None, 0f);
            else
                GameMain.spriteBatch.Draw(  Texturebegin , Position, null, Color.White, 0f, Vector2.Zero,
                    1, SpriteEffects.None, 0f);

        }
       
    }
}
