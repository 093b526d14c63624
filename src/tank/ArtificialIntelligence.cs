/*
 * Drives the enemy tanks each frame: dzx calls dtkxd and then lets each tank's ddong delegate
 * produce the SpriteEffects value that dDraw uses. dtkxd first removes the tanks queued as dead on
 * the previous pass and spawns replacements. It then queues newly dead tanks, fires on a fixed
 * count, and, when a tank's zt flag is set, either keeps the tank going through gaiweizhi or picks
 * a random turn. A chosen turn is stored as text in xzds with pbj set, and zqpj applies it to dr
 * at the tank's next turn point.
 */
using System;
using System.Collections.Generic;
using tankTest.pengzhuan;
using tankTest.State;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using tankTest.Action;

namespace tankTest.tank
{
    class ArtificialIntelligence
    {
        //待死亡清除列表
        public static List<Tank> swmd = new List<Tank>();
        //决定哪辆坦克去向
        public static void dtkxd()
        {
            // Removal happens before the foreach below, because changing a List while enumerating
            // it throws InvalidOperationException.
            qdsw();
            foreach (Tank kt in Tankxinxi.zhandoutank)
            {
                //判断死亡
                siwang(kt);
                // A dead tank neither fires nor turns; qdsw removes it next frame.
                if (kt.hp <= 0)
                {
                    continue;
                }
                //判断发炮
                fpd(kt);
                //判断是否转值
                if (kt.zt == true)
                {
                    //只转一次 图片更改
                    kt.zt = false;
                    kt.Texturechange = 0;
                    // The turn chosen at the previous blocked check is applied before the path
                    // ahead is tested, so jiance sees the new direction.
                    zqpj(kt);

                    if (pjiance.jiance(kt,kt.dr, State.MapManagerState.gameMap[State.MapManagerState.dangqian]) == true)
                    {
                        kt.ddong = new donghuaweituo(kt.gaiweizhi);
                    }
                    else
                    {
                        // Next(1, 4) excludes its upper bound, so it gives 1, 2 or 3, one value
                        // for each turn kind.
                        Random s1 = new Random();
                        int ss1 = s1.Next(1, 4);
                        if (ss1 == 1)
                        {
                            kt.ddong = new donghuaweituo(ChangeDirection.clockwise90);
                            kt.xzds = "右90";
                        }
                        else if (ss1 == 2)
                        {
                            kt.ddong = new donghuaweituo(ChangeDirection.inverse90);
                            kt.xzds = "左90";
                        }
                        else if (ss1 == 3)
                        {
                            kt.ddong = new donghuaweituo(ChangeDirection.clockwise180);
                            kt.xzds = "180";
                        }
                        // Marks the turn as pending; dr is updated only by zqpj at the next zt
                        // point.
                        kt.pbj = true;
                    }
                }
            }
        }

        /// <summary>
        /// 转向修正，按记录的旋转更新坦克方向
        /// </summary>
        public static void zqpj(Tank tank)
        {
            // "右90" turns Up to Right, Right to Down, Down to Left and Left to Up; "左90" goes the
            // other way; "180" swaps opposite directions. pbj is cleared only when xzds matches
            // one of these three labels.
            if (tank.pbj == true)
            {
                if (tank.xzds == "右90")
                {
                    if (tank.dr == Direction.Up)
                    {
                        tank.dr = Direction.Right;
                    }
                    else if (tank.dr == Direction.Down)
                    {
                        tank.dr = Direction.Left;
                    }
                    else if (tank.dr == Direction.Left)
                    {
                        tank.dr = Direction.Up;
                    }
                    else if (tank.dr == Direction.Right)
                    {
                        tank.dr = Direction.Down;
                    }
                    tank.pbj = false;
                }
                else if (tank.xzds == "左90")
                {
                    if (tank.dr == Direction.Up)
                    {
                        tank.dr = Direction.Left;
                    }
                    else if (tank.dr == Direction.Down)
                    {
                        tank.dr = Direction.Right;
                    }
                    else if (tank.dr == Direction.Left)
                    {
                        tank.dr = Direction.Down;
                    }
                    else if (tank.dr == Direction.Right)
                    {
                        tank.dr = Direction.Up;
                    }
                    tank.pbj = false;
                }
                else if (tank.xzds == "180")
                {
                    if (tank.dr == Direction.Up)
                    {
                        tank.dr = Direction.Down;
                    }
                    else if (tank.dr == Direction.Down)
                    {
                        tank.dr = Direction.Up;
                    }
                    else if (tank.dr == Direction.Left)
                    {
                        tank.dr = Direction.Right;
                    }
                    else if (tank.dr == Direction.Right)
                    {
                        tank.dr = Direction.Left;
                    }
                    tank.pbj = false;
                }
            }
        }

        /// <summary>
        /// 判断死亡，加入待死亡清除列表
        /// </summary>
        /// <param name="tank"></param>
        public static void siwang(Tank tank)
        {
            //死亡
            if (tank.hp <= 0)
            {
                swmd.Add(tank);
            }
        }

        public static void fpd(Tank tank)
        {
            // Fires when the counter reaches 60, resets it to 0, and increments it to 1 straight
            // away, so a tank fires once every 60 calls: counts 1..59 pass and the 60th call
            // fires.
            if (tank.fpdjiange >= 60)
            {
                //图片更改
                tank.Texturechange = 0;
                tank.Tankmode = TankMode.Fire;
                jiazaifure.fires.Add(tank.foundFire());
                tank.fpdjiange = 0;
            }
            tank.fpdjiange++;
        }

        /// <summary>
        /// 清除死亡
        /// </summary>
        public static void qdsw()
        {
            // Each removed tank is replaced while Tankxinxi.i is below 17. The type index comes
            // from digk for the current map (mapIndex is 1-based) and selects an entry of dfbk,
            // whose clone is placed at a position from suiji(0).
            foreach (Tank tank in swmd)
            {
                Tankxinxi.zhandoutank.Remove(tank);
                //待产生数量
                if (Tankxinxi.i < 17)
                {
                    //生成坦克
                    Tank t = Tankxinxi.dfbk[Tankxinxi.digk[State.MapManagerState.mapIndex - 1][Tankxinxi.i]].Clone();
                    //产生位置
                    Vector2 p = Tankxinxi.suiji(0);
                    t.X = p.X;
                    t.Y = p.Y;
                    //加入战场
                    Tankxinxi.zhandoutank.Add(t);
                    //坦克顺序递加
                    Tankxinxi.i++;
                }
            }
            //清除
            swmd.Clear();
        }

        //挟持动画实现的函数
        public static void dzx()
        {
            dtkxd();
            //坦克计时器动画参数增加
            foreach (Tank item in Tankxinxi.zhandoutank)
            {
                // The delegate receives the direction, the tank and GameMain.Gametime, and its
                // result is stored in xz for dDraw.
                item.xz = item.ddong(item.dr, item, GameMain.Gametime);
            }

            
        }

        //进入游戏界面的渲染
        public static void dDraw()
        {
            foreach (Tank tank in Tankxinxi.zhandoutank)
            {
                // Drawn at (X, Y), scaled to 0.7, with xz as the flip effect; this must run inside
                // an active SpriteBatch Begin/End pair.
                GameMain.spriteBatch.Draw(tank.ShowTexture, new Vector2(tank.X,tank.Y), null, Color.White,
                    0f, Vector2.Zero, 0.7f, tank.xz, 0);
            }
            
            
        }
    }
}
