/*
 * Runs the reward screen shown after a level. OnLoad loads three five-frame card animations, adds
 * 50 coins and 50 experience, applies at most one level-up, starts music, and picks a reward kind
 * RandKey from 1 to 4. OnUpdate sends a touch on the continue button to tollState and lets the
 * first touch on a card pick it, which calls fanpai once to pay out the reward set by RandKey and
 * suijishu, and then steps that card's frames. OnDraw shows the cards and, through hui, the reward
 * on the picked card.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using tankTest.tank;

namespace tankTest.State
{
    class boardState:IState
    {
        List<Texture2D> silver = new List<Texture2D>();
        List<Texture2D> metal = new List<Texture2D>();
        List<Texture2D> luck = new List<Texture2D>();
        Random ran = new Random();
        /// <summary>
        /// True until a card is picked; clearing it ends card picking, so fanpai runs at most once
        /// per visit and only one of the three card flags is ever set.
        /// </summary>
        bool pitch = true;
        Rectangle silverRect;
        bool silverB=false;
       
        int silverNum = 0;
        SpriteFont depotFont;
        Texture2D go;
        Texture2D jy;
        Rectangle metalRect;
        bool metalB = false;
        Tank stank;
        int metalNum = 0;
        Texture2D tongguan;
        Texture2D xingkong;
        /// <summary>
        /// Reward kind from 1 to 4; fanpai gives coins for 1, experience for 2, a tank for 3 and
        /// nothing for 4.
        /// </summary>
        int RandKey;
        Song beijing;
        Rectangle luckRect;
        bool luckB = false;
        int luckNum = 0;
        /// <summary>
        /// Set when fanpai grants a tank, which makes hui draw that tank instead of a text amount.
        /// </summary>
        bool biaoji;
        int time = 0;
        /// <summary>
        /// Starts as MapManagerState.suji and is replaced by fanpai with the amount paid, which hui
        /// then prints.
        /// </summary>
        int suijishu;
        public void OnLoad()
        {
            suijishu = MapManagerState.suji;
            GameMain.statenum = "";
            GameMain.nowstate = new boardState();
            for (int i = 1; i <= 5; i++)
            {
                 // Frames come from assets 1-5 for silver, 15-19 for metal and 8-12 for luck; each
                 // list index from 0 to 4 is one frame.
                 silver.Add(GameMain.content.Load<Texture2D>("Map/board/"+i.ToString()));
                
            }
            // Card rectangles take the first frame's size and the same spots OnDraw draws at, so
            // touches line up with the cards.
            silverRect = new Rectangle(100, 100, silver[0].Width, silver[0].Height);

            for (int i = 15; i <= 19; i++)
            {
                metal.Add(GameMain.content.Load<Texture2D>("Map/board/"+i.ToString()));
            }
            metalRect = new Rectangle(300, 100,metal[0].Width,metal[0].Height);

            for (int i = 8; i <= 12; i++)
            {
                luck.Add(GameMain.content.Load<Texture2D>("Map/board/" + i.ToString()));
            }
            luckRect = new Rectangle(500, 100, luck[0].Width, luck[0].Height);

            beijing = GameMain.content.Load<Song>("yinxiao/tongguan");

          

            depotFont= GameMain.content.Load<SpriteFont>("Font/shopFont");
            

            //tongguan
            tongguan = GameMain.content.Load<Texture2D>("Map/tongguan/tongguan");
            jy = GameMain.content.Load<Texture2D>("Map/tongguan/jingyan");
            xingkong= GameMain.content.Load<Texture2D>("Map/tongguan/xingkong");

            go = GameMain.content.Load<Texture2D>("Map/tongguan/jixu");

          

            User.user.jinbi += 50;
            User.user.jingyan += 50;
            
            // The threshold uses integer maths: at dengji 2 it is 150. With 140 experience plus 50
            // the user reaches 190, moves to level 3 and keeps 190 - 150 = 40; only one level is
            // gained per load.
            if(User.user.jingyan >= 150 * User.user.dengji / 2)
            {
               
                User.user.dengji ++ ;
                User.user.jingyan -= 150 * (User.user.dengji - 1) / 2;

            }
               
           


            if (GameMain.yinb)
            {
                // Music plays only with GameMain.yinb set; OnExit stops it either way.
                MediaPlayer.Play(beijing);
            }
       

            // The upper bound of Next is exclusive, so this yields 1, 2, 3 or 4.
            RandKey = ran.Next(1, 5);

        }


          public void OnUpdate()
        {



            TouchCollection collection = TouchPanel.GetState();

            foreach (TouchLocation location in collection)
            {
                // Edges count as inside; the box matches where OnDraw draws the go button.
                if (location.Position.X >= 680 && location.Position.X <= go.Width+680 && location.Position.Y >= 390 && location.Position.Y <= 390+go.Height)
                {
                    StateManager.ChangeState(new tollState());
                }
            }



            if (pitch == true)
            {
                // The first touch inside any card wins, and break stops the scan.
                foreach (TouchLocation location in collection)
                {
                    if (silverRect.Contains(new Point((int)location.Position.X, (int)location.Position.Y)))
                    {
                        silverB = true;
                        pitch = false;
                        fanpai();
                        break;
                    }

                    else if (metalRect.Contains(new Point((int)location.Position.X, (int)location.Position.Y)))
                    {
                        metalB = true;
                        pitch = false;
                        fanpai();
                        break;
                    }
                    else if (luckRect.Contains(new Point((int)location.Position.X, (int)location.Position.Y)))
                    {
                        luckB = true;
                        pitch = false;
                        fanpai();
                        break;
                    }
                }
            }
            
            //fanpai
            if (silverB == true)
            {
                // time is set back to 0 at each step, so the frame advances on any update where
                // time + GameMain.Gametime exceeds 1, stopping at frame 4, the last.
                if (time + GameMain.Gametime > 1)
                {
                    if (silverNum < 4)
                    {
                        silverNum++;
                    }

                    time = 0;
                }
               
            }
            else if (metalB == true)
            {
                if (time + GameMain.Gametime > 1)
                {
                    if (metalNum < 4)
                    {
                        metalNum++;
                    }

                    time = 0;
                }
               
 
                    
            }
            else if (luckB == true)
            {
                if (time + GameMain.Gametime > 1)
                {
                    if (luckNum < 4)
                    {
                        luckNum++;
                    }
                    time = 0;
                }
                
                

               

            }
         
        }
        bool LoadAndExit()
        {
     
            return true;
        }
        /// <summary>
        /// Draws the backdrop, each card at its current frame, the banner and the go button, then
        /// hui over whichever card was picked.
        /// </summary>
        public void OnDraw()

        {

            GameMain.spriteBatch.Draw(xingkong, new Vector2(0,0), Color.White);
            GameMain.spriteBatch.Draw(silver[silverNum],new Vector2(100,100),Color.White);
            GameMain.spriteBatch.Draw(metal[metalNum],new Vector2(300,100),Color.White);
            GameMain.spriteBatch.Draw(luck[luckNum], new Vector2(500, 100), Color.White);
            GameMain.spriteBatch.Draw(tongguan, new Vector2(100, 260), Color.White);
            GameMain.spriteBatch.Draw(go, new Vector2(680,390), Color.White);
            if (silverB == true)
            {
                hui(new Vector2(100, 100));
            }
            else if (metalB == true)
            {
               
                hui(new Vector2(300, 100));

            }
            else if (luckB == true)
            {
               
                hui(new Vector2(500, 100));

            }

            
        }

        public void OnExit()
        {
            MediaPlayer.Stop();
        }


        /// <summary>
        /// Maps suijishu into a reward chosen by RandKey. Example: RandKey 1 and suijishu 6 add 200
        /// coins and set suijishu to 200, which hui shows as $200; a suijishu outside the listed
        /// cases adds nothing and stays as it was.
        /// </summary>
        public void fanpai()
        {
            if (RandKey == 1)
            {
                switch (suijishu) {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        User.user.jinbi += 100;
                        suijishu = 100;
                        break;
                    case 5:
                    case 6:
                    case 7:
                        User.user.jinbi += 200;
                        suijishu = 200;
                        break;
                    case 8:
                    case 9:
                        User.user.jinbi += 400;
                        suijishu = 400;
                        break;
                    case 10:
                        User.user.jinbi += 500;
                        suijishu = 500;
                        break;

                }
            }
            else if (RandKey == 2)
            {
                switch (suijishu) {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        User.user.jingyan += 10;
                        suijishu = 10;
                        break;
                    case 5:
                    case 6:
                    case 7:
                        User.user.jingyan += 20;
                        suijishu = 20;
                        break;
                    case 8:
                        User.user.jingyan += 40;
                        suijishu = 40;
                        break;
                    case 9:
                        User.user.jingyan += 50;
                        suijishu = 50;
                        break;

                }
            }
            else if (RandKey == 3)
            {
                // Below 50, a tank is granted only if suijishu is also under the list count and
                // the list holds a tank at index dengji / 5, so levels 0-4 give tank 0, 5-9 give
                // tank 1, and so on.
                if (suijishu < 50)
                {
                    if (suijishu < Tankxinxi.jtankxinxi().Count && User.user.dengji / 5 < Tankxinxi.jtankxinxi().Count)
                    {
                        User.user.ytanke.Add(Tankxinxi.jtankxinxi()[User.user.dengji / 5]);
                        stank = Tankxinxi.jtankxinxi()[User.user.dengji / 5];
                        biaoji = true;
                    }

                }
                else
                {
                    // From 50 up, the tank at index 1 is granted whatever the level.
                    User.user.ytanke.Add(Tankxinxi.jtankxinxi()[1]);
                    stank = Tankxinxi.jtankxinxi()[1];
                    biaoji = true;
                }
            }
         

        
        }
        /// <summary>
        /// Draws the picked card's reward at v: the granted tank if there is one, else a coin
        /// amount 20 pixels lower for RandKey 1, or the experience icon with the amount 30 pixels
        /// lower for RandKey 2, both in yellow at scale 2.5; other cases draw nothing.
        /// </summary>
        public void hui(Vector2 v)
        {
            if (biaoji == true)
            {
                GameMain.spriteBatch.Draw(stank.zhantu,v,Color.White);
                return;
            }
            if (RandKey == 1)
            {
                v.Y += 20;

                GameMain.spriteBatch.DrawString(depotFont, "$" + suijishu.ToString(), v, new Color(255, 255, 0), 0f, Vector2.Zero, 2.5f, SpriteEffects.None, 1);
            }
            else if (RandKey == 2)
            {
                GameMain.spriteBatch.Draw(jy,v,Color.White);
                v.Y += 30;
                GameMain.spriteBatch.DrawString(depotFont, "+"+suijishu.ToString(), v, new Color(255, 255, 0), 0f, Vector2.Zero, 2.5f, SpriteEffects.None, 1);
            }
        }
    }
}
