/*
 * Runs the tank garage screen: the owned tanks appear as a carousel with the displayed tank in the
 * center, and the player can swipe between them, equip the displayed tank or sell it for half its
 * price. OnLoad loads assets, points tanks.listTank at the user's owned list, resets the layout
 * and builds three buttons. Each OnUpdate passes touches to the buttons and to UpNextTank, which
 * moves the positions and scales kept in static fields of tanks, and advances any rising popup
 * message. OnDraw reads those same static fields, nowTankNum and the user's data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using tankTest.State;

namespace tankTest.State
{
    /// <summary>
    /// Implements IState so StateManager can call OnLoad, OnUpdate, OnDraw and OnExit on it.
    /// </summary>
    class depotState : IState
    {

        SpriteFont depotFont;

        /// <summary>
        /// X of the touch at the previous Moved event of a drag; each move changes the side tanks'
        /// scales by the distance from this X and then stores the new X.
        /// </summary>
        int Tposition;

        /// <summary>
        /// 坦克选择界面背景
        /// </summary>
       Texture2D back;

       /// <summary>
       /// yzb is shown after DEFINITE, ydzcl after a sale, and lytl when a sale is refused because
       /// only one tank is owned.
       /// </summary>
       Texture2D yzb;

        Texture2D ydzcl;

        Texture2D lytl;

        /// <summary>
        /// Start points of the three popups; they also serve as reset values, because OnUpdate puts
        /// each popup back to Y 210 when its rise ends.
        /// </summary>
        Vector2 yzbzb = new Vector2(255,210);

        Vector2 ydzzb = new Vector2(255,210);

       Vector2 lyyzb = new Vector2(205,210);

        /// <summary>
        /// Set to start a popup; OnUpdate clears it once the popup has risen to Y 10.
        /// </summary>
        bool yzbbj = false;

        bool ydzbj = false;

        bool lyylt = false;

        Texture2D dzcl1;

        Texture2D dzcl2;

        /// <summary>
        /// Played only when GameMain.yinb is true: anjia on a refused sale, chenggong on a sale,
        /// zbcg on equipping.
        /// </summary>
        SoundEffect anjia;

        SoundEffect chenggong;

        SoundEffect zbcg;
        

        /// <summary>
        /// 当前出战坦克在集合中的下标
        /// </summary>
         int nowTankNum = 0;

        /// <summary>
        /// 显示坦克的区域
        /// </summary>
         Rectangle rectShowTank = new Rectangle(0, 50, 800, 350);

        /// <summary>
        /// 显示坦克的中心
        /// </summary>
         Rectangle rectTank = new Rectangle(350, 100, 100, 100);

         /// <summary>
         /// Built in OnLoad; OnUpdate dispatches clicks by each button's function string: BACK,
         /// DEFINITE or dzcl.
         /// </summary>
         List<functionButtonNode> nodes = new List<functionButtonNode>();

         /// <summary>
         /// 坦克选择标志
         /// </summary>
         bool drag = false;

         /// <summary>
         /// Set on every press and cleared after the first tank switch of that drag.
         /// </summary>
         bool changeTank = true;

         /// <summary>
         /// Offset from the touch X to the center tank's X at press time, so the tank keeps its
         /// grip point while dragged: pressing at 400 with the tank at 300 gives -100.
         /// </summary>
         int length;

         Texture2D dangqianTank;

        /// <summary>
        /// tanks.loadTank must run before any OnDraw indexes tanks.listTank, and initial and
        /// initialD reset static layout values that persist in tanks between visits.
        /// </summary>
        public void OnLoad()
        {
            GameMain.statenum = "";
            GameMain.nowstate = new depotState();
            dangqianTank = GameMain.content.Load<Texture2D>("Nodes\\shop\\dangqian");
            yzb = GameMain.content.Load<Texture2D>("jidi\\yizhuangbei");
            ydzcl = GameMain.content.Load<Texture2D>("jidi\\yidazhe");
            lytl = GameMain.content.Load<Texture2D>("jidi\\zhishaoyiliang");
            anjia = GameMain.content.Load<SoundEffect>("yinxiao\\anjianwuxiao");
            chenggong = GameMain.content.Load<SoundEffect>("yinxiao\\jiaoyichenggong");
            zbcg = GameMain.content.Load<SoundEffect>("yinxiao\\zhuangbeichenggong");
            depotFont = GameMain.content.Load<SpriteFont>("Font\\shopFont");
            rectShowTank = new Rectangle(0, 50, 800, 350);
            rectTank = new Rectangle(350, 100, 100, 100);
            back = GameMain.content.Load<Texture2D>("Nodes\\depot\\back1");
            // Makes tanks.listTank the same list object as user.ytanke, so selling a tank in
            // OnUpdate also shrinks the carousel list.
            tanks.loadTank();
            initialD();
            initial();
            Texture2D backOne = GameMain.content.Load<Texture2D>("Nodes\\depot\\backOne");
            Texture2D definiteOne = GameMain.content.Load<Texture2D>(@"Nodes\depot\definiteOne");
            Texture2D backTwo = GameMain.content.Load<Texture2D>("Nodes\\depot\\backTwo");
            Texture2D definiteTwo = GameMain.content.Load<Texture2D>(@"Nodes\depot\definiteTwo");
            dzcl1 = GameMain.content.Load<Texture2D>(@"jidi\dazhechuli1");
            dzcl2 = GameMain.content.Load<Texture2D>(@"jidi\dazhechuli2");
            // Each hit rectangle starts at the button's draw position; DEFINITE's size is taken
            // from backOne and dzcl's width and height from dzcl1 and dzcl2.
            nodes.Add(new functionButtonNode(GameMain.content, backOne, backTwo, new Vector2(100, 360), 0, new Rectangle(100, 360, backOne.Width, backOne.Height), "BACK"));
            nodes.Add(new functionButtonNode(GameMain.content, definiteOne, definiteTwo, new Vector2(500, 360), 0, new Rectangle(500, 360, backOne.Width, backOne.Height), "DEFINITE"));
            nodes.Add(new functionButtonNode(GameMain.content, dzcl1, dzcl2, new Vector2(600, 10), 0, new Rectangle(600, 10, dzcl1.Width, dzcl2.Height), "dzcl"));
        }

        /// <summary>
        /// 切换当前坦克和左右坦克
        /// </summary>
        /// <param name="touchlocation"></param>
        private void UpNextTank(TouchLocation touchlocation)
        {
            // Touches outside the 800 by 350 strip starting at Y 50 are ignored, releases
            // included.
            if (rectShowTank.Contains(new Point((int)touchlocation.Position.X, (int)touchlocation.Position.Y)))
            {
                
                // A press records the grip offset and start X, and allows one tank switch again.
                if (touchlocation.State == TouchLocationState.Pressed)
                {
                    drag = true;
                    changeTank = true;
                    length = (int)tanks.nowTankP.X - (int)touchlocation.Position.X;
                    Tposition =(int)touchlocation.Position.X;
                }
                if (touchlocation.State == TouchLocationState.Moved)
                {
                    // changeTank goes false after one switch, so a single drag can advance at most
                    // one tank until the next press.
                    if (drag&&changeTank)
                    {
                        float Tjuli = 0;
                        // Moving left from X 400 to 360 gives Tjuli 40, so the left tank's scale
                        // drops by 0.1 and the right's rises by 0.1; the center scale moves by
                        // (nowTankP.X - 300) * 0.0001, which is zero while the tank is still at
                        // its home X of 300.
                        if(Tposition>(int)touchlocation.Position.X)
                        {
                            Tjuli = Tposition-(int)touchlocation.Position.X;
                            tanks.upDirenlarge -= Tjuli / 400;
                            tanks.nextDirenlarge += Tjuli / 400;
                            tanks.nowDirenlarge += (tanks.nowTankP.X - 300) * 0.0001f;
                            Tposition = (int)touchlocation.Position.X;
                        }
                        // Rightward moves mirror the leftward case: the left tank grows and the
                        // right tank shrinks.
                        if (Tposition < (int)touchlocation.Position.X)
                        {
                            Tjuli = (int)touchlocation.Position.X - Tposition;
                            tanks.upDirenlarge += Tjuli / 400;
                            tanks.nextDirenlarge -= Tjuli / 400;
                            tanks.nowDirenlarge -= (tanks.nowTankP.X - 300) * 0.0001f;
                            Tposition = (int)touchlocation.Position.X;
                        }
                        // All three tanks follow the finger at 300 pixel spacing, matching the
                        // layout set by initial.
                        tanks.nowTankP.X = touchlocation.Position.X+length;
                        tanks.nextTankP.X = touchlocation.Position.X + length + 300;
                        tanks.upTankP.X = touchlocation.Position.X + length - 300;

                        // rectTank spans X 350 to 450, so the right tank (center X plus 300)
                        // overlaps it once the center tank is dragged left of X 150, and the left
                        // tank (center X minus 300) once the center passes X 550.
                        if (tanks.NextTankRect.Intersects(rectTank))
                        {
                            // A step past the last tank is undone, so at the end of the list the
                            // layout resets with the same tank still in the center.
                            nowTankNum++;
                            if (nowTankNum >= tanks.listTank.Count)
                            {
                                nowTankNum--;
                            }
                           
                            changeTank = false;
                            // The layout snaps home around the new center tank while the finger is
                            // still down; later moves in this drag are skipped because changeTank
                            // is now false.
                            initial();
                            initialD();
                        }
                        if (tanks.UpTankRect.Intersects(rectTank))
                        {
                            // Same clamp at index 0.
                            nowTankNum--;
                            if (nowTankNum < 0)
                            {
                                nowTankNum++;
                            }
                            changeTank = false;
                            initial();
                            initialD();

                        }
                    }
                }

                // A release inside the strip restores positions and scales, so a drag that fell
                // short of a switch returns the same tank to the middle.
                if (touchlocation.State == TouchLocationState.Released)
                {
                    initial();
                    initialD();
                }

            }
        }

        /// <summary>
        /// Each touch is tested against every button, and UpNextTank is called inside that loop, so
        /// it receives the same touch once per button.
        /// </summary>
        public void OnUpdate()
        {
            TouchCollection touchLocations = TouchPanel.GetState();
            foreach (TouchLocation touchlocation in touchLocations)
            {
               
                foreach (functionButtonNode n in nodes)
                {
                    Motion state = n.whetherClick(touchlocation);
                    switch (state)
                    {
                        case Motion.Click:
                            switch (n.GetFunction())
                            {
                                case "BACK":
                                    StateManager.ChangeState(new MainScreenState());
                                    break;
                                case "DEFINITE":
                                    // Equips the displayed tank by storing its Clone in
                                    // user.chuzhan; StateManager writes the profile through baocun
                                    // after the next state has loaded.
                                    tankTest.User.user.chuzhan = tanks.listTank[nowTankNum].Clone();
                                    yzbbj = true;
                                        if (GameMain.yinb == true)
                                        {
                                            zbcg.Play();
                                        }
                                    break;
                                case "dzcl":
                                  // A sale needs at least two owned tanks; otherwise only the
                                  // refusal popup and sound run.
                                  if(tankTest.User.user.ytanke.Count>1)
                                     {
                                            ydzbj = true;
                                            // zcchaitan records whether the tank being sold has
                                            // the equipped tank's name, since the equipped tank
                                            // must then be replaced after the removal.
                                            bool zcchaitan = false;
                                            if (tankTest.User.user.chuzhan.tankName == tanks.listTank[nowTankNum].tankName)
                                                zcchaitan = true;
                                            // Pays half the price with integer division: a price
                                            // of 1501 pays 750.
                                            tankTest.User.user.jinbi += (tanks.listTank[nowTankNum].jiage) / 2;
                                            tankTest.User.user.ytanke.Remove(tanks.listTank[nowTankNum]);
                                            // Because listTank is the same list, selling the last
                                            // entry leaves nowTankNum equal to Count; stepping
                                            // back keeps it valid, so selling index 2 of 3 moves
                                            // the view to index 1.
                                            if (tankTest.User.user.ytanke.Count == nowTankNum)
                                                nowTankNum--;
        
                                          // The equipped tank becomes the one now displayed.
                                          if (zcchaitan)
                                            tankTest.User.user.chuzhan = tanks.listTank[nowTankNum].Clone();
                                         if (GameMain.yinb == true)
                                            {
                                                chenggong.Play();
                                            }
                                      }
                                  else
                                      {
                                          lyylt = true;
                                          if (GameMain.yinb == true)
                                          {
                                              anjia.Play();
                                          }
                                      }
                                    break;
                            }
                         
                            break;
                        case Motion.Drag:
                            break;
                        case Motion.Stop:
                            break;

                    }


                    UpNextTank(touchlocation);
                }
            }

            // Each popup rises 5 pixels per update from Y 210 and is hidden at Y 10, which takes
            // 40 updates, then goes back to its start for the next use.
            if (yzbbj)
            {
                yzbzb.Y -= 5;
                if (yzbzb.Y <= 10)
                {
                    yzbzb.Y = 210;
                    yzbbj = false;
                }
            }
            if (ydzbj)
            {
                ydzzb.Y -= 5;
                if (ydzzb.Y <= 10)
                {
                    ydzzb.Y = 210;
                    ydzbj = false;
                }
            }
            if (lyylt)
            {
                lyyzb.Y -= 5;
                if (lyyzb.Y <= 10)
                {
                    lyyzb.Y = 210;
                    lyylt = false;
                }
            }
        }

        /// <summary>
        /// Home layout: left tank at X 0, center at 300, right at 600, all at Y 100; the drag
        /// offsets and overlap tests in UpNextTank assume this 300 pixel spacing.
        /// </summary>
        private void initial()
        {
            tanks.nowTankP = new Vector2(300, 100);
            tanks.nextTankP = new Vector2(600, 100);
            tanks.upTankP = new Vector2(0, 100);
        }

        /// <summary>
        /// Home scales: both neighbors at 1 and the center tank at 1.5.
        /// </summary>
        private void initialD()
        {
            tanks.upDirenlarge = 1;
            tanks.nextDirenlarge = 1;
            tanks.nowDirenlarge = 1.5f;
        }

        /// <summary>
        /// Neighbors are drawn only if they exist, so index 0 has no left tank and the last index
        /// has no right tank.
        /// </summary>
        public void OnDraw()
        {
            GameMain.spriteBatch.Draw(back, Vector2.Zero, Color.White);

            foreach (functionButtonNode n in nodes)
            {
                n.Draw(GameMain.spriteBatch, Color.White, SpriteEffects.None, 1.0f);
            }

            GameMain.spriteBatch.Draw(tanks.listTank[nowTankNum].zhantu, tanks.nowTankP, null, Color.White, 0, Vector2.Zero, tanks.nowDirenlarge, SpriteEffects.None, 1.0f);
            if (nowTankNum < tanks.listTank.Count-1)
            {
                GameMain.spriteBatch.Draw(tanks.listTank[nowTankNum + 1].zhantu, tanks.nextTankP, null, Color.White, 0, Vector2.Zero, tanks.nextDirenlarge, SpriteEffects.None, 1.0f);
            }
           
            if (nowTankNum > 0)
            {
                GameMain.spriteBatch.Draw(tanks.listTank[nowTankNum - 1].zhantu, tanks.upTankP, null, Color.White, 0, Vector2.Zero, tanks.upDirenlarge, SpriteEffects.None, 1.0f);
            }
            // Text and popups are drawn after the tanks.
            DrawTankString(nowTankNum);
            if (yzbbj)
            {
                GameMain.spriteBatch.Draw(yzb,yzbzb,Color.White);
            }
            if (ydzbj)
            {
                GameMain.spriteBatch.Draw(ydzcl, ydzzb, Color.White);
            }
            if (lyylt)
            {
                GameMain.spriteBatch.Draw(lytl, lyyzb, Color.White);
            }
        }

        /// <summary>
        /// Draws the equipped tank's name, the name and stats of the tank at index i, and the coin
        /// count; i must be a valid index into tanks.listTank and user.chuzhan must be set.
        /// </summary>
        private void DrawTankString(int i)
        {
            GameMain.spriteBatch.Draw(dangqianTank, new Vector2(20, 10), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1.0f);
     
            GameMain.spriteBatch.DrawString(depotFont, tankTest.User.user.chuzhan.tankName, new Vector2(200, 10), Color.Red, 0, Vector2.Zero, 3, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].tankName, new Vector2(400, 40), Color.Red, 0, Vector2.Zero, 3, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].gongji.ToString(), new Vector2(250, 85), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].hp.ToString(), new Vector2(200, 135), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].ap.ToString(), new Vector2(150,185), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].aphf.ToString(), new Vector2(250, 235), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tanks.listTank[i].sudu.ToString(), new Vector2(250,285), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            GameMain.spriteBatch.DrawString(depotFont, tankTest.User.user.jinbi.ToString(), new Vector2(407, 380), new Color(255, 255, 0), 0, Vector2.Zero, 2, SpriteEffects.None, 1.0f);
            jieshaoNode.Draw(new Vector2(300,60), new Vector2(160, 100), new Vector2(110, 150), new Vector2(60, 200), new Vector2(100, 250), new Vector2(150, 300), new Vector2(300, 400));
        }
       
        /// <summary>
        /// StateManager calls this before switching away; nothing is released here.
        /// </summary>
        public void OnExit()
        {
            
        }
    }
}
