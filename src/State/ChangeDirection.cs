/*
 * Steps a tank's displayed body image through a turn, one step per elapsed interval. Each turn
 * method stores the tank in the static showTank. GetNum then sets its start step and image base
 * from the direction and the size of its texture list. DrawT maps the current step to an image in
 * tu plus a flip flag, which is returned for drawing. Steps form a ring of eight (Up 0, Right 2,
 * Down 4, Left 6); Texturechange counts progress, and zt is set after the last step's interval.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using System;
using System.Linq;
using tankTest.tank;



namespace tankTest.State
{
    public class ChangeDirection
    {
        /// <summary>
        /// Shared by every call; each turn method overwrites it before GetNum and DrawT read it.
        /// </summary>
        public static Tank showTank = new Tank();

        public static SpriteEffects clockwise90(Direction dir, Tank tank, int timeC)
        {
            showTank = tank;

            GetNum(dir);
            //用于决定最总显示的图片和翻转与否
            SpriteEffects eff = DrawT(showTank.TextureNum + showTank.Texturechange);
            // The image is picked before Time advances. With timeC 16, Time runs 16, 32, 48, 64,
            // and only that fourth call, past 60, moves to the next step and resets Time.
            showTank.Time += timeC;
            if (showTank.Time > 60)
            {
                // Stops at 2, so a quarter turn shows three steps: from Right they are 2, 3, 4,
                // ending facing Down.
                if (showTank.Texturechange < 2)
                    showTank.Texturechange += 1;
                else
                    showTank.zt = true;
                showTank.Time = 0;
            }
            return eff;
        }
        public static SpriteEffects inverse90(Direction dir, Tank  tank, int timeC)
        {
            showTank = tank;

            GetNum(dir);
            // Counts backwards; from Up this gives 0, -1, -2, drawn like 8, 7, 6, ending facing
            // Left.
            SpriteEffects eff = DrawT(showTank.TextureNum - showTank.Texturechange);
            showTank.Time += timeC;
            if (showTank.Time > 60)
            {
                if (showTank.Texturechange < 2)
                    showTank.Texturechange += 1;
                else showTank.zt = true;
                showTank.Time = 0;
            }
            return eff;
        }
        public static SpriteEffects clockwise180(Direction dir, Tank tank, int timeC)
        {
            showTank = tank;

            GetNum(dir);
            SpriteEffects eff = DrawT(showTank.TextureNum + showTank.Texturechange);
            showTank.Time += timeC;
            if (showTank.Time > 60)
            {
                // Goes up to 4 for a half turn: from Left the steps are 6 to 10, and 10 is drawn
                // like 2, facing Right.
                if (showTank.Texturechange < 4)
                    showTank.Texturechange += 1;
                else
                    showTank.zt = true;
                showTank.Time = 0;
            }
            return eff;

        }
        private static void GetNum(Direction dir)
        {
            switch (dir)
            {
                case Direction.Up: showTank.TextureNum = 0; break;
                case Direction.Down: showTank.TextureNum = 4; break;
                case Direction.Right: showTank.TextureNum = 2; break;
                case Direction.Left: showTank.TextureNum = 6; break;
            }


            // Chooses where the direction images start in tu by list size; any other count keeps
            // the previous DirBeginNum.
            switch (showTank.tu.Count)
            {
                case 74:
                case 77: showTank.DirBeginNum = 8; break;
                case 95: showTank.DirBeginNum = 15; break;
                case 101: showTank.DirBeginNum = 16; break;
            }


        }
        private static SpriteEffects DrawT(int num)
        {
            SpriteEffects effect = SpriteEffects.None;
            // Right and left share one image, flipped for the right side (step 2 vs 6). Any value
            // outside -2 to 10 leaves ShowTexture as it was and returns None.
            switch (num)
            {
                case 0: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 2]; effect = SpriteEffects.None; break;//前
                case 1:
                case 9:
                    showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 1];
                    effect = SpriteEffects.FlipHorizontally; break;
                case 2:
                case 10: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum]; effect = SpriteEffects.FlipHorizontally; break;//右
                case 3:
                    showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 3];
                    effect = SpriteEffects.FlipHorizontally; break;
                case 4: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 4]; effect = SpriteEffects.None; break;//后
                case 5: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 3]; effect = SpriteEffects.None; break;
                case -2:
                case 6: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum]; effect = SpriteEffects.None; break;//左
                case -1:
                case 7: showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 1]; effect = SpriteEffects.None; break;
                case 8:
                    showTank.ShowTexture = showTank.tu[showTank.DirBeginNum + 2];
                    effect = SpriteEffects.None; break;

            }


            return effect;
        }
    }
}
