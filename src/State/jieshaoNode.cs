/*
 * Draws a fixed set of seven label images, each at a position the caller gives and scaled by 1.5,
 * into the shared sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using tankTest.tank;
using tankTest.User;

namespace tankTest.State
{
    class jieshaoNode
    {
        /// <summary>
        /// These static fields load through GameMain.content when the type is initialized, so
        /// jieshaoNode must not be used before GameMain's constructor has set content.
        /// </summary>
        public static Texture2D mingcheng = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\mingcheng");
        public static Texture2D gongji = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\gongji");
        public static Texture2D xueliang= GameMain.content.Load<Texture2D>("Nodes\\jieshao\\xueliang");
        public static Texture2D nengliang = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\nengliang");
        public static Texture2D nenglianghf = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\nenglianghf");
        public static Texture2D sudu = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\sudu");
        public static Texture2D jinbi = GameMain.content.Load<Texture2D>("Nodes\\jieshao\\jinbi");

        /// <summary>
        /// Takes one position per label, in field order. It has no Begin or End of its own, so it
        /// must be called between GameMain's spriteBatch.Begin and End.
        /// </summary>
        public static void Draw(Vector2 mingchengV,Vector2 gongjiV, Vector2 xueliangV, Vector2 nengliangV, Vector2 nenglianghfV, Vector2 suduV, Vector2 jinbiV)
        {
            // With the default Begin used in GameMain, sprites are drawn in call order, so the
            // layer depth of 1 has no effect on stacking.
            GameMain.spriteBatch.Draw(mingcheng, mingchengV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(gongji, gongjiV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(xueliang, xueliangV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(nengliang, nengliangV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(nenglianghf, nenglianghfV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(sudu, suduV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);
            GameMain.spriteBatch.Draw(jinbi, jinbiV, null, Color.White, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1);

        }
        

    }
}
