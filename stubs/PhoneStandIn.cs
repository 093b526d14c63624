// Stand-in for the phone (Windows Phone 7 touch screen and Back key), which the desktop lacks:
// the mouse is the finger and Escape is the Back key. Program adds it to GameMain's Components.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace tankTest
{
    public class PhoneStandIn : GameComponent
    {
        const string Sdl = "libSDL2-2.0.so.0";
        [DllImport(Sdl)] static extern uint SDL_GetMouseState(out int x, out int y);
        [DllImport(Sdl)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(Sdl)] static extern IntPtr SDL_JoystickOpen(int deviceIndex);
        [DllImport(Sdl)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        // MonoGame keeps the method that adds a touch internal.
        static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public,
            null, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);

        static bool backPressed;
        IntPtr joystick;
        bool held;
        Vector2 last;

        public PhoneStandIn(Game game) : base(game)
        {
            game.Window.KeyDown += (sender, e) => { if (e.Key == Keys.Escape) Back(); };
        }

        public override void Initialize()
        {
            TouchPanel.DisplayWidth = 800;
            TouchPanel.DisplayHeight = 480;
            // A virtual game controller (type 1) whose button 4 is the Back button.
            joystick = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Mouse.GetState does not follow a drag under Xvfb, so SDL is asked directly.
            bool down = (SDL_GetMouseState(out int x, out int y) & 1) != 0;
            Vector2 p = new Vector2(x, y);
            if (down && !held)
                Touch(TouchLocationState.Pressed, p);
            else if (down && p != last)
                Touch(TouchLocationState.Moved, p);
            else if (!down && held)
                Touch(TouchLocationState.Released, p);
            held = down;
            last = p;
            // A tap shorter than a frame still gives one frame of Back.
            SDL_JoystickSetVirtualButton(joystick, 4, (byte)(backPressed || Keyboard.GetState().IsKeyDown(Keys.Escape) ? 1 : 0));
            backPressed = false;
            base.Update(gameTime);
        }

        /// <summary>A finger touching, moving on or leaving the screen at a point.</summary>
        public static void Touch(TouchLocationState state, Vector2 position)
        {
            addEvent.Invoke(null, new object[] { 0, state, position, false });
        }

        /// <summary>A press of the Back key.</summary>
        public static void Back()
        {
            backPressed = true;
        }
    }
}
