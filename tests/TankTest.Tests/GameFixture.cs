using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using tankTest;
using tankTest.State;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TankTest.Tests
{
    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }

    /// <summary>
    /// One real GameMain with the phone stand-in, run as Program runs it on a thread of its own
    /// under the Xvfb display; tests hand it work between frames.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public GameMain Game;
        public volatile int Frame;
        public volatile bool QuitAsked;
        public string FirstProfile;
        readonly ConcurrentQueue<Action> work = new ConcurrentQueue<Action>();
        readonly Thread thread;

        public GameFixture()
        {
            // A first start: no saved profile yet.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
                store.Remove();
            thread = new Thread(() =>
            {
                Game = new HeldGame(this);
                Game.Components.Add(new PhoneStandIn(Game));
                Game.Components.Add(new Driver(this));
                Game.Run();
            });
            thread.Start();
            WaitFor<MainScreenState>();
            FirstProfile = Do(Profile);
        }

        /// <summary>
        /// The real game, but a quit it asks for is noted and held back before its Update sees
        /// it, so the one game serves every test.
        /// </summary>
        class HeldGame : GameMain
        {
            readonly GameFixture f;
            public HeldGame(GameFixture f) { this.f = f; }
            protected override void Update(GameTime gameTime)
            {
                if (GameMain.tuichu)
                {
                    f.QuitAsked = true;
                    GameMain.tuichu = false;
                }
                base.Update(gameTime);
            }
        }

        /// <summary>Runs after the game's own update each frame, as the stand-in does.</summary>
        class Driver : GameComponent
        {
            readonly GameFixture f;
            public Driver(GameFixture f) : base(f.Game) { this.f = f; }
            public override void Update(GameTime gameTime)
            {
                if (f.work.TryDequeue(out Action a))
                    a();
                f.Frame++;
            }
        }

        public T Do<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Enqueue(() => { try { result = f(); } catch (Exception e) { error = e; } done.Set(); });
            Assert.True(done.Wait(60000), "the game stopped");
            if (error != null)
                throw new Exception("on the game thread", error);
            return result;
        }

        public void Do(Action a) { Do(() => { a(); return 0; }); }

        public void Frames(int n)
        {
            int end = Frame + n;
            Assert.True(SpinWait.SpinUntil(() => Frame >= end, 60000), "the game stopped");
        }

        public void Until(Func<bool> done, int seconds = 60)
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!Do(done))
                Assert.True(w.Elapsed.TotalSeconds < seconds, "timed out");
        }

        public IState Screen
        {
            get { return (IState)typeof(StateManager).GetField("nowState", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
        }

        public T WaitFor<T>(int seconds = 120) where T : IState
        {
            Stopwatch w = Stopwatch.StartNew();
            while (!(Screen is T) || StateManager.isLoading)
            {
                Assert.True(w.Elapsed.TotalSeconds < seconds, "no " + typeof(T).Name + " but " + Screen);
                Thread.Sleep(20);
            }
            Frames(2);
            return (T)Screen;
        }

        /// <summary>Swaps the screen as the game itself does, for a test's starting point.</summary>
        public T Go<T>(T state) where T : IState
        {
            Do(() => StateManager.ChangeState(state));
            return WaitFor<T>();
        }

        public void Press(int x, int y) { Do(() => PhoneStandIn.Touch(TouchLocationState.Pressed, new Vector2(x, y))); }
        public void Move(int x, int y) { Do(() => PhoneStandIn.Touch(TouchLocationState.Moved, new Vector2(x, y))); }
        public void Release(int x, int y) { Do(() => PhoneStandIn.Touch(TouchLocationState.Released, new Vector2(x, y))); }

        /// <summary>
        /// Holds the Back key down until the game has read it down on the given number of frames,
        /// then lets go and waits until the game reads it up again. The key's state is taken once
        /// for a run of frames, so this counts the frames that read it, not the frames that ran.
        /// Returns how often the pause flag changed meanwhile.
        /// </summary>
        public int HoldBack(int frames)
        {
            int seen = 0, changes = 0;
            bool pause = false, first = true;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Action hold = null;
            hold = () =>
            {
                bool down = GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed;
                if (!first && GameMain.showPause != pause)
                    changes++;
                pause = GameMain.showPause;
                first = false;
                if (down)
                    seen++;
                if (seen < frames)
                    PhoneStandIn.Back();
                if (seen < frames || down)
                    work.Enqueue(hold);
                else
                    done.Set();
            };
            work.Enqueue(hold);
            Assert.True(done.Wait(60000), "the game stopped");
            return changes;
        }

        public void Tap(int x, int y)
        {
            Press(x, y);
            Release(x, y);
            Frames(2);
        }

        public static object Get(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(o, value);
        }

        public static string Profile()
        {
            return tankTest.User.user.dengji + "," + tankTest.User.user.chuzhan.tankName + "," + tankTest.User.user.jinbi + "," +
                tankTest.User.user.jingyan + "," + string.Join("+", tankTest.User.user.ytanke.Select(t => t.tankName));
        }

        public void Dispose()
        {
            work.Enqueue(() => Game.Exit());
            thread.Join(10000);
        }
    }
}
