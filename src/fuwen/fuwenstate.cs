/*
 * Manages runes on the map. Update spawns one every 1000 calls and removes those marked on the
 * previous call. It then ages each live rune and marks it for removal after 550 updates, or when
 * it collides with User.user.chuzhan, in which case it also applies fuwenxiaoguo.leigai and plays
 * a sound. Drawfw draws every live rune from a shared sprite sheet.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
namespace tankTest.fuwen
{
    class fuwenstate
    {
        private static int shijian=0;
        /// <summary>
        /// dfw holds the live runes. xsfw collects runes to drop, because removing from dfw inside
        /// its own foreach would throw.
        /// </summary>
        public static List<State.paper> dfw = new List<State.paper>();
        public static List<State.paper> xsfw = new List<State.paper>();
        /// <summary>
        /// 符文出现函数
        /// </summary>
        public static void fwcx()
        {
            if (shijian==1000)
            {
                Random r = new Random();
                int a1=r.Next(0,13);
                int a2 = r.Next(0, 10);
                int a3 = r.Next(1, 6);
                // Placement snaps to a 48-pixel grid of 13 columns and 10 rows, offset 178.55 to
                // the right; a1 2 and a2 3 give (274.55, 144). a3 picks a key from 1 to 5.
                dfw.Add(new State.paper(new Vector2(a1 * 48 + 178.55f, a2 *48), State.CreatePaper.papers[a3.ToString()].Clone()));
                shijian = 0;
                if (GameMain.yinb)
                {
                    State.MapManagerState.chuxian.Play();
                }
            }
            shijian++;
        }
        /// <summary>
        /// 符文消失
        /// </summary>
        public static void fwxs()
        {
            foreach (State.paper p in xsfw)
            {
                dfw.Remove(p);
            }
            xsfw.Clear();
        }
        /// <summary>
        /// 碰撞检测函数
        /// </summary>
        /// 
        public static void Update()
        {
            fwcx();
            fwxs();
            foreach (State.paper p in dfw)
            {
                p.paperUpdate(GameMain.Gametime);
                if (p.swshijian == 550)
                {
                    xsfw.Add(p);
                }
                else if (pengzhuan.pjiance.fkpc(p, User.user.chuzhan))
                {
                    fuwenxiaoguo.leigai(p);
                    xsfw.Add(p);
                    if (GameMain.yinb)
                    {
                        State.MapManagerState.chidao.Play();
                    }
                }
                p.swshijian++;
            }
        }

        /// <summary>
        /// 画符文函数
        /// </summary>
        /// 
        public static void Drawfw()
        {
            foreach (State.paper p in dfw)
            {
                // Each rune's sheet cell is 67 by 63 pixels, and the 56 by 44 region starting 9
                // pixels down is the part drawn.
                GameMain.spriteBatch.Draw(State.MapManagerState.Paper, p.Position, new Rectangle(p.PaperNow.PaperX * 67, p.PaperNow.PaperY * 63 + 9, 56, 44), Color.White);
            }
        }
    }
}
