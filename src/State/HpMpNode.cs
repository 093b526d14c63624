/*
 * Draws two status bars. Each is a 15-pixel-high strip cut from the left of its texture, with a
 * width of dqzdsx's current hp or ap divided by the maximum held in Hp or Mp, times 160.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using tankTest.User;
namespace tankTest.State
{
    public class HpMpNode
    {
        private int hp;
        public int Hp
        {
            get { return hp; }
            set { hp = value; }
        }
        private int mp;
        public int Mp
        {
            get { return mp; }
            set { mp = value; }
        }
        private Texture2D texturehp;
        private Texture2D texturemp;
        public HpMpNode(int h,int m)
        {
            this.hp=h;
            this.mp=m;
            texturehp = GameMain.content.Load<Texture2D>(@"Nodes\HPMP\Hp");
            texturemp = GameMain.content.Load<Texture2D>(@"Nodes\HPMP\Mp");
        }
        public void Draw()
        {
            // Example: dqzdsx.hp 50 with Hp 100 gives a ratio of 0.5 and an 80-pixel source
            // rectangle. The float cast keeps integer division from truncating the ratio to 0.
            GameMain.spriteBatch.Draw(texturehp,new Vector2(7,7),new Rectangle(0,0,(int)(((float)dqzdsx.hp/hp)*160),15),Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            GameMain.spriteBatch.Draw(texturemp, new Vector2(7, 22), new Rectangle(0, 0, (int)(((float)dqzdsx.ap / mp) * 160), 15), Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

        }
    }
}
