/*
 * Loads tank data from XML in the title container and prepares battles. dtankxinxi and jtankxinxi
 * parse comma-separated rows into Tank objects and cache them in static collections, and
 * chuanzhanjiazai loads a tank's animation frames. fbjz sets up a stage: it loads the tanks named
 * in the stage file, reads three name rows into digk, builds four battle tanks with chushizhandou,
 * and loads frames for the player's tank. All state lives in static fields, so it persists from
 * one stage to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Timers;
using System.Xml.Linq;
using tankTest.State;

namespace tankTest.tank
{
    class Tankxinxi
    {
         //己方坦克
        public static Dictionary<string,Tank>DtankXinXi=new Dictionary<string,Tank>();
        //敌方坦克
        public  static List<Tank> Jtankxinxi = new List<Tank>();
        //敌方坦克随机数
        public static List<string[]> digk = new List<string[]>();
        //存储战斗敌方坦克
        public static Dictionary<string, Tank> dfbk = new Dictionary<string, Tank>();
        //存储战斗坦克
        public static List<Tank> zhandoutank = new List<Tank>();


        //标记己方坦克初始化信息是否已经加载
        static bool biaoji = false;
       


       //返回字典(坦克名称,坦克对象)
        public static Dictionary<string, Tank> dtankxinxi()
        {
            // biaoji makes the parse run once; later calls return the same dictionary.
            if (!biaoji)
            {

                XDocument tankDoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/坦克信息/dftkxx.xml"));
              
                //通过xml获取所有字节点的数据
                IEnumerable<string> tankEl = from tankE in tankDoc.Root.Elements()
                                             select tankE.Value;

                //遍历所有字节点
                Tank tafk;
                string[] s;
                // Each child's text is one tank of eight values. For example,
                // "A,10,100,50,2,3,40,s1" gives name A, gongji 10, hp 100, ap 50, aphf 2, sudu 3,
                // leixing "40" and shellName s1. A short row or a non-number throws.
                foreach (string name in tankEl)
                {
                    //将每一行坦克数据转换为Tank类型
                    tafk = new Tank();
                    //将数据通过,分割
                    s = name.Split(',');
                    tafk.tankName = s[0];
                    tafk.gongji = int.Parse(s[1]);
                    tafk.hp = int.Parse(s[2]);
                    tafk.ap = int.Parse(s[3]);
                    tafk.aphf = int.Parse(s[4]);
                    tafk.sudu = int.Parse(s[5]);
                    tafk.leixing = s[6];
                    tafk.shellName = s[7];
                    //字典(坦克名称,坦克对象)
                    DtankXinXi.Add(tafk.tankName, tafk);
                }
                biaoji = true;

            }



            return DtankXinXi;

        }
        //返回列表坦克
        public static List<Tank> jtankxinxi()
        {
            // Parsed only while the list is empty. Rows here have nine fields, with jiage as the
            // seventh, and each row also loads a preview texture named from the tank name.
            if (Jtankxinxi.Count < 1)
            {

                XDocument tankDoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/坦克信息/jftkxx.xml"));

                //通过xml获取所有字节点的数据
                IEnumerable<string> tankEl = from tankE in tankDoc.Root.Elements()
                                             select tankE.Value;

                //遍历所有字节点
                Tank tafk;

                string[] s;
                //内容为 Tank类型,List可以通过索引下标

                foreach (string name in tankEl)
                {

                    //将每一行坦克数据转换为Tank类型

                    tafk = new Tank();

                    //将数据通过,分割
                    s = name.Split(',');
                    tafk.tankName = s[0];
                    tafk.gongji = int.Parse(s[1]);
                    tafk.hp = int.Parse(s[2]);
                    tafk.ap = int.Parse(s[3]);
                    tafk.aphf = int.Parse(s[4]);
                    tafk.sudu = int.Parse(s[5]);
                    tafk.jiage = int.Parse(s[6]);
                    tafk.leixing = s[7];
                    tafk.shellName = s[8];
                    tafk.zhantu = GameMain.content.Load<Texture2D>("tanke\\yulan\\" + tafk.tankName + "[1]-3");


                    Jtankxinxi.Add(tafk);



                }

            }
            //加到集合
            return Jtankxinxi;


        }

        //车辆上战场,initializationTank
        public static void chuanzhanjiazai(Tank tk)
        {

            // Frames load only when fewer than two are present, so a tank that is already loaded
            // keeps its list. leixing is parsed as the frame count and also names the folder.
            if (tk.tu.Count<2)
            {
                for (int j = 1; j <= int.Parse(tk.leixing) ; j++)
                {

                    Texture2D texture = GameMain.content.Load<Texture2D>("tanke/dongzuo/" + tk.leixing + "/" + tk.tankName + "/" + tk.tankName + "_action[1]-" + j);

                    tk.tu.Add(texture);


                }

            }
            // Index 38 needs at least 39 frames, so leixing must be 39 or more for this line to
            // succeed.
            tk.ShowTexture = tk.tu[38];

        }
        //随机生成本关敌方坦克
        public static void benguandifangtankejiazai()
        {

            // Reads 1tank.xml to 3tank.xml in the current stage folder and appends one row per
            // file to digk.
            for (int j = 1; j <= 3; j++)
            {
                XDocument tankDoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/" + MapManagerState.fubenming + "/" + j + "tank.xml"));

                //通过xml获取所有字节点的数据
                IEnumerable<string> tankEl = from tankE in tankDoc.Root.Elements()
                                             select tankE.Value;

                //遍历所有字节点
                string[] s=new string[0];
                // Each pass overwrites s, so only the last child element's row is kept; a file
                // with no children adds an empty array.
                foreach (string name in tankEl)
                {
                    //去除首尾的空格将数据通过,分割
                    s = name.Trim().Split(',');


                }
                digk.Add(s);
            }


        }
        //副本加载
        public static void fbjz()
        {

            XDocument tankDoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/" + MapManagerState.fubenming + "/bdtsydftkxx.xml"));

            //通过xml获取所有字节点的数据
            IEnumerable<string> tankEl = from tankE in tankDoc.Root.Elements()
                                         select tankE.Value;

            //遍历所有字节点

             
                    foreach (string name in tankEl)
                    {
                        
                        // Each name must be a key in dtankxinxi's dictionary and must appear only
                        // once, since dfbk.Add throws on a duplicate key.
                        chuanzhanjiazai(dtankxinxi()[name]);
                        dfbk.Add( name, dtankxinxi()[name]);
                    }



                    // The order matters: chushizhandou reads both digk and dfbk, so both are
                    // filled first.
                    benguandifangtankejiazai();

                   
                    chushizhandou();
                    chuanzhanjiazai(User.user.chuzhan);


                    // The player's chosen tank is matched by name against the jtankxinxi list so
                    // that the list entry also gets its frames.
                    foreach (Tank tank in jtankxinxi())
                    {
                        if(User.user.chuzhan.tankName == tank.tankName)
                        {

                            chuanzhanjiazai(tank);

                        }
                    
                    
                    }
               


        }
        //四辆坦克初始化
        public static int i=0;
        //战斗初始化
        public static void chushizhandou()
        {
            i = 0;
            Tank nd;
            for (i = 0; i < 4 ; i++)
            {

                    // mapIndex is 1-based, so stage 1 reads digk[0]. Each of its first four names
                    // selects a template in dfbk that is cloned, so the row needs at least four
                    // names.
                    nd= dfbk[digk[MapManagerState.mapIndex-1][i]].Clone();

                    Vector2 wz = suiji(i);

                nd.X = wz.X;
                nd.Y = wz.Y;


           
                zhandoutank.Add(nd);

            }

            User.user.chushichuzhan();
        }
        //游戏场景里随机生成坦克出现点
        //根据敌方出现的坦克序号为四个游戏常联出现点
        public static Vector2 suiji(int i)
        {
            // random.Next(1,3) yields 1 or 2, so number is i+1 or i+2. For i from 0 to 3 that
            // spans 1 to 5, and every value has a spawn point; e.g. i=2 gives point 3 or 4. The
            // initial x and y equal point 5.
            float x = 734.35f;
            float y = 174.35f;
            Random random = new Random();
            int number = random.Next(1,3);

            number = number + i;
           


            if (number == 1)
            {
                x = 158.35f;
                y = 414.35f;

            }
            else if (number == 2)
            {
                x = 158.35f;
                y = -17.65f;
            }
            else if (number == 3)
            {
                x = 350.35f;
                y = -17.65f;
            }
            else if (number == 4)
            {
                x = 542.35f;
                y = -17.65f;
            }
            else if (number == 5)
            {
                x = 734.35f;
                y = 174.35f;
            }
            return new Vector2(x,y);

        
        }



    }
}
