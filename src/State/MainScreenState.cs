/*
 * Runs the base screen: a background with four building buttons, drifting building name labels, an
 * animated start button and animated river and fountain sprites. OnLoad loads every texture and
 * the song, and OnUpdate advances the animation timers with GameMain.Gametime before testing each
 * touch point against the buttons. A tap on a button asks StateManager to switch to the matching
 * screen. OnDraw draws everything from the frame indexes OnUpdate keeps, and OnExit stops the
 * music.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using tankTest;
using tankTest.tank;
using tankTest.User;

using System.Collections.Generic;


namespace tankTest.State
{
    /// <summary>
    /// 主界面
    /// </summary>
    class MainScreenState:IState
    {
        private  Texture2D mainchangjing;
        private  Song yinyue;
        List<buttonNode> nodes = new List<buttonNode>();
        functionButtonNode startNode;
        /// <summary>
        /// startnum picks the start button frame, 2 to 5; startLastTime collects GameMain.Gametime
        /// until it passes startIntervalTime.
        /// </summary>
        private int startnum = 2,startLastTime=0,startIntervalTime=60;
        List<unstabletextNode> textNodes = new List<unstabletextNode>();
        /// <summary>
        /// These are frame indexes into river (four frames) and fountain (three), both stepped by
        /// the one RFtime timer.
        /// </summary>
        private int riverNum = 0, fountainNum = 0, RFtime = 0;
        private List<Texture2D> river = new List<Texture2D>();
        private List<Texture2D> fountain = new List<Texture2D>();
        public void OnLoad()
        {
            GameMain.statenum = "menu";
            

          
            // nowstate gets a fresh MainScreenState rather than this instance, so the fields
            // loaded below belong only to this one.
            GameMain.nowstate = new MainScreenState();
            Tankxinxi.jtankxinxi();
            user.jiazai();
            Texture2D jd = GameMain.content.Load<Texture2D>("jidi\\buildingName\\shop");
            // Building name labels that drift a few pixels around these positions, 0.5 per update.
            textNodes.Add(new unstabletextNode( jd,  new Vector2(105, 155),0.5f));
            jd= GameMain.content.Load<Texture2D>("jidi\\buildingName\\depot");
            textNodes.Add(new unstabletextNode(jd, new Vector2(580, 260), 0.5f));
             jd = GameMain.content.Load<Texture2D>("jidi\\buildingName\\menu");
            textNodes.Add(new unstabletextNode(jd, new Vector2(380, 140), 0.5f));

            mainchangjing = GameMain.content.Load<Texture2D>("jidi\\zhujidi");
            Texture2D tex1 = GameMain.content.Load<Texture2D>("Nodes\\ui[1]-5061");
            // Taps register in a half-size rectangle offset from where the image is drawn;
            // depotcenter below is set up the same way.
            nodes.Add(new functionButtonNode(GameMain.content, null, tex1,
               new Vector2(340, 150),0, new Rectangle(400, 180, tex1.Width / 2, tex1.Height / 2),"menucenter"));

            Texture2D tex2 = GameMain.content.Load<Texture2D>("Nodes\\ui[1]-5011");
            nodes.Add(new functionButtonNode(GameMain.content, null, tex2,
               new Vector2(210, 79),0, new Rectangle(210, 79, tex2.Width, tex2.Height), "preservecenter"));

            Texture2D tex3 = GameMain.content.Load<Texture2D>("Nodes\\ui[1]-4981");
            nodes.Add(new functionButtonNode(GameMain.content, null, tex3,
               new Vector2(105, 165), 0, new Rectangle(105, 165, tex3.Width, tex3.Height), "shopcenter"));
            Texture2D tex4 = GameMain.content.Load<Texture2D>("Nodes\\ui[1]-5121");
            nodes.Add(new functionButtonNode(GameMain.content, null, tex4,
               new Vector2(550, 270), 0, new Rectangle(600, 320, tex4.Width/2, tex4.Height/2), "depotcenter"));
            // Both textures are the first start frame; OnUpdate replaces showTexture with the
            // current frame, and taps register in a 100 by 100 square at the draw position.
            startNode = new functionButtonNode(GameMain.content, loadStart(2), loadStart(2),
                new Vector2(700, 380), 0, new Rectangle(700,380 ,100 , 100), "start");
                
            //音乐
            yinyue = GameMain.content.Load<Song>("jidi\\MainScreenSound");


            // Music starts only while the global sound flag yinb is on; OnUpdate restarts it
            // whenever it is not playing, so the song loops.
            if (GameMain.yinb)
            {
                MediaPlayer.Play(yinyue);
            }

            for(int i=1;i<=4;i++)
            {
                river.Add(GameMain.content.Load<Texture2D>("jidi\\river\\"+i.ToString()));
            }
            for(int i=1;i<=3;i++)
            {
                fountain.Add(GameMain.content.Load<Texture2D>("jidi\\fountain\\"+i.ToString()));
            }
            
        }
        
        public void OnUpdate()
        {
            if (MediaPlayer.State != MediaState.Playing&&GameMain.yinb)
            {

                MediaPlayer.Play(yinyue);
            }
            
            TouchCollection touch = TouchPanel.GetState();
            //开始按钮动态化
            startLastTime +=GameMain.Gametime;
            // With startIntervalTime 60, frames run 2, 3, 4, 5 and then back to 2, each shown for
            // just over 60 time units.
            if (startLastTime > startIntervalTime)
            {
                if (startnum < 5)
                {
                    startnum++;
                }
                else
                {
                    startnum = 2;
                }
                startLastTime = 0;
            }
            RFtime += GameMain.Gametime;
            // Steps once the shared timer passes 150; the river runs through its four frames and
            // the fountain through its three.
            if(RFtime>150)
            {
                if (riverNum < 3)
                {
                    riverNum++;
                }
                else{
                    riverNum=0;
                }
                if (fountainNum < 2)
                {
                    fountainNum++;
                }
                else
                {
                    fountainNum = 0;
                }
                RFtime = 0;
            }
            // loadStart calls Content.Load on every update; ContentManager hands back the already
            // loaded asset for a repeated name.
            startNode.showTexture=loadStart(startnum);
            
            //检测类
            foreach(TouchLocation location in touch)
            {
                // Every touch point is tested against the start button and then against each
                // building; a Click or Drag on start switches to tollState.
                Motion mo=startNode.whetherClick(location);
                switch (mo)
                {
                    case Motion.Click :; StateManager.ChangeState(new tollState());break;
                    case Motion.Drag: StateManager.ChangeState(new tollState()); break;
                    case Motion.Stop :break;
               }
                foreach (functionButtonNode node in nodes)
                {
                     Motion motion = node.whetherClick(location);
                    switch (motion)
                    {
                        case Motion.Click:
                        case Motion.Drag:
                            {
                                // Buttons are matched by their function tag; preservecenter is
                                // recognised but changes nothing.
                                switch (node.GetFunction())
                                {
                                    
                                    case "preservecenter": break;
                                    case "shopcenter": StateManager.ChangeState(new SellCenterState()); break;
                                    case "depotcenter": StateManager.ChangeState(new depotState()); break;
                                    case "menucenter": StateManager.ChangeState(new MenuState()); break;
                                }
                                break;
                            }
                        case Motion.Stop: break;
                 }
               
       
               }
            }
            // Labels drift on every update, whatever the touch input.
            foreach(unstabletextNode node in textNodes)
            {
                node.unstableTexure();
            }
        }
        private Texture2D loadStart(int num)
        {
           return GameMain.content.Load<Texture2D>("jidi\\start\\start"+num.ToString());
        }
        private bool LoadAndExit()
        {

            return true;
        }
        public void OnDraw()
        {
            // The background is drawn first, stretched to 800 by 600.
            GameMain.spriteBatch.Draw(mainchangjing, new Rectangle(0, 0, 800, 600), Color.White);
            foreach (buttonNode node in nodes)
            {
               
                node.Draw(GameMain.spriteBatch,Color.White,SpriteEffects.None,1.0f);
            }
           
            foreach (unstabletextNode node in textNodes)
            {
                node.Draw();
            }
           
            GameMain.spriteBatch.Draw(startNode.showTexture, startNode.Position, Color.White);
            // River and fountain use the frame indexes advanced in OnUpdate and are drawn slightly
            // scaled down at fixed spots.
            GameMain.spriteBatch.Draw(river[riverNum], new   Vector2(500, 80), null, Color.White, 0f, Vector2.Zero,
                    0.95f, SpriteEffects.None, 1f);
            GameMain.spriteBatch.Draw(fountain[fountainNum], new Vector2(290, 305), null, Color.White, 0f, Vector2.Zero,
                    0.85f, SpriteEffects.None, 1f);
            
           
           
        }
        public void OnExit()
        {

            // Stops the song started in OnLoad or restarted in OnUpdate.
            MediaPlayer.Stop();
        }
    }

}
