/*
 * Runs one gameplay screen. OnLoad loads textures, sounds, tile descriptions and the three
 * numbered maps of the chosen dungeon into a static dictionary keyed "name/number". OnUpdate reads
 * touches each frame to steer the player tank with a joystick, to fire or to pause, then advances
 * AI, runes, shells, level progress and explosions. OnDraw paints the current map, HUD and
 * overlays from the same static fields. OnExit clears the shared collections and sets mapIndex
 * back to 1, so the next run starts on the first map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using tankTest.map;
using tankTest.tank;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using tankTest.User;
using tankTest.Action;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using tankTest.fuwen;

namespace tankTest.State
{
    class MapManagerState : IState
    {
        #region Fields
        /// <summary>
        /// Selects the active map among the three loaded ones and runs from 1 to 3; OnUpdate raises
        /// it when a map is cleared.
        /// </summary>
        public static int mapIndex = 1;
        /// <summary>
        /// Key into gameMap built as dungeon name + "/" + mapIndex, for example "name/2". OnDraw
        /// returns early while it is empty.
        /// </summary>
        public static string dangqian = "";
        SpriteFont mapFont;
        /// <summary>
        /// LoadMap skips names that are already present, and OnExit clears the dictionary.
        /// </summary>
        public static Dictionary<string, Map> gameMap = new Dictionary<string, Map>();
        static Thread thread;
        /// <summary>
        /// Tile sheet loaded by the first LoadMap call that finds it null, then reused by DrawMap
        /// for every non-empty cell.
        /// </summary>
        static Texture2D yuanSu;

        static Texture2D directionback;
        /// <summary>
        /// Set by the constructor and used to build both the map keys and the dungeon name image
        /// path.
        /// </summary>
        public static string fubenming;
        #region
        private List<directionButtonNode> directionNodes = new List<directionButtonNode>();
        private List<functionButtonNode> nodes = new List<functionButtonNode>();
        /// <summary>
        /// Charge counter for the fire button: each Click or Drag frame that cannot fire a charged
        /// shot adds 1, and firing resets it to 0.
        /// </summary>
        public static int juqi = 0;
        /// <summary>
        /// Each update advances every explosion and removes those whose Update returns false.
        /// </summary>
        public static List<explosionNode> explosions = new List<explosionNode>();
        public static bool dqyd = false;//如果不移动的 true 

        /// <summary>
        /// Animation delegate called once per update with dongzuo.dr, the player tank and the game
        /// time. It starts as dongzuo.kong and is swapped by dongzuo.dong, by firing, or back to
        /// kong.
        /// </summary>
        private donghuaweituo donghua = new donghuaweituo(dongzuo.kong);

        #endregion
        /// <summary>
        /// Passed by ref to dongzuo.dong together with each new joystick direction.
        /// </summary>
        Direction yuanfx;
        public static Texture2D Paper;
        SoundEffect beijing1;
        public static SoundEffect fashe;
        public static SoundEffect baozha;
        public static SoundEffect chuxian;
        public static SoundEffect chidao;
        public static SoundEffect siwang;
        public static SoundEffect shoushang;
        /// <summary>
        /// Instance of beijing1, created at the end of OnLoad. OnUpdate resumes it under the
        /// conditions tested there, and OnExit stops it.
        /// </summary>
        public static SoundEffectInstance s;
        public static Texture2D pdtu;//跑弹图
        HpMpNode hpmp;
        #endregion

        /// <summary>
        /// Only stores the dungeon name; nothing is loaded until OnLoad.
        /// </summary>
        public MapManagerState(string fubenName)
        {
            fubenming = fubenName;
        }

        #region Load
        private Texture2D back;
        public Texture2D nowfubenShow;
        private Texture2D PauseBackG;
        public buttonNode PauseContinue;
        public buttonNode PauseBack;
        public Texture2D mytank;
        public yaoganDIR yaogandir;
        /// <summary>
        /// Order matters here: yinxjazai must load beijing1 before the last line creates its
        /// instance, and dqzdsx.chushi runs before HpMpNode reads hp and ap.
        /// </summary>
        public void OnLoad()
        {
            // Each entry into this state starts unpaused.
            GameMain.showPause = false;
            GameMain.statenum = "PAUSE";

            mytank = GameMain.content.Load<Texture2D>(@"daoju\1-01(1)");
            mapFont = GameMain.content.Load<SpriteFont>(@"Font\shopFont");
            back = GameMain.content.Load<Texture2D>(@"Nodes\back1");
            Paper = GameMain.content.Load<Texture2D>(@"daoju\fuwen");
            pdtu = GameMain.content.Load<Texture2D>(@"daoju\paodan");
            CreatePaper.create();
            directionback = GameMain.content.Load<Texture2D>(@"contain\DIRB");

            Texture2D yaogantu = GameMain.content.Load<Texture2D>(@"contain\DIR");
            yaogandir = new yaoganDIR(yaogantu, new Vector2(60, 360));

            PauseBack = new buttonNode(GameMain.content, null, null, new Vector2(250, 200), 0, new Rectangle(250, 200, 100, 100));
            PauseContinue = new buttonNode(GameMain.content, null, null, new Vector2(450, 200), 0, new Rectangle(450, 200, 100, 100));

            Texture2D fireimg = GameMain.content.Load<Texture2D>(@"contain\fire");
            Texture2D shootimg = GameMain.content.Load<Texture2D>(@"contain\shoot");
            // The hit rectangle is 1.5 times the image size, matching the 1.5 scale OnDraw uses
            // for the buttons; its top is at 400 while the image is drawn at 380.
            nodes.Add(new functionButtonNode(GameMain.content, shootimg, fireimg, new Vector2(700, 380), 0, new Rectangle(700, 400, (int)(fireimg.Width * 1.5), (int)(fireimg.Height * 1.5)), "fire"));
            Texture2D pauseimg = GameMain.content.Load<Texture2D>(@"Nodes\Pause");
            nodes.Add(new functionButtonNode(GameMain.content, pauseimg, null, new Vector2(730, -10), 0, new Rectangle(730, 0, pauseimg.Width + 20, pauseimg.Height + 10), "PAUSE"));
            PauseBackG= GameMain.content.Load<Texture2D>(@"Map\Pause");
            Loadyuansu();
            //初始化资源
            jiazaifure.jiazai();
            // Loads maps 1 to 3 as "name/1", "name/2" and "name/3"; this range matches the limit
            // of 3 that OnUpdate places on mapIndex.
            for (int jz = 1; jz <= 3; jz++)
            {
                LoadMap(fubenming + "/" + jz.ToString());
            }
            dangqian = fubenming + "/" + mapIndex.ToString();
            //初始化坦克信息
            Tankxinxi.fbjz();
            //玩家信息
            dqzdsx.chushi();
            // Built from the hp and ap values that dqzdsx.chushi just set.
            hpmp = new HpMpNode(dqzdsx.hp, dqzdsx.ap);

            yinxjazai();
            fashe = GameMain.content.Load<SoundEffect>("yinxiao\\flashbang-1");
            baozha = GameMain.content.Load<SoundEffect>("yinxiao\\awp1");
            Song song = GameMain.content.Load<Song>("yinxiao\\90jingdian");
            chuxian = GameMain.content.Load<SoundEffect>("yinxiao\\chuxianfuwen");
            chidao = GameMain.content.Load<SoundEffect>("yinxiao\\chidiaofuwen");
            nowfubenShow = GameMain.content.Load<Texture2D>(@"Map\Name\" + fubenming);
            siwang = GameMain.content.Load<SoundEffect>(@"yinxiao\siwang");
            shoushang = GameMain.content.Load<SoundEffect>(@"yinxiao\shoushang");
            //游戏背景音乐的播放
            if (GameMain.yinb)
            {
                // Music plays only when GameMain.yinb is set; the same flag gates every sound
                // effect in OnUpdate.
                MediaPlayer.Play(song);
            }
            // Needs beijing1, which yinxjazai loaded above; without it this would throw a
            // NullReferenceException.
            s = beijing1.CreateInstance();
        }
        static Random r = new Random();
        /// <summary>
        /// Every read returns the next random value from 1 to 9 of one shared generator, because
        /// the upper bound of Random.Next is exclusive. Assigning a value seeds the generator anew.
        /// </summary>
        public static int suji
        {
            get
            {
                return r.Next(1, 10);
            }
            set
            {
                r = new Random(value);
            }
        }
        public void yinxjazai()
        {
            beijing1 = GameMain.content.Load<SoundEffect>("yinxiao\\beijing1");

        }
        #endregion

        #region Updata
        /// <summary>
        /// While paused, only the two pause buttons are checked. Otherwise touches are handled
        /// first, then the animation, AI, runes, shells, level end, defeat and explosions, in that
        /// order.
        /// </summary>
        public void OnUpdate()
        {
            if (!GameMain.showPause)
            {
                if (MediaPlayer.State != MediaState.Playing && GameMain.yinb && s.State == SoundState.Paused)
                {
                    s.Play();
                }
                // Recomputed every frame, so a mapIndex change made later in this update takes
                // effect from the next frame on.
                dangqian = fubenming + "/" + mapIndex.ToString();
                TouchCollection touches = TouchPanel.GetState();

                // Every touch is passed to both the joystick and each function button, so one
                // finger can steer while another fires in the same frame.
                foreach (TouchLocation touch in touches)
                {
                    yaogandir.Update(touch);
                    Direction direction = yaogandir.GetDirection(touch);
                    // Any direction other than the four listed leaves yuanfx and donghua
                    // unchanged.
                    switch (direction)
                    {
                        case Direction.Up:
                            dongzuo.dong(ref yuanfx, Direction.Up, ref donghua);
                            break;
                        case Direction.Down:
                            dongzuo.dong(ref yuanfx, Direction.Down, ref donghua);
                            break;
                        case Direction.Left:
                            dongzuo.dong(ref yuanfx, Direction.Left, ref donghua);
                            break;
                        case Direction.Right:
                            dongzuo.dong(ref yuanfx, Direction.Right, ref donghua);
                            break;
                    }

                    foreach (functionButtonNode node in nodes)
                    {
                        Motion m = node.whetherClick(touch);
                        switch (m)
                        {
                            case Motion.Click:
                            case Motion.Drag:
                                switch (node.GetFunction())
                                {
                                    case "fire":

                                        // Charged shot: it needs juqi of at least 40 and ap of at
                                        // least 100. For example, juqi 40 and ap 150 fire and
                                        // leave juqi 0 and ap 50; juqi 39 only raises it to 40 for
                                        // the next frame.
                                        if (juqi >= 40 && dqzdsx.ap >= 100)
                                        {
                                            user.chuzhan.Tankmode = TankMode.Fire;
                                            juqi = 0;
                                            dqzdsx.ap -= 100;
                                            // The animation is switched to RunFire only while dqyd
                                            // is false.
                                            if (!dqyd)
                                            {
                                                donghua = new donghuaweituo(RunAndFire.RunFire);
                                            }
                                            if (GameMain.yinb)
                                            {
                                                fashe.Play();
                                            }

                                            jiazaifure.jfires.Add(user.chuzhan.Jdz());
                                        }
                                        else
                                        {
                                            juqi++;
                                        }
                                        break;
                                    case "PAUSE":
                                        GameMain.showPause = true;

                                        // Returns at once, so the remaining touches, AI, shells,
                                        // level checks and explosions are skipped for this frame.
                                        return;
                                }
                                break;
                            case Motion.Stop:
                                switch (node.GetFunction())
                                {
                                    case "fire":
                                        // A release fires a normal shot only when jfires is empty,
                                        // so a new one is added only once the list has emptied.
                                        if (jiazaifure.jfires.Count <= 0)
                                        {
                                            user.chuzhan.Tankmode = TankMode.Fire;
                                            if (!dqyd)
                                            {
                                                donghua = new donghuaweituo(RunAndFire.RunFire);
                                            }
                                            jiazaifure.jfires.Add(user.chuzhan.JfoundFire());
                                            if (GameMain.yinb)
                                            {
                                                fashe.Play();
                                            }
                                            juqi = 0;
                                        }

                                        break;
                                }

                                break;
                        }
                    }
                }
                #region
                // When zt is set and the tank is not in Fire mode, the animation falls back to the
                // idle dongzuo.kong.
                if (user.chuzhan.zt&&user.chuzhan.Tankmode!=TankMode.Fire)
                {


                    donghua = new donghuaweituo(dongzuo.kong);

                }
                // The chosen delegate runs exactly once per frame, and its result replaces
                // dongzuo.effects.
                dongzuo.effects = donghua(dongzuo.dr, user.chuzhan, GameMain.Gametime);
                #endregion

                #region
                {
                    ArtificialIntelligence.dzx();
                }
                #endregion

                fuwenstate.Update();
                jiazaifure.Update();

                // With no combat tanks left on maps 1 and 2, the game moves to the next map,
                // resets combat and clears both shell lists. Clearing map 3 switches to boardState
                // instead.
                if (Tankxinxi.zhandoutank.Count == 0)
                {
                    if (mapIndex < 3)
                    {
                        mapIndex++;

                        Tankxinxi.chushizhandou();
                        jiazaifure.fires.Clear();
                        jiazaifure.jfires.Clear();

                    }
                    else
                    {
                        StateManager.ChangeState(new boardState());
                    }
                }

                // Defeat needs both hp at or below 0 and no remaining tank count; hp alone
                // reaching 0 does not end the game.
                if ((dqzdsx.hp) <= 0&& dqzdsx.tank<=0)
                {
                    StateManager.ChangeState(new tollState());

                }
                // After RemoveAt, i is lowered so the element that shifted into slot i is not
                // skipped.
                for (int i = 0; i < explosions.Count; i++)
                {
                    if (!explosions[i].Update(GameMain.Gametime))
                    {
                        explosions.RemoveAt(i);
                        i--;
                    }
                }
            }
            else
            {
                TouchCollection touches = TouchPanel.GetState();
                foreach (TouchLocation touch in touches)
                {
                    // Back leaves for tollState and clears the pause flag; Continue only clears
                    // the flag.
                    if (PauseBack.whetherClick(touch) == Motion.Click)
                    {
                        StateManager.ChangeState(new tollState());
                        GameMain.showPause = false;
                    }
                    else if (PauseContinue.whetherClick(touch) == Motion.Click)
                    {
                        GameMain.showPause = false;
                    }
                }
            }
        }
        #endregion

        #region Draw
        public void OnDraw()
        {
            // Skips drawing while no map key is set, since DrawMap indexes gameMap with it.
            if (dangqian == "")
            {
                return; 
            }
            DrawMap();

            GameMain.spriteBatch.Draw(directionback, new Vector2(10, 310), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

            GameMain.spriteBatch.Draw(yaogandir.Showtexture, yaogandir.Position, null, Color.AliceBlue, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

            foreach (
                functionButtonNode node in nodes)
            {
                node.Draw(GameMain.spriteBatch, Color.White, SpriteEffects.None, 1.5f);
            }
            dongzuo.DrawTank(user.chuzhan);

            GameMain.spriteBatch.Draw(mytank, new Vector2(user.chuzhan.X + 10, user.chuzhan.Y + 10), null, Color.Wheat, 0f, Vector2.Zero, .5f, SpriteEffects.None, 1f);
            ArtificialIntelligence.dDraw();
            fuwenstate.Drawfw();
            jiazaifure.Drawpd();
            hpmp.Draw();
            GameMain.spriteBatch.Draw(nowfubenShow, new Vector2(10, 250), null, Color.White, 0, Vector2.Zero, 2f, SpriteEffects.None, 0);
            
             // Shows the part of dangqian after the first '/', so "name/2" is drawn as "*2".
             GameMain.spriteBatch.DrawString(mapFont, "*" + dangqian.Split('/')[1], new Vector2(120, 240), new Color(248, 240, 110), 0, Vector2.Zero, 2f, SpriteEffects.None, 1f);
            GameMain.spriteBatch.DrawString(mapFont, dqzdsx.hp + "\\" + dqzdsx.ap, new Vector2(5,0), new Color(248, 240, 110), 0, Vector2.Zero, 1.7f, SpriteEffects.None, 1f);
            GameMain.spriteBatch.DrawString(mapFont, "LV:" + user.dengji, new Vector2(20, 50), new Color(248, 240, 110), 0, Vector2.Zero, 2, SpriteEffects.None, 1f);
            GameMain.spriteBatch.DrawString(mapFont, "ATT:" + dqzdsx.gongji, new Vector2(20, 100), new Color(248, 240, 110), 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1f);
            GameMain.spriteBatch.DrawString(mapFont, "SPD:" + dqzdsx.sudu, new Vector2(20, 130), new Color(248, 240, 110), 0, Vector2.Zero, 1.5f, SpriteEffects.None, 1f);
            foreach (explosionNode exis in explosions)
            {
                exis.Draw();
            }
            //主角生命值
            for (int i = 1; i <= dqzdsx.tank; i++)
            {
                if (i % 3 != 0)
                {
                    GameMain.spriteBatch.Draw(user.chuzhan.zhantu, new Vector2(((i - 1) % 3 * 40) + 5, (i / 3 * 25) + 170), null, Color.White, 0f, Vector2.Zero, .18f, SpriteEffects.None, 1f);

                }
                else
                {
                    GameMain.spriteBatch.Draw(user.chuzhan.zhantu, new Vector2(((i - 1) % 3 * 40) + 5, (((i - 1) / 3) * 25) + 170), null, Color.White, 0f, Vector2.Zero, .18f, SpriteEffects.None, 1f);

                }
            }

            // The pause image is drawn last so it covers everything else.
            if (GameMain.showPause)
            {
                GameMain.spriteBatch.Draw(PauseBackG, Vector2.Zero, Color.White);
            }
        }
        #endregion

        #region Exit

        /// <summary>
        /// Resets the shared static state so that re-entering starts at map 1 with an empty map
        /// cache; dangqian is rebuilt by the next OnLoad.
        /// </summary>
        public void OnExit()
        {
            MediaPlayer.Stop();
            s.Stop();

            Tankxinxi.dfbk.Clear();
            Tankxinxi.zhandoutank.Clear();
            Tankxinxi.digk.Clear();
            gameMap.Clear();
            mapIndex = 1;
            CreatePaper.papers.Clear();
            jiazaifure.fires.Clear();
            jiazaifure.jfires.Clear();
        }
        #endregion

        #region DrawMap
        public void DrawMap()
        {
            // The map is shifted 178.55 px right of the HUD. Its 751x580 source region is scaled
            // by 0.8275, and tiles are placed on a 48 px step.
            float addsize = 178.55f;
            GameMain.spriteBatch.Draw(gameMap[dangqian].texture2dSurface, new Vector2(addsize, 0), new Rectangle(0, 0, 751, 580), Color.White, 0, Vector2.Zero, .8275f, SpriteEffects.None, 0);
            // Drawn after the map surface, so it lies on top of it.
            GameMain.spriteBatch.Draw(back, Vector2.Zero, Color.White);
            // The grid is 10 rows by 13 columns. A cell of 0 is empty, and other values select a
            // source rectangle from Map.mapElement; a code that is not there throws
            // KeyNotFoundException.
            for (int row = 0; row < 10; row++)
            {
                for (int col = 0; col < 13; col++)
                {

                    if (gameMap[dangqian].map[row, col] != 0)
                        GameMain.spriteBatch.Draw(yuanSu, new Vector2(col * 48f + addsize, row * 48f), Map.mapElement[gameMap[dangqian].map[row, col]].picRectangle, Color.White, 0, Vector2.Zero, .8275f, SpriteEffects.None, 0);

                }
            }
        }
        #endregion

        #region 加载地图
        /// <summary>
        /// Reads "xml/&lt;name&gt;.xml". A line starting with '!' or '！' names the background
        /// image; any other line is comma-separated integers filling one row, so "0,1,0" sets
        /// columns 0 to 2 of the current row.
        /// </summary>
        public static void LoadMap(string mapName)
        {
            // Names already loaded return early, so repeated calls do nothing and Add never sees a
            // duplicate key.
            if (gameMap.ContainsKey(mapName))
            {
                return;
            }
            if (yuanSu == null)
            {
                yuanSu = GameMain.content.Load<Texture2D>(@"Map\yuansu");
            }
            Map map = new Map();

            XDocument xdoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/" + mapName + ".xml"));
            // Takes the text of every grandchild of the root element.
            IEnumerable<string> sel = from nodes in xdoc.Elements().Elements() select nodes.Value;
            int i = 0;
            foreach (string xString in sel)
            {
                string str = xString.Trim();
                // Blank entries are skipped without advancing the row index.
                if (str == "") continue;
                if (str[0] == '!' || str[0] == '！')
                {
                    string picName = str.Substring(1);
                    map.texture2dSurface = GameMain.content.Load<Texture2D>(@"Map\" + picName);
                }
                else
                {
                    string[] s1 = str.Split(',');
                    int j = 0;
                    foreach (string s in s1)
                    {
                        // A non-numeric cell makes int.Parse throw FormatException. More rows or
                        // columns than the map array holds throw IndexOutOfRangeException.
                        map.map[i, j] = int.Parse(s);
                        j++;
                    }
                    i++;
                }

            }
            

            map.jiadmapEs();
         

            // The map is added only after parsing succeeds, so a failed load leaves the name
            // absent.
            gameMap.Add(mapName, map);
        }
        #endregion

        #region 加载包含地图的信息的xml
        /// <summary>
        /// Each entry reads "code,x,y,w,h,flag". For example, "3,0,0,58,58,v10" gives code 3,
        /// rectangle (0,0,58,58), HealthPoint and 10. A flag starting with "i" gives Invincible
        /// with 0, and any other letter keeps HealthPoint with 0. Fewer than six fields, or an
        /// empty sixth field, throws.
        /// </summary>
        public static void Loadyuansu()
        {
            XDocument xdoc = XDocument.Load(Microsoft.Xna.Framework.TitleContainer.OpenStream("xml/dituyuansumiaoshu.xml"));
            IEnumerable<string> sel = from nodes in xdoc.Elements().Elements() select nodes.Value;

            foreach (string a in sel)
            {
                string mapini = a.Trim();
                string[] mapstr = mapini.Split(',');
                int lx = int.Parse(mapstr[0]);
                // When a code repeats, the first entry is kept, so repeated calls never add it
                // twice.
                if (!Map.mapElement.ContainsKey(lx))
                {
                    Rectangle r = new Rectangle(int.Parse(mapstr[1]), int.Parse(mapstr[2]), int.Parse(mapstr[3]), int.Parse(mapstr[4]));
                    string lxu = mapstr[5][0].ToString();
                    int num = 0;
                    HurtType hu = HurtType.HealthPoint;
                    switch (lxu)
                    {
                        case "v":
                            hu = HurtType.HealthPoint;
                            num = int.Parse(mapstr[5].Substring(1));
                            break;
                        case "i":
                            hu = HurtType.Invincible;
                            break;

                    }
                    Map.mapElement.Add(lx, new MapElement(lx, r, hu, num));
                }
            }
        }
        #endregion
    }
}
