/*
 * Declares direction and motion enums, plus an animation delegate that takes a direction, tank and
 * int and returns sprite flip effects.
 */
using Microsoft.Xna.Framework.Graphics;
using tankTest.tank;

namespace tankTest.State
{
 public   enum Direction
    {
       Up,
       Down,
       Left,
       Right,
       stop

    }
    public   enum Motion
    {
        Click,
        Drag,
        Stop,
        m
    }
    public delegate SpriteEffects donghuaweituo(Direction dir, Tank tank, int timeC); //动画委托
}
