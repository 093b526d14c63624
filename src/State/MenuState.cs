/*
 * Shows the options menu: four tap areas for about, quit, sound and back, each with a drifting
 * label, plus a sound label whose image follows the global sound flag. OnLoad loads the images and
 * builds the buttons. OnUpdate acts on clicks by their function tag, moves the labels and
 * refreshes the sound label. OnDraw renders the background, the buttons and the labels.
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

using System.Collections.Generic;


namespace tankTest.State
{
    /// <summary>
    /// 菜单界面
    /// </summary>
    class MenuState:IState
    {
        
        private Texture2D backTexture;
        List<functionButtonNode> nodes = new List<functionButtonNode>();
        List<unstabletextNode> textNodes = new List<unstabletextNode>();
        /// <summary>
        /// These are the sound label images; OnUpdate shows off while GameMain.yinb is true and on
        /// while it is false.
        /// </summary>
        private Texture2D on, off;
        private unstabletextNode music;
        public void OnLoad()
        {
            GameMain.statenum = "";
            
            
           
            // Registers a fresh MenuState as the current state and clears statenum.
            GameMain.nowstate = new MenuState();

            on = GameMain.content.Load < Texture2D >("Nodes\\menu\\on");
            off = GameMain.content.Load<Texture2D>("Nodes\\menu\\off");
            
            backTexture = GameMain.content.Load<Texture2D>("Nodes\\menu\\back");
            Texture2D tex1 = GameMain.content.Load<Texture2D>("Nodes\\menu\\selct");
            Texture2D tex2 = GameMain.content.Load < Texture2D >("Nodes\\menu\\fanhui");
            textNodes.Add(new unstabletextNode(tex2, new Vector2(500, 250), 0.3f));
            tex2 = GameMain.content.Load<Texture2D>("Nodes\\menu\\guanyu");
            textNodes.Add(new unstabletextNode(tex2, new Vector2(300, 140), 0.3f));
            tex2 = GameMain.content.Load<Texture2D>("Nodes\\menu\\tuichu");
            textNodes.Add(new unstabletextNode(tex2, new Vector2(310,365), 0.3f));
            tex2 = GameMain.content.Load<Texture2D>("Nodes\\menu\\shengyin");
           
            music = new unstabletextNode(tex2, new Vector2(150,250), 0.3f);
            // All four buttons share the selct image; each hit area is 100 by 150 and sits to the
            // right of where the image is drawn, 150 px to the right here.
            nodes.Add(new functionButtonNode(GameMain.content, null, tex1, new   Vector2(200, 50),0f,
               new   Rectangle(350, 50, 100, 150),"guanyu"));
            nodes.Add(new functionButtonNode(GameMain.content, null, tex1, new Vector2(210, 265), 0f,
             new Rectangle(360, 265, 100, 150), "tuichu"));
            nodes.Add(new functionButtonNode(GameMain.content, null, tex1, new Vector2(20, 150), 0f,
             new Rectangle(200, 150, 100, 150), "yinyue"));
            nodes.Add(new functionButtonNode(GameMain.content, null, tex1, new Vector2(400, 140), 0f,
             new Rectangle(550, 140, 100, 150), "fanhui"));


        }

        public void OnUpdate()
        {
        
            //检测类
            TouchCollection touch = TouchPanel.GetState();
            foreach(TouchLocation location in touch)
            {
                foreach(functionButtonNode node in nodes)
                {
                    Motion motion = node.whetherClick(location);
                    // Only Click acts here; Drag is ignored, unlike on the main screen.
                    if (motion == Motion.Click)
                    {
                        switch (node.Function)
                        {
                            // Flips the global sound flag, which MainScreenState reads to decide
                            // whether to play music.
                            case "yinyue":GameMain.yinb=!GameMain.yinb; break;
                            // Only sets GameMain.tuichu to true.
                            case "tuichu":GameMain.tuichu = true;break;
                            case "fanhui":StateManager.ChangeState(new MainScreenState()); break;
                            case "guanyu":StateManager.ChangeState(new guanyuState()); break;
                        }
                 }
               
       
               }
            }

            foreach(unstabletextNode node in textNodes)
            {
                node.unstableTexure();
            }
            // The sound label is refreshed after input, so a toggle shows in the same update;
            // unlike the other labels, it never drifts.
            if (GameMain.yinb)
            {
                music.UnstableTexture = off;
            }
            else
            {
                music.UnstableTexture = on;
            }
        }
        private bool LoadAndExit()
        {
            return true;
        }
        public void OnDraw()
        {
            // The background goes at the origin, followed by the buttons, the labels and finally
            // the sound label.
            GameMain.spriteBatch.Draw(backTexture, Vector2.Zero, null, Color.White);
            foreach (functionButtonNode node in nodes)
            {

                node.Draw(GameMain.spriteBatch,Color.White,SpriteEffects.None,1f);
            }
            foreach (unstabletextNode node in textNodes)
            {
                node.Draw();
            }
            music.Draw();
            

        }
        /// <summary>
        /// Nothing to release; the music is left as GameMain.yinb and MediaPlayer have it.
        /// </summary>
        public void OnExit()
        {

        }
    }
}
