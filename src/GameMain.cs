/*
 * Runs the game loop on an 800x480 full-screen device at a fixed step and hands each Update and
 * Draw to the StateManager. The content manager, sprite batch and frame time sit in static fields
 * that other classes read. Update also reads the Start and Back buttons: depending on statenum,
 * Back toggles the pause menu, returns to the main screen, or asks in a Guide message box whether
 * to quit. The box's callback only sets tuichu, and a later Update calls Exit.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using tankTest.State;
using tankTest.tank;
using tankTest.User;
using Microsoft.Xna.Framework.Input.Touch;

namespace tankTest
{
    public class GameMain : Microsoft.Xna.Framework.Game
    {
        public static GraphicsDeviceManager graphics;
        private Vector2 dswz = new Vector2(800, 0);

        bool kaiqi =true;
        //屏幕
        public static SpriteBatch spriteBatch;
        //该变量用于决定进入哪个游戏界面
        public static string statenum = "";
        //是否退出游戏变量
        public static bool tuichu = false;

        public static bool yinb = false;

        //wenjian
        public static ContentManager content;
        //每次刷新时间
        public static int Gametime;

        //游戏状态机管理
        private StateManager stateManager;


        //地图管理状态机
        MapManagerState mapManager = null;

        //暂停键是否按下
        public static bool showPause = false;
        //上一帧返回键是否按下
        bool fanhuijian = false;
        public GameMain()
        {

            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = true;

            Content.RootDirectory = "Content";
            // Kept in a static field so the tank loaders and the explosion and info nodes can load
            // assets without a reference to the game.
            content = Content;
            //30帧一秒
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 480;

            
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
         

            stateManager = new StateManager();
            // The first state is whatever nowstate holds; its initializer makes that a
            // MainScreenState.
            StateManager.ChangeState(nowstate);

        }

        protected override void UnloadContent()
        {
        }
       public static IState nowstate = new MainScreenState();
        protected override void Update(GameTime gameTime)
        {
           //用于判断是否显示暂停菜单
           if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
          {


           // Start only sets the flag; in this method only Back, while statenum is "PAUSE", clears
           // it again.
           showPause = true;
          }






            // Back acts by the value of statenum: "menu" asks before quitting, "PAUSE" toggles the
            // pause menu, "" goes back to the main screen. It acts once per press, on the frame the
            // key goes down, however long it is held.
            bool back = GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed;
            if (back && !fanhuijian)
            {
                if (statenum == "menu")
                {

                    List<string> actions = new List<string>();
                    actions.Add("确定");
                    actions.Add("取消");
                    // Guide.BeginShowMessageBox throws if the Guide is already showing, as it is
                    // when Back is pressed again before the box is closed.
                    if (!Guide.IsVisible)
                    {
                    
                     // Button 0 is "确定". RespCallback turns that choice into tuichu, and Exit then
                     // runs on a later Update rather than inside the callback.
                     Guide.BeginShowMessageBox("退出 ?", "您确定要退出游戏吗？", actions, 0, MessageBoxIcon.Alert, new AsyncCallback(RespCallback), null);

                    }


                    
               
               }

               if (statenum == "PAUSE")
               {
                   //暂停键打开,再按back键关闭;
                   showPause = !showPause;
               }
               //按下返回键加载开始界面
               if (statenum == "" && !StateManager.isLoading)
               {
                    // Skipped while StateManager.isLoading is set, so Back during a load does not
                    // start another state change.
                    StateManager.ChangeState(new MainScreenState());

               }

            }
            // Stored after the checks so that the comparison above sees the previous frame's
            // value.
            fanhuijian = back;


            // tuichu is set by RespCallback, so the exit is taken on the next Update after the
            // player confirms.
            if (tuichu)
            {
                Exit();
             
            }
            //刷新时间
            Gametime = gameTime.ElapsedGameTime.Milliseconds;
            // Gametime is set first so that states read this frame's elapsed milliseconds, about
            // 33 at the fixed step.
            stateManager.OnUpdate();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
         

            GraphicsDevice.Clear(Color.Black);

          
           
            // jieshaoNode.Draw and dongzuo.DrawTank use GameMain.spriteBatch without Begin or End
            // of their own, so OnDraw must stay inside this pair.
            spriteBatch.Begin();

           
            stateManager.OnDraw();
          
            spriteBatch.End();

            base.Draw(gameTime);
        }


        static void RespCallback(IAsyncResult asynchronousResult)
        {

            // Returns the index of the chosen button, or null if the box was dismissed; only 0
            // ("确定") leads to quitting.
            int? result = Guide.EndShowMessageBox(asynchronousResult);
            
           
            if (result == 0)
            {
                //选择要退出
                tuichu = true;

            }
        }

     
    }
}
