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
    /// A function button with a blockade flag that picks one of its two textures when drawn.
    /// </summary>
    class MapNode:functionButtonNode
    {
        public bool isblockade;

        public bool Isblockade
        {
            get { return isblockade; }
            set { isblockade = value; }
        }

        public MapNode( ContentManager content, Texture2D texB, Texture2D texC, Vector2 position, float angle, Rectangle rect, string function, bool blockade)
            :base(content,texB,texC,position,angle,rect,function)
        {
            isblockade = blockade;
        }
        /// <summary>
        /// A blockaded node draws the click texture and an open node the begin texture, both at
        /// scale 1 with no rotation.
        /// </summary>
        public void Draw()
        {
            if (isblockade)
               GameMain.spriteBatch.Draw(TextureClick , Position, null, Color.White, 0f, Vector2.Zero,
                   1, SpriteEffects.None, 0f);
            else
                GameMain.spriteBatch.Draw(  Texturebegin , Position, null, Color.White, 0f, Vector2.Zero,
                    1, SpriteEffects.None, 0f);

        }
       
    }
}
