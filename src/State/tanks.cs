/*
 * Holds the carousel's shared static state: the list of tanks shown, the draw positions and scales
 * of the center, right and left tanks, and 100 by 100 hit boxes for the side tanks. depotState
 * writes these while dragging and reads them while drawing, so the values persist between visits
 * until its initial and initialD reset them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace tankTest.State
{
   public class tanks
    {

       /// <summary>
       /// 所有坦克
       /// </summary>
        public static List<tankTest.tank.Tank> listTank =null;


        /// <summary>
        /// 当前坦克位置
        /// </summary>
        public static Vector2 nowTankP = new Vector2();

        /// <summary>
        /// 右侧坦克位置
        /// </summary>
        public static Vector2 nextTankP = new Vector2();

        /// <summary>
        /// 左侧坦克位置
        /// </summary>
        public static Vector2 upTankP = new Vector2();

        /// <summary>
        /// 当前坦克放大倍数
        /// </summary>
        public static float nowDirenlarge = 0;

        /// <summary>
        /// 右侧坦克放大倍数
        /// </summary>
        public static float nextDirenlarge = 0;

        /// <summary>
        /// 左侧坦克放大倍数
        /// </summary>
        public static float upDirenlarge = 0;

        /// <summary>
        /// Assigns the reference, so listTank and user.ytanke are one list and a change through
        /// either name shows in both.
        /// </summary>
        public static void loadTank()
        {
           listTank = tankTest.User.user.ytanke;
        }

        /// <summary>
        /// Same size as depotState's rectTank, so an overlap means the side tank has reached the
        /// center area.
        /// </summary>
        public static Rectangle NextTankRect
        {
            get
            {
                return new Rectangle((int)nextTankP.X, (int)nextTankP.Y, 100, 100);
            }
        }

        public static Rectangle UpTankRect
        {
            get
            {
                return new Rectangle((int)upTankP.X, (int)upTankP.Y, 100, 100);
            }
        }
    }
}
