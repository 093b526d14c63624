/*
 * Turns a direction input into the player tank's next animation step. dong runs only while the
 * tank's zt flag is set, and it clears the flag before choosing a donghuaweituo. When the
 * requested direction matches the current one, it asks pengzhuan.pjiance.jiance whether the move
 * is possible and returns either the tank's gaiweizhi move or kong; otherwise it returns a
 * ChangeDirection turn and updates the current direction. fpjc counts movement calls to end firing
 * mode, and DrawTank draws a tank with the shared effects.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using tankTest.State;
using tankTest.User;

namespace tankTest.tank
{
    class dongzuo
    {


        /// <summary>
        /// Counter used by fpjc; it only advances while the player tank is in TankMode.Fire.
        /// </summary>
        public static int fssj = 0;
        public static SpriteEffects effects;

        
        //刚刚面向
        public static Direction dr;




        //返回一个donghuaweituo 委托
        public static void dong(ref Direction yfx, Direction dfx, ref donghuaweituo donghua)
        {
            // yfx is the current facing and is set to dfx in place whenever a turn or move is
            // chosen; donghua is left untouched when zt is false. Within this file zt is set back
            // to true only by kong and by the blocked branches, so while it is false, dong ignores
            // input.
            if (User.user.chuzhan.zt )
            {
                User.user.chuzhan.Texturechange = 0;
                User.user.chuzhan.zt = false;
              



                if (yfx == Direction.Up)
                {
                    // dr records the facing before this input, while chuzhan.dr takes the
                    // requested direction.
                    dr = Direction.Up;


                    User.user.chuzhan.dr = dfx;
                    if (dfx == Direction.Up)
                    {
                        // A forward move happens only when the facing already matches the request
                        // and jiance on the current map returns true; dqyd is then set and fpjc
                        // counts one moving frame.
                        bool zt = pengzhuan.pjiance.jiance(User.user.chuzhan, Direction.Up, MapManagerState.gameMap[MapManagerState.dangqian]);

                        if (zt)
                        {
                            MapManagerState.dqyd = true;
                            fpjc();

                            donghua = new donghuaweituo(User.user.chuzhan.gaiweizhi);


                            yfx = Direction.Up;

                        }
                        else
                        {
                            donghua = new donghuaweituo(kong);
                            // kong also sets zt, so a blocked move leaves the tank ready for input
                            // on the next call.
                            User.user.chuzhan.zt = true;
                          }
                       


                    }
                    else if (dfx == Direction.Down)
                    {
                        // Opposite directions use clockwise180. clockwise90 is used for Up to
                        // Right, Right to Down, Down to Left and Left to Up, and inverse90 for the
                        // reverse quarter turns.
                        donghua = new donghuaweituo(ChangeDirection.clockwise180);
                        yfx = Direction.Down;

                    }
                    else if (dfx == Direction.Left)
                    {

                        donghua = new donghuaweituo(ChangeDirection.inverse90);
                        yfx = Direction.Left;

                    }
                    else if (dfx == Direction.Right)
                    {

                        donghua = new donghuaweituo(ChangeDirection.clockwise90);
                        yfx = Direction.Right;

                    }
                }
                else if (yfx == Direction.Down)
                {
                    dr = Direction.Down;
                    User.user.chuzhan.dr = dfx;
                    if (dfx == Direction.Up)
                    {

                        donghua = new donghuaweituo(ChangeDirection.clockwise180);
                        yfx = Direction.Up;


                    }
                    else if (dfx == Direction.Down)
                    {
                        bool zt = pengzhuan.pjiance.jiance(User.user.chuzhan, Direction.Down, MapManagerState.gameMap[MapManagerState.dangqian]);
                        if (zt)
                        {
                            MapManagerState.dqyd = true;
                            fpjc();
                            donghua = new donghuaweituo(User.user.chuzhan.gaiweizhi);


                            yfx = Direction.Down;

                        }
                        else
                        {
                            donghua = new donghuaweituo(kong);
                            User.user.chuzhan.zt = true;
                          }
                       

                    }
                    else if (dfx == Direction.Left)
                    {
                        donghua = new donghuaweituo(ChangeDirection.clockwise90);

                        yfx = Direction.Left;


                    }
                    else if (dfx == Direction.Right)
                    {

                        donghua = new donghuaweituo(ChangeDirection.inverse90);
                        yfx = Direction.Right;


                    }

                }
                else if (yfx == Direction.Left)
                {
                    User.user.chuzhan.dr = dfx;
                    dr = Direction.Left;
                    if (dfx == Direction.Up)
                    {
                        donghua = new donghuaweituo(ChangeDirection.clockwise90);
                        

                        yfx = Direction.Up;


                    }
                    else if (dfx == Direction.Down)
                    {
                        donghua = new donghuaweituo(ChangeDirection.inverse90);
                    

                        yfx = Direction.Down;


                    }
                    else if (dfx == Direction.Left)
                    {
                        bool zt = pengzhuan.pjiance.jiance(User.user.chuzhan, Direction.Left, MapManagerState.gameMap[MapManagerState.dangqian]);
                        if (zt)
                        {
                            MapManagerState.dqyd = true;
                            fpjc();

                            donghua = new donghuaweituo(User.user.chuzhan.gaiweizhi);


                            yfx = Direction.Left;

                        }
                        else
                        {
                            donghua = new donghuaweituo(kong);
                            User.user.chuzhan.zt = true;
                          }
                       


                    }
                    else if (dfx == Direction.Right)
                    {
                        donghua = new donghuaweituo(ChangeDirection.clockwise180);


                        yfx = Direction.Right;


                    }

                }
                else if (yfx == Direction.Right)
                {
                    User.user.chuzhan.dr = dfx;
                    dr = Direction.Right;
                    if (dfx == Direction.Up)
                    {
                        donghua = new donghuaweituo(ChangeDirection.inverse90);
                      

                        yfx = Direction.Up;


                    }
                    else if (dfx == Direction.Down)
                    {
                        donghua = new donghuaweituo(ChangeDirection.clockwise90);

                        yfx = Direction.Down;


                    }
                    else if (dfx == Direction.Left)
                    {
                        donghua = new donghuaweituo(ChangeDirection.clockwise180);
                       

                        yfx = Direction.Left;


                    }
                    else if (dfx == Direction.Right)
                    {
                        bool zt = pengzhuan.pjiance.jiance(User.user.chuzhan, Direction.Right, MapManagerState.gameMap[MapManagerState.dangqian]);
                        if (zt)
                        {
                            MapManagerState.dqyd = true;
                            fpjc();
                            donghua = new donghuaweituo(User.user.chuzhan.gaiweizhi);


                            yfx = Direction.Right;

                        }
                        else
                        {
                            donghua = new donghuaweituo(kong);
                            User.user.chuzhan.zt = true;
                          }
                       

                    }

                }

            }


        }

        
        //开火机制
        public static void fpjc()
        {
            // In Fire mode each call adds one to fssj. The call that finds fssj at 17 resets it to
            // 0, switches to Run and then adds one, so the next firing period starts counting from
            // 1.
            if (User.user.chuzhan.Tankmode == TankMode.Fire)
            {
                if (fssj > 16)
                {
                    fssj = 0;

                    User.user.chuzhan.Tankmode = TankMode.Run;


                }
                fssj++;

            }


        }

        //画坦克和炮管
        public static void DrawTank(Tank dk)
        {



            // Draws at scale 0.7 with no rotation and layer depth 0, using the static effects
            // shared by every tank drawn.
            GameMain.spriteBatch.Draw(dk.ShowTexture, new Vector2(dk.X, dk.Y), null, Color.White, 0, Vector2.Zero, 0.7f, effects, 0);

        }   
        //返回一个空的特效
        public static SpriteEffects kong(Direction dir,Tank tank,int timeC)
        {
            // Matches the donghuaweituo signature; it only marks the tank ready and returns the
            // current effects.
            User.user.chuzhan.zt = true;

            return effects;

        
        }
    }
}
