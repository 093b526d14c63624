/*
 * Shows one tall text image that the user scrolls vertically by dragging. OnUpdate turns touch
 * movement into changes of position.Y, and OnDraw draws the image at that position. Scrolling is
 * free while position.Y is in (-520, 0]; once past either limit, only drags back toward that range
 * are applied.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
namespace tankTest.State
{
    public   class guanyuState:IState
    {
        private Texture2D show;
        private Vector2 position;
        private Vector2 clickposition;
        private Rectangle zuoyong;
         public void OnLoad()
        {
             // OnLoad clears GameMain.statenum and installs a new guanyuState as GameMain.nowstate
             // before loading the image.
             GameMain.statenum = "";
             GameMain.nowstate = new guanyuState();
             position = new Vector2(0, -2);
             show = GameMain.content.Load<Texture2D>(@"Nodes\menu\textguanyu");
             
             // The touch area is the texture's size anchored at the screen origin, so it does not
             // follow the scroll offset.
             zuoyong = new Rectangle(0, 0, show.Width , show.Height);
        }

         public void OnUpdate()
        {
            
             TouchCollection tc = TouchPanel.GetState();
             foreach (TouchLocation t in tc)
             {
                 if (zuoyong.Contains(new Point((int)t.Position.X,(int)t.Position.Y)))
                 {
                     if (t.State==TouchLocationState.Pressed)
                     {
                         // The press point is the reference that each later Moved event measures
                         // its drag distance from.
                         clickposition = new Vector2((int)t.Position.X, (int)t.Position.Y);
                     }
                     if (t.State==TouchLocationState.Moved)
                     {
                         if (position.Y > -520 && position.Y <= 0)
                         {
                             position.Y = position.Y + (t.Position.Y - clickposition.Y);
                             // Moving the reference to the current finger Y means each Moved event
                             // applies only the movement since the previous one.
                             clickposition.Y = clickposition.Y + (t.Position.Y - clickposition.Y);
                         }
                         else if (position.Y <= -520 && (t.Position.Y - clickposition.Y) > 0)
                         {
                             // Example: at position.Y -530, a 10-pixel downward drag gives +10 and
                             // brings the image back to -520. An upward drag here is ignored.
                             position.Y = position.Y + (t.Position.Y - clickposition.Y);
                             clickposition.Y = clickposition.Y + (t.Position.Y - clickposition.Y);
                         }
                         else if(position.Y > 0 && (t.Position.Y - clickposition.Y) < 0)
                         {
                             position.Y = position.Y + (t.Position.Y - clickposition.Y);
                             clickposition.Y = clickposition.Y + (t.Position.Y - clickposition.Y);
                             
                         }
                     }
                     if (t.State==TouchLocationState.Released)
                     {
                         clickposition.Y = t.Position.Y;
                     }
                 }
             
             }
             
        }
        private bool LoadAndExit()
         {
             return true;
         }

        public void OnDraw()
        {
            
             GameMain.spriteBatch.Draw(show,position, Color.White);

        }
         public void OnExit()
        {
             
        }

    }
}
