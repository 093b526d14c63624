/*
 * Collision tests for battle: whether a tank can step in a direction on the tile map, and what
 * happens when a bullet meets a wall, a tank, the player or another bullet. Tile indexes come from
 * pixel positions divided into 48-pixel cells, with map columns starting at x = 176 (178.55 for
 * bullets) and rows starting at y = 0. Only rows 0..9 and columns 0..12 are read. jiance returns a
 * verdict and moves nothing. The bullet tests act directly: they lower wall, tank or player life,
 * add an explosion to MapManagerState.explosions, play a sound when GameMain.yinb is set, and
 * queue the bullet in Action.jiazaifure.swfires.
 */
using Microsoft.Xna.Framework;
using System;
using tankTest.State;
using tankTest.tank;

namespace tankTest.pengzhuan
{
    class pjiance
    {
        /// <summary>
        /// Returns true only when both tiles just ahead of the tank in fangxiang are empty (0) and
        /// the tank comparison further down finds no blocker. The tank itself is not moved.
        /// </summary>
        public static bool jiance(Tank tank, Direction fangxiang, map.Map dmap)
        {
            bool whetherMove = false;   //判断坦克可否移动，默认为false表示不可移动
            // Pushes the probe rows and columns 20 pixels beyond the tank, so the test looks at
            // the cell the tank is about to enter.
            int lastcenter = 20;    //碰撞半径
            
            // The two columns the tank spans (left and right), taken from X. They are used as
            // column indexes for up and down moves. Example: X = 200 gives (200-176+33.65)/48 =
            // 1.2, which is column 1.
            int map_tankIndexLeftColumn = (int)((tank.X - 176 + 33.65) / 48); //通过上述计算获得坦克中心点能碰撞的地图索引的左上角点
            // For example, X = 200 gives 73.65/48 = 1.53, which is column 1, the same as the left
            // column; both probes can land on one tile.
            int map_tankIndexRightColumn = (int)((tank.X - 176 + 33.65 + 16) / 48); //右下角点

            // These are the upper and lower rows the tank spans, used for left and right moves.
            // For example, Y = 50 gives 83.65/48 = 1.74 and 99.65/48 = 2.07, which are rows 1 and
            // 2.
            int map_tankIndexTopRow = (int)((tank.Y + 17.65 + 16) / 48);
            int map_tankIndexBottomRow = (int)((tank.Y + 17.65 + 32) / 48);

            // Row just above and just below the tank, pushed out by lastcenter. Example: Y = 50
            // gives (50+17.65-20)/48 = 0.99 above, which is row 0.
            int map_tankIndexRowAbove = (int)((tank.Y + 17.65 - lastcenter) / 48);
            // The row below adds a full 48-pixel cell plus lastcenter. For example, Y = 50 gives
            // 135.65/48 = 2.83, which is row 2.
            int map_tankIndexRowBelow = (int)((tank.Y + 17.65 + 48 + lastcenter) / 48);

            // Column just left and just right of the tank, pushed out by lastcenter.
            int map_tankIndexColumnToLeft = (int)((tank.X + 17.65 - lastcenter - 176) / 48);
            // For example, X = 200 gives 21.65/48 = 0.45 for column 0 on the left, and 109.65/48 =
            // 2.28 for column 2 on the right.
            int map_tankIndexColumnToRight = (int)((tank.X + 17.65 + lastcenter - 176 + 48) / 48);
            
            #region 上方向的处理
            //假如前方向是向上，则用map_tankIndexRowAbove计算
            if (fangxiang == Direction.Up)
            {
                // The raw pixel value is tested instead of the row index because the int cast
                // truncates toward zero. A value such as -10/48 would become row 0, so a tank at
                // the top edge would otherwise read row 0 as the row above it.
                if (tank.Y + 17.65 - lastcenter >= 0)
                {
                    if (dmap.map[map_tankIndexRowAbove, map_tankIndexLeftColumn] == 0 && dmap.map[map_tankIndexRowAbove, map_tankIndexRightColumn] == 0)
                    {
                        whetherMove = true;
                    }
                }
            }
            #endregion

            #region 下方向的处理
            //假如前方向时向下，则用map_tankIndexRowBelow计算
            if (fangxiang == Direction.Down)
            {
                // Rows run 0..9, so a probe past row 9 means the bottom edge and blocks the move.
                if (map_tankIndexRowBelow <= 9)
                {
                    if (dmap.map[map_tankIndexRowBelow, map_tankIndexLeftColumn] == 0 && dmap.map[map_tankIndexRowBelow, map_tankIndexRightColumn] == 0)
                    {
                        whetherMove = true;
                    }
                }
            }
            #endregion

            #region 左方向的处理
            //假如前方向是向左，则用map_tankIndexColumnToLeft计算
            if (fangxiang == Direction.Left)
            {
                // The raw value is tested for the same truncation reason as the upward case,
                // measured from the map's left edge at x = 176.
                if (tank.X + 17.65 - lastcenter - 176 >= 0)
                {
                    if (dmap.map[map_tankIndexTopRow, map_tankIndexColumnToLeft] == 0 && dmap.map[map_tankIndexBottomRow, map_tankIndexColumnToLeft] == 0)
                    {
                        whetherMove = true;
                    }
                }
            }

            #endregion

            #region 右方向的处理
            //假如前方向是向右，则用map_tankIndexColumnToRight计算
            if (fangxiang == Direction.Right)
            {
                // Columns run 0..12; column 13 or more is past the right edge.
                if (map_tankIndexColumnToRight <= 12)
                {
                    if (dmap.map[map_tankIndexTopRow, map_tankIndexColumnToRight] == 0 && dmap.map[map_tankIndexBottomRow, map_tankIndexColumnToRight] == 0)
                    {
                        whetherMove = true;
                    }
                }
            }
            #endregion

            #region 战场上坦克的碰撞干涉
            //如果用户坦克碰撞点有其他战斗坦克存在，则禁止通过
            int v = 1;
            // Tank blocking can only turn an earlier true into false. The player's tank
            // User.user.chuzhan is tested inside this loop, once per enemy, so it is only
            // considered when zhandoutank holds at least one tank.
            foreach (Tank tank1 in Tankxinxi.zhandoutank)
            {
                //如果此时前方向为上
                if (fangxiang == Direction.Up)
                {
                    // Another tank blocks when its row-above index is exactly one less than this
                    // tank's and its left-probe column equals this tank's. For example, this tank
                    // at row 3 and the other at row 2, both in column 4, block the move.
                    if (map_tankIndexRowAbove - v == (int)((tank1.Y + 17.65 - lastcenter) / 48) &&
                        (int)((tank1.X + 17.65 - lastcenter - 176)  / 48) == map_tankIndexColumnToLeft)
                    {
                        whetherMove = false;
                    }
                    if (map_tankIndexRowAbove - v == (int)((User.user.chuzhan.Y + 17.65 - lastcenter) / 48) &&
                        (int)((User.user.chuzhan.X + 17.65 - lastcenter - 176) / 48) == map_tankIndexColumnToLeft)
                    {
                        whetherMove = false;
                    }
                }
                //如果此时前方向为下
                else if (fangxiang == Direction.Down)
                {
                    if (map_tankIndexRowBelow + v == (int)((tank1.Y + 17.65 + 48 + lastcenter) / 48) &&
                        (int)((tank1.X + 17.65 - lastcenter - 176) / 48) == map_tankIndexColumnToLeft)
                    {
                        whetherMove = false;
                    }
                    if (map_tankIndexRowBelow + v == (int)((User.user.chuzhan.Y + 17.65 + 48 + lastcenter) / 48) &&
                        (int)((User.user.chuzhan.X + 17.65 - lastcenter - 176) / 48) == map_tankIndexColumnToLeft)
                    {
                        whetherMove = false;
                    }
                }
                //如果此时前方向为左
                else if (fangxiang == Direction.Left)
                {
                    // Left and right moves compare columns that are one apart and require the same
                    // row-below index.
                    if (map_tankIndexColumnToLeft - v == (int)((tank1.X + 17.65 - lastcenter - 176) / 48) &&
                        (int)((tank1.Y + 17.65 + 48 + lastcenter) / 48) == map_tankIndexRowBelow)
                    {
                        whetherMove = false;
                    }
                    if (map_tankIndexColumnToLeft - v == (int)((User.user.chuzhan.X + 17.65 - lastcenter - 176) / 48) &&
                        (int)((User.user.chuzhan.Y + 17.65 + 48 + lastcenter) / 48) == map_tankIndexRowBelow)
                    {
                        whetherMove = false;
                    }
                }
                //如果此时前方向为右
                else if (fangxiang == Direction.Right)
                {
                    if (map_tankIndexColumnToRight + v == (int)((tank1.X + 17.65 + lastcenter - 176 + 48) / 48) &&
                        (int)((tank1.Y + 17.65 + 48 + lastcenter) / 48) == map_tankIndexRowBelow )
                    {
                        whetherMove = false;
                    }
                    if (map_tankIndexColumnToRight + v == (int)((User.user.chuzhan.X + 17.65 + lastcenter - 176 + 48) / 48) &&
                        (int)((User.user.chuzhan.Y + 17.65 + 48 + lastcenter) / 48) == map_tankIndexRowBelow)
                    {
                        whetherMove = false;
                    }
                }
            }
            #endregion


            return whetherMove;
        }

        /// <summary>
        /// 判断纸片能否碰触到坦克
        /// </summary>
        /// <param name="p"></param>
        /// <param name="k"></param>
        /// <returns></returns>
        public static bool fkpc(paper p,Tank k)
        {
            //使用框的碰撞，使用Intersects(Rectangle obj)方法判断
            //以xy左上角坐标  坦克内圈最小，内圈长宽为48
            Rectangle paperrectangle =  new Rectangle((int)p.Position.X, (int)p.Position.Y, 48, 48);
            // The tank box is shifted 17.65 pixels and truncated. For example, a tank at (100, 60)
            // gives a box starting at (117, 77), and a paper at (150, 90) overlaps it because 150
            // < 165 and 90 < 125.
            Rectangle tank1Rectangle = new Rectangle((int)(k.X + 17.65), (int)(k.Y + 17.65), 48, 48);
            return paperrectangle.Intersects(tank1Rectangle);
        }



        /// <summary>
        /// 子弹碰墙检测 
        /// </summary>
        public static void zdpc(Fire f,map.Map map)
        {
            #region 子弹碰撞地图检测
            //根据横坐标获得在第几列 对应地图的X横坐标
            int mapIndexX = (int)((f.ShellP.X - 178.55) / 48);
            //根据纵坐标获得在第几行 对应地图的Y纵坐标
            int mapIndexY = (int)(f.ShellP.Y / 48f);
            // The raw quotients are tested for >= 0 because truncation would map small negatives
            // onto 0; for example, X = 170 gives -0.18. Positions outside rows 0..9 and columns
            // 0..12 go to the else branch.
            if (mapIndexY <= 9 && f.ShellP.Y / 48f >= 0 && (f.ShellP.X - 178.55) / 48 >= 0 && mapIndexX <= 12)
            {
                // An empty tile (0) lets the bullet pass untouched. Otherwise the wall's dmapEs
                // key is the row digit followed by the column, so row 3, column 10 gives "310",
                // and that entry's lifeValue drops by Totalaggressivity.
                if (map.map[mapIndexY, mapIndexX] == 0)
                {
                    return;
                }
                //对应地图的列图标变更
                map.dmapEs[mapIndexY.ToString()+ mapIndexX.ToString()].lifeValue -= f.Totalaggressivity;
                
                //加入爆炸动画
                MapManagerState.explosions.Add(new explosionNode(f.ShellP));
                //转为待释放
                Action.jiazaifure.swfires.Add(f);
                // The explosion sound plays only when this bullet is the first entry of
                // jiazaifure.jfires.
                if (Action.jiazaifure.jfires.Count > 0 && f == Action.jiazaifure.jfires[0] && GameMain.yinb == true)
                {
                    MapManagerState.baozha.Play();
                }
                // A wall whose life reaches 0 or below becomes an empty tile, unless it is
                // invincible. Its dmapEs entry is left in place.
                if (map.dmapEs[mapIndexY.ToString() + mapIndexX.ToString()].lifeValue <= 0 && map.dmapEs[mapIndexY.ToString() + mapIndexX.ToString()].hurtType != tankTest.map.HurtType.Invincible)
                {
                    // Only map.map changes here. Because jiance and zdpc read map.map, the cell
                    // becomes passable immediately.
                    map.map[mapIndexY, mapIndexX] = 0;
                    return;
                }
            }
            else
            {
                //加入爆炸动画
                MapManagerState.explosions.Add(new explosionNode(f.ShellP));
                //转为待释放
                Action.jiazaifure.swfires.Add(f);
                // An out-of-bounds bullet explodes and is queued the same way, without touching
                // any tile.
                if (Action.jiazaifure.jfires.Count > 0 && f == Action.jiazaifure.jfires[0] && GameMain.yinb == true)
                {
                    MapManagerState.baozha.Play();
                }
            }
            #endregion
        }

        //检测子弹碰撞坦克
        public static void pdtkpc(Fire f)
        {
            //根据子弹方向的不同选择
            Rectangle tfb;
            // Every enemy tank that overlaps the bullet takes its full Totalaggressivity, so a
            // bullet over two tanks damages both and is queued once for each hit.
            foreach (Tank tank in Tankxinxi.zhandoutank)
            {
                //以xy左上角坐标  坦克内圈最小，内圈长宽为48
                Rectangle tank1Rectangle = new Rectangle((int)(tank.X + 17.65), (int)(tank.Y + 17.65), 48, 48);
                // The bullet box follows its direction: 20x5 when moving horizontally and 5x20
                // when moving vertically, with ShellP as its top-left corner.
                if (f.ShellDir == Direction.Left || f.ShellDir == Direction.Right)
                {
                    tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 20, 5);
                }
                else
                {
                    tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 5, 20);
                }
                if (tfb.Intersects(tank1Rectangle))
                {
                    // Only hp is lowered here; ArtificialIntelligence.siwang picks up tanks at 0
                    // or below on its next pass.
                    tank.hp -= f.Totalaggressivity;
                    //加入爆炸动画
                    MapManagerState.explosions.Add(new explosionNode(f.ShellP));

                    //播放音效
                    if (GameMain.yinb == true)
                    {
                        MapManagerState.baozha.Play();
                    }
                    //待删除列表
                    Action.jiazaifure.swfires.Add(f);
                }
            }
        }

        //检测子弹是否碰撞玩家坦克
        public static void dpdtkpc(Fire f)
        {
            //以xy左上角坐标  坦克内圈最小，内圈长宽为48
            Rectangle tank1Rectangle = new Rectangle((int)(User.user.chuzhan.X + 17.65), (int)(User.user.chuzhan.Y + 17.65), 48, 48);
            Rectangle tfb;
            //根据子弹方向的不同选择
            if (f.ShellDir == Direction.Left || f.ShellDir == Direction.Right)
            {
                tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 20, 5);
            }
            else
            {
                tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 5, 20);
            }
            if (tfb.Intersects(tank1Rectangle))
            {
                // Damage goes to the stat copy in dqzdsx, not to the chuzhan object.
                User.dqzdsx.hp -= f.Totalaggressivity;
                //播放音效
                if (User.dqzdsx.hp <= 0 && User.dqzdsx.tank >= 1)
                {
                    User.dqzdsx.tank -= 1;
                    User.user.chushichuzhan();
                    User.dqzdsx.swchushsheng();

                    if (GameMain.yinb == true)
                    {
                        MapManagerState.siwang.Play();
                    }
                }
                // The explosion sound plays on every hit, including a fatal one where siwang also
                // plays.
                if (GameMain.yinb == true)
                {
                    MapManagerState.baozha.Play();
                }

                //加入爆炸动画
                MapManagerState.explosions.Add(new explosionNode(f.ShellP));
                //待删除列表
                Action.jiazaifure.swfires.Add(f);
            }
        }

        //子弹碰撞子弹的检测
        public static void ddppzz(Fire f)
        {
            Rectangle tfb;
            //根据子弹方向的不同选择
            if (f.ShellDir == Direction.Left || f.ShellDir == Direction.Right)
            {
                tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 20, 5);
            }
            else
            {
                tfb = new Rectangle((int)f.ShellP.X, (int)f.ShellP.Y, 5, 20);
            }
            // Every bullet in jiazaifure.fires that overlaps f is queued together with f, so f can
            // be added to swfires more than once.
            foreach (Fire f1 in Action.jiazaifure.fires)
            {
                Rectangle tfb1;
                if (f1.ShellDir == Direction.Left || f1.ShellDir == Direction.Right)
                {
                    tfb1 = new Rectangle((int)f1.ShellP.X, (int)f1.ShellP.Y, 20, 5);
                }
                else
                {
                    tfb1 = new Rectangle((int)f1.ShellP.X, (int)f1.ShellP.Y, 5, 20);
                }
                //相碰，删掉双方
                if (tfb.Intersects(tfb1))
                {
                    //加入爆炸动画
                    MapManagerState.explosions.Add(new explosionNode(f1.ShellP));
                    //播放音效
                    if (GameMain.yinb == true)
                    {
                        MapManagerState.baozha.Play();
                    }
                    //待删除列表
                    Action.jiazaifure.swfires.Add(f1);
                    //待删除列表
                    Action.jiazaifure.swfires.Add(f);
                }
            }
        }
    }
}
