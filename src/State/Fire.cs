/*
 * Models one fired shell. It keeps the shell node, a screen position, a travel direction, a damage
 * total and an angle, and each Update call moves the position Shell.Speed pixels along the
 * direction's axis.
 */
using Microsoft.Xna.Framework;

namespace tankTest.State
{
    public class Fire
    {
        shellNode shell;
        Vector2 shellP;
        Direction shellDir;
        int totalaggressivity;
        float angle;

        public float Angle { get => angle; set => angle = value; }
        public shellNode Shell { get => shell; set => shell = value; }
        public int Totalaggressivity { get => totalaggressivity; set => totalaggressivity = value; }
        public Direction ShellDir { get => shellDir; set => shellDir = value; }
        public Vector2 ShellP { get => shellP; set => shellP = value; }

        public Fire(shellNode shellC,Vector2 shellBPC, Direction shellDirC, int totalaggressivityC,float ang)
        {
            Shell = shellC;
            ShellP = shellBPC;
            ShellDir = shellDirC;
            Totalaggressivity = totalaggressivityC;
            Angle = ang;
        }



        /// <summary>
        /// Writes the backing field shellP rather than ShellP, because the property returns a copy
        /// of the Vector2 struct and changing that copy's X or Y would not compile; a Direction
        /// outside the four cases leaves the shell where it is.
        /// </summary>
        public void Update()
        {
            switch(ShellDir)
            {
                case Direction.Up:
                    shellP.Y -= Shell.Speed;
                    break;
                case Direction.Down:
                    shellP.Y += Shell.Speed;
                    break;
                case Direction.Left:
                    shellP.X -= Shell.Speed;
                    break;
                case Direction.Right:
                    shellP.X += Shell.Speed;
                    break;
            }
        }
    }
}
