/*
 * Runs the tank shop screen. OnLoad loads the font, textures, sounds, the tank list from Tankxinxi
 * and four touch buttons tagged UP, NEXT, BACK and DEFINITE. OnUpdate slides the shop panel down,
 * then routes each touch to the buttons to move the shared index nowTankNum, return to the main
 * screen, or buy the selected tank out of User.user.jinbi. OnDraw reads the same index to show the
 * current tank, its neighbours and its stats, plus a rising success or short-of-coins banner while
 * that banner's flag is set.
 */
using tankTest.tank;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace tankTest.State
{
    class SellCenterState:IState
    {
        SpriteFont shopFont;
        Texture2D backdrop,jinbibuzu,goumaicg;
        List<functionButtonNode> nodes = new List<functionButtonNode>();
         /// <summary>
         /// Banner flags set by a failed or a successful purchase; each stays true until its banner
         /// has risen to the top and OnUpdate clears it.
         /// </summary>
         bool jib = false;
         bool cg = false;

        Texture2D shopTexture;
        Vector2 shopP;
        List<Tank> listTank;

        Vector2 nowTankP;
        Vector2 nextTankP;
        Vector2 upTankP;

        /// <summary>
        /// Banner positions; both start at Y 210 and are put back there when their banner finishes,
        /// so the next purchase starts the banner from the same spot.
        /// </summary>
        Vector2 jbwz = new Vector2(205, 210);
        Vector2 cgwz = new Vector2(220, 210);

        /// <summary>
        /// Index into listTank of the shown tank, held between 0 and Count - 1 by the UP and NEXT
        /// handlers.
        /// </summary>
        int nowTankNum = 0;

        /// <summary>
        /// Stays false until the panel has finished sliding in, so tanks and stats are not drawn
        /// over a moving panel.
        /// </summary>
        bool TankShow = false;
        SoundEffect anjian;
        SoundEffect jycg;
        public void OnLoad()
        {
            

            // Clears GameMain.statenum and stores a fresh SellCenterState, not this loaded
            // instance, in GameMain.nowstate.
            GameMain.statenum = "";
            GameMain.nowstate = new SellCenterState();

            //字体加载
            shopFont = GameMain.content.Load<SpriteFont>("Font/shopFont");


            //贴图加载
            backdrop = GameMain.content.Load<Texture2D>("jidi/zhujidi");
            shopTexture = GameMain.content.Load<Texture2D>("Nodes/shop/shop5");

            Texture2D up = GameMain.content.Load<Texture2D>("Nodes/shop/up");
            Texture2D next= GameMain.content.Load<Texture2D>("Nodes/shop/next");
            Texture2D back = GameMain.content.Load<Texture2D>("Nodes/shop/back");
            Texture2D definite= GameMain.content.Load<Texture2D>("Nodes/shop/definite");

            jinbibuzu = GameMain.content.Load<Texture2D>("jidi/jinbibuzu");
            goumaicg = GameMain.content.Load<Texture2D>("jidi/goumaichenggong");

            //音效加载
            anjian = GameMain.content.Load<SoundEffect>("yinxiao/anjianwuxiao");
            jycg = GameMain.content.Load<SoundEffect>("yinxiao/jiaoyichenggong");

            //获得坦克信息
            listTank = Tankxinxi.jtankxinxi();

            //加载按钮
            nodes.Add(new functionButtonNode(GameMain.content, null, up, new Vector2(191, 23), 0, new Rectangle(191,23,up.Width,up.Height) , "UP"));
            nodes.Add(new functionButtonNode(GameMain.content, null, next, new Vector2(564, 23), 0, new Rectangle(564, 23, next.Width,next.Height),"NEXT"));
            // The hit rectangle here starts at (135, 405), not at the draw position (166, 389), so
            // the touch area of BACK is offset from its sprite; DEFINITE below is offset in the
            // same way.
            nodes.Add(new functionButtonNode(GameMain.content, null, back, new Vector2(166, 389), 0, new Rectangle(135, 405, back.Width, back.Height), "BACK"));
            nodes.Add(new functionButtonNode(GameMain.content, null, definite, new Vector2(535, 390), 0, new Rectangle(550, 405, definite.Width, definite.Height), "DEFINITE"));


            // The panel starts fully above the screen. For a 400-pixel texture it goes -400, -370
            // and so on to -40, then one more step to -10, where the Y < -20 test fails and the
            // tanks appear.
            shopP = new Vector2(50, -shopTexture.Height);
            nowTankP = new Vector2(311, 23);
            upTankP = new Vector2(241, 53);
            nextTankP = new Vector2(464, 23);
        }

        public void OnUpdate()
        {
            //第一次加载才会调用
            if (shopP.Y < -20)
            {
                shopP.Y += 30;
            }
            else
            {
                TankShow = true;
            }
            

            //遍历所有触控
            TouchCollection tc = TouchPanel.GetState();
            // Every touch is checked against every button, so two fingers can fire two actions in
            // one frame.
            foreach (var t in tc)
            {
                //遍历所有按钮
                foreach (var n in nodes)
                {
                    // Only a Click acts; any other Motion falls through.
                    switch (n.whetherClick(t))
                    {
                        case Motion.Click:
                            switch (n.GetFunction())
                            {

                                case "UP":
                                    // A step below 0 is undone at once, so UP at the first tank
                                    // does nothing.
                                    nowTankNum--;
                                    if (nowTankNum < 0)
                                    {
                                        nowTankNum++;
                                    };

                                    break;
                                case "NEXT":
                                    nowTankNum++;
                                    // The same undo keeps the index at Count - 1 when NEXT is
                                    // pressed at the last tank.
                                    if (nowTankNum > listTank.Count - 1)
                                    {
                                        nowTankNum--;
                                    };
                                    break;
                                case "BACK":
                                    StateManager.ChangeState(new MainScreenState());
                                    break;
                                case "DEFINITE":
                                    // Equal coins are enough: with 500 coins and a price of 500
                                    // the tank is bought and 0 coins remain.
                                    if (User.user.jinbi >= listTank[nowTankNum].jiage)
                                    {
                                        User.user.ytanke.Add(listTank[nowTankNum]);
                                        User.user.jinbi -= listTank[nowTankNum].jiage;
                                        //购买成功		
                                        cg = true;
                                        // Sounds play only when GameMain.yinb is true.
                                        if (GameMain.yinb)
                                        {
                                            jycg.Play();
                                        }
                                       
                                       
                                    }
                                    else
                                    {
                                        //购买失败
                                        jib = true;
                                        if (GameMain.yinb)
                                        {
                                            anjian.Play();
                                        }
                                        

                                    }
                                    break;
                            }
                            break;
                    }
                }

               
            }
            // Each frame the banner rises 3 pixels; from 210 it passes 12 and reaches 9 on the
            // 67th frame, when it resets and hides.
            if (jib)
            {
                jbwz.Y -= 3;
                if (jbwz.Y <= 10)
                {
                    jbwz.Y = 210;
                    jib = false;
                }
            }
            if (cg)
            {
                cgwz.Y -= 3;
                if (cgwz.Y <= 10)
                {
                    cgwz.Y = 210;
                    cg = false;
                }
            }
        }

        public void OnDraw()
        {            
            //绘制背景
            GameMain.spriteBatch.Draw(backdrop, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1, SpriteEffects.None, 1);

            //绘制土黄色背景
            GameMain.spriteBatch.Draw(shopTexture, shopP, null, Color.White, 0f, Vector2.Zero, 1, SpriteEffects.None, 1);

            // The current tank is drawn at half scale; the previous and next tanks are drawn at
            // quarter scale only when they exist.
            if (TankShow)
            {
                //绘制现在坦克
                GameMain.spriteBatch.Draw(listTank[nowTankNum].zhantu, nowTankP, null, Color.White, 0f, Vector2.Zero, 0.5f, SpriteEffects.None, 1);
                //下一个坦克
                if (nowTankNum < listTank.Count - 1)
                {
                    GameMain.spriteBatch.Draw(listTank[nowTankNum + 1].zhantu, nextTankP, null, Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 1);
                }
                //上一个坦克
                if (nowTankNum > 0)
                {
                    GameMain.spriteBatch.Draw(listTank[nowTankNum - 1].zhantu, upTankP, null, Color.White, 0f, Vector2.Zero, 0.25f, SpriteEffects.None, 1);

                }

                //打印坦克属性
                DrawTankString(nowTankNum);
            }

            //绘制按钮
            foreach (var n in nodes)
            {
                n.Draw(GameMain.spriteBatch,Color.White,SpriteEffects.None,1);
            }
        }

        /// <summary>
        /// Draws the selected tank's name, stats and price and the user's coin total at fixed spots
        /// at scale 2, reading nowTankNum directly, then the labels and any banner.
        /// </summary>
        void DrawTankString(int i)
        {
            //名字
            GameMain.spriteBatch.DrawString(shopFont, listTank[nowTankNum].tankName, new Vector2(240, 140), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //攻击数值
            GameMain.spriteBatch.DrawString(shopFont,listTank[nowTankNum].gongji.ToString(), new Vector2(240, 190),Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //防御数值
            GameMain.spriteBatch.DrawString(shopFont, listTank[nowTankNum].hp.ToString(), new Vector2(240, 240), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);
           
            //穿甲伤害
            GameMain.spriteBatch.DrawString(shopFont, listTank[nowTankNum].ap.ToString(), new Vector2(460, 140), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //破坏墙壁伤害
            GameMain.spriteBatch.DrawString(shopFont, listTank[nowTankNum].aphf.ToString(), new Vector2(460, 190), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //速度
            GameMain.spriteBatch.DrawString(shopFont, listTank[nowTankNum].sudu.ToString(), new Vector2(460, 240), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //报价
            GameMain.spriteBatch.DrawString(shopFont, "$" + listTank[nowTankNum].jiage.ToString(), new Vector2(340, 285), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            //背包金币
            GameMain.spriteBatch.DrawString(shopFont, User.user.jinbi.ToString(), new Vector2(390, 340), Color.BurlyWood, 0f, Vector2.Zero, 2, SpriteEffects.None, 1);

            // The seven positions each lie left of one of the six stat values or the coin total
            // drawn above, in the same order.
            jieshaoNode.Draw(new Vector2(160, 150), new Vector2(160, 200), new Vector2(160, 250), new Vector2(370, 150), new Vector2(340, 200), new Vector2(370, 250),new Vector2(324, 359));
         
            // Banners are drawn after the stats so they sit on top.
            if (jib == true)
            {
                GameMain.spriteBatch.Draw(jinbibuzu, jbwz, Color.White);

            }
            if (cg == true)
            {
                GameMain.spriteBatch.Draw(goumaicg, cgwz, Color.White);
            }
        }

        /// <summary>
        /// Nothing loaded here is released on exit.
        /// </summary>
        public void OnExit()
        {
        }
    }
}
