/*
 * Owns the current screen and switches between screens. ChangeState exits the old state, installs
 * the new one and runs its OnLoad and then a user save on a background thread. While isLoading is
 * true, OnDraw shows the loading image over the whole back buffer and OnUpdate skips the state.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Threading;

namespace tankTest
{
    class StateManager
    {
        static IState nowState;
        Texture2D loading;
        public static bool isLoading = false;
        static Thread thread;

        public StateManager()
        {
            loading = GameMain.content.Load<Texture2D>("Loding");
        }

        public static void ChangeState(IState state)
        {
            isLoading = true;
            if (nowState != null)
            {
                nowState.OnExit();
            }
            GC.Collect();
            // Must be assigned before the thread starts, because LoadState reads nowState.
            nowState = state;

            thread = new Thread(new ThreadStart(LoadState));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Runs on the background thread; the profile is saved after every state load, and
        /// isLoading is cleared only after both steps finish.
        /// </summary>
        public static void LoadState()
        {
            nowState.OnLoad();
            tankTest.User.user.baocun();
            isLoading = false;
        }

        public void OnDraw()
        {
            if (isLoading)
            {
                GameMain.spriteBatch.Draw(loading, new Microsoft.Xna.Framework.Rectangle(0, 0, GameMain.graphics.PreferredBackBufferWidth, GameMain.graphics.PreferredBackBufferHeight), Color.White);
                return;
            }
            if (nowState != null)
            {
                nowState.OnDraw();
            }
        }

        public void OnUpdate()
        {
            if (nowState != null&&!isLoading)
            {
                nowState.OnUpdate();
            }
        }
    }
}
