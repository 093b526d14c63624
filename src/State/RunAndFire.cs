/*
 * Drives a tank's sprite animation. RunFire points the shared showTank at the given tank. GetNum
 * then picks a frame range in its tu list from its facing dr, the list size and its mode, and
 * DrawT picks the frame to show and whether to mirror it. A Time counter fed by timeC advances one
 * frame each time it passes 30. When the range is used up, the tank returns to Run mode and zt is
 * set true, the flag Tank.gaiweizhi tests before moving. GetNum and DrawT act only through
 * showTank, so RunFire must set it first.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;
using tankTest.Action;
using tankTest.tank;
namespace tankTest.State
{
    class RunAndFire
    {
        /// <summary>
        /// Shared target of GetNum and DrawT. It holds whichever tank RunFire was last called with,
        /// so calls for different tanks each overwrite it.
        /// </summary>
        public static Tank showTank = new Tank();
        /// <summary>
        /// 移动过程加载，设置方向和数字
        /// </summary>
        /// 
        public  static SpriteEffects RunFire(Direction dir, Tank tank,int timeC)
        {
            // The frame range and the flip are both chosen from tank.dr.
            RunAndFire.showTank = tank;
            GetNum(tank.dr);
            // The frame is chosen before Time advances, so a frame step made below only shows on
            // the next call.
            SpriteEffects sp = DrawT(tank.dr);
            showTank.Time += timeC;
            // Example: with timeC 16, Time reaches 32 on the second call, one frame step happens,
            // and Time restarts at 0.
            if (showTank.Time > 30)
            {
                // Texturechange may reach RunEnd - RunBegin here. DrawT then shows tu[RunEnd] on
                // the next call and resets the cycle.
                if (showTank.Texturechange + showTank.RunBegin < showTank.RunEnd)
                {
                    // Only one frame step happens per pass of the threshold, however far Time
                    // overshoots 30.
                    showTank.Texturechange += 1;
                }
                else
                {
                    // Ending a sequence returns the tank to Run and marks it idle (zt true), so
                    // gaiweizhi stops stepping it.
                    showTank.Texturechange = 0;
                    tank.Tankmode = TankMode.Run;
                    showTank.zt = true;
                }
                // Time restarts on every frame step, including the one that ends a sequence.
                showTank.Time = 0;
            }
            return sp;
        }
        /// <summary>
        /// 文件帧数的切换
        /// </summary>
        /// 
        private static void GetNum( Direction dir)
        {
            // Picks the inclusive index range [RunBegin, RunEnd] in tu from direction, list length
            // and mode, where the length tells which frame layout the tank uses. For any length,
            // direction or mode not listed, the previous range is kept.
            switch (dir)
            {
                case Direction.Up:
                    // Example: a 77-texture list facing Up in Fire mode yields frames 38 to 52.
                    switch (showTank.tu.Count)
                    {
                        case 77:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 29;
                                    showTank.RunEnd = 37;
                                    break;
                                case TankMode.Fire:
                                    showTank.RunBegin = 38;
                                    showTank.RunEnd = 52;
                                    break;
                            }
                            break;
                        case 74:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 28;
                                    showTank.RunEnd = 40;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 41;
                                    showTank.RunEnd = 50;

                                    break;
                            }
                            break;
                        case 101:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 38;
                                    showTank.RunEnd = 57;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 58;
                                    showTank.RunEnd = 68;

                                    break;
                            }
                            break;
                    }
                    break;
                case Direction.Down:
                    switch (showTank.tu.Count)
                    {
                     case 77:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 53;
                                    showTank.RunEnd = 61;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 62;
                                    showTank.RunEnd = 76;

                                    break;
                            }
                            break;
                     case 74:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 51;
                                    showTank.RunEnd = 64;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 65;
                                    showTank.RunEnd = 73;

                                    break;
                            }
                            break;
                     // The largest RunEnd for each length (100 of 101, 76 of 77, 73 of 74) stays
                     // below the list size, so tu[RunEnd] in DrawT is in range.
                     case 101:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 69;
                                    showTank.RunEnd = 88;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 89;
                                    showTank.RunEnd = 100;

                                    break;
                            }
                            break;
                    }
                    break;
                // Right and Left share the same ranges for each list length, and DrawT mirrors the
                // Right case horizontally.
                case Direction.Right:
                    switch (showTank.tu.Count)
                    {
                    case 77:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 8;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 14;
                                    showTank.RunEnd = 28;

                                    break;
                            }
                            break;
                    case 74:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 8;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 13;
                                    showTank.RunEnd = 27;

                                    break;
                            }
                            break;
                    case 101:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 16;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 22;
                                    showTank.RunEnd = 36;

                                    break;
                            }
                            break;
                    }
                    break;
                case Direction.Left:
                    switch (showTank.tu.Count)
                    {
                        case 77:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 8;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 14;
                                    showTank.RunEnd = 28;

                                    break;
                            }
                            break;
                        case 74:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 8;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 13;
                                    showTank.RunEnd = 27;

                                    break;
                            }
                            break;
                        case 101:
                            switch (showTank.Tankmode)
                            {
                                case TankMode.Run:
                                    showTank.RunBegin = 0;
                                    showTank.RunEnd = 16;
                                    break;

                                case TankMode.Fire:
                                    showTank.RunBegin = 22;
                                    showTank.RunEnd = 36;

                                    break;

                            }
                            break;
                    }
                    break;
            }

        }
        /// <summary>
        /// 显示文件帧数
        /// </summary>
        /// 
        private static SpriteEffects DrawT( Direction dir)
        {
            // Only Right gets FlipHorizontally; Left, Up and Down are drawn as stored.
            SpriteEffects sp = SpriteEffects.None;
            if (dir == Direction.Right)
            {
                sp = SpriteEffects.FlipHorizontally;
            }
            // Example: RunBegin 38, RunEnd 52 and Texturechange 14 give 52, which is not below 52.
            // So tu[52] is shown and the cycle resets to offset 0 in Run mode.
            if (showTank.RunBegin + showTank.Texturechange < showTank.RunEnd)
            {
                // Texturechange is not reset when GetNum changes the range, so a switch
                // mid-sequence continues from the same offset within the new range.
                showTank.ShowTexture = showTank.tu[showTank.RunBegin + showTank.Texturechange];
            }
            else
            {
                showTank.ShowTexture = showTank.tu[showTank.RunEnd];
                showTank.Texturechange = 0;
                showTank.Tankmode = TankMode.Run;
                showTank.zt = true;
            }
            return sp;
        }


    }
}
