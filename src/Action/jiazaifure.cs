/*
 * Loads shell definitions from an XML asset into a name-keyed dictionary, then drives all shells
 * in flight each frame. Fire objects live in two lists. Both lists get the same movement and map
 * collision checks but different pengzhuan.pjiance calls. Anything placed in swfires is removed
 * from both lists only after both loops finish, since removing from a List inside its own foreach
 * would throw. Drawpd renders both lists with one shared texture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using tankTest.State;
using tankTest.tank;

namespace tankTest.Action
{
    internal class jiazaifure
    {
        /// <summary>
        /// Shell definitions keyed by name and filled by jiazai; Dictionary.Add throws if a name
        /// repeats.
        /// </summary>
        public static Dictionary<string, shellNode> pdxinxi = new Dictionary<string, shellNode>();
        public static List<Fire> fires=new List<Fire>();//正在发射的炮弹集合
        public static List<Fire> jfires = new List<Fire>();//正在发射的炮弹集合
        public static List<Fire> swfires = new List<Fire>();
        public static void jiazai()//加载资源数据
        {
            // Skipped once two or more definitions exist, so repeat calls do not add the same keys
            // again.
            if (pdxinxi.Count<2)//避免出现重复项
            {
                XDocument doc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/paodanyuansumiaoshu.xml"));
                IEnumerable<string> aa = from c in doc.Elements().Elements() select (c.Value);
                foreach (string a in aa)
                {
                    shellNode b = new shellNode();
                    // Each record is name,x,y,width,height,speed,aggressivity, e.g.
                    // "s,0,0,8,16,5,10"; fewer fields or non-numeric text throws here.
                    string[] m = a.Split(',');
                    b.name = m[0];
                    b.bufen = new Rectangle(int.Parse(m[1]), int.Parse(m[2]), int.Parse(m[3]), int.Parse(m[4]));
                    b.Speed = float.Parse(m[5]);
                    b.Aggressivity = int.Parse(m[6]);
                    pdxinxi.Add(b.name, b);
                }
            }
     
        }

        public static void Update()//刷新正在发射的炮弹
        {
            foreach (Fire fire in fires)//刷新炮弹坐标
            {
                fire.Update();
                pengzhuan.pjiance.dpdtkpc(fire);
               
                pengzhuan.pjiance.zdpc(fire, MapManagerState.gameMap[MapManagerState.dangqian]);
            }
            foreach (Fire fire in jfires)//刷新炮弹坐标
            {
                fire.Update();
                pengzhuan.pjiance.pdtkpc(fire);
               
                pengzhuan.pjiance.zdpc(fire, MapManagerState.gameMap[MapManagerState.dangqian]);
                pengzhuan.pjiance.ddppzz(fire);
            }
            foreach (Fire fire in swfires)//移除已失效的炮弹
            {
                // A shell sits in only one list, and List.Remove simply returns false for the
                // other.
                fires.Remove(fire);
                jfires.Remove(fire);
            }
            // Cleared so each queued shell is removed only once.
            swfires.Clear();
        }

        public static void Drawpd()//画炮弹
        {
            foreach (Fire fire in fires)
            {
                // Origin is the source rectangle's center so the shell rotates about its middle:
                // 8x16 gives (4,8), and an odd width of 9 rounds down to 4.
                GameMain.spriteBatch.Draw(MapManagerState.pdtu, fire.ShellP, fire.Shell.bufen, Color.White, fire.Angle,
                    new Vector2(fire.Shell.bufen.Width / 2, fire.Shell.bufen.Height / 2), 1, SpriteEffects.None, 0);
            }
            foreach (Fire fire in jfires)
            {
                GameMain.spriteBatch.Draw(MapManagerState.pdtu, fire.ShellP, fire.Shell.bufen, Color.White, fire.Angle,
                    new Vector2(fire.Shell.bufen.Width / 2, fire.Shell.bufen.Height / 2), 1, SpriteEffects.None, 0);
            }
        }
    }
}
