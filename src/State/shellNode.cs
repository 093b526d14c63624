/*
 * Holds a shell's name, a rectangle named bufen, its speed and its aggressivity, and can copy
 * itself.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace tankTest.State
{
    public class shellNode
    {
        public string name="";
        public Rectangle bufen = new Rectangle();
        /// <summary>
        /// 属性  坐标移动
        /// </summary>
        /// 
        private float speed;
        public float Speed
        {
            get { return speed; }
            set { speed = value; }
        }
        private int aggressivity;
        public int Aggressivity
        {
            get { return aggressivity; }
            set { aggressivity = value; }
        }
        public shellNode( float s, int agg)
        {
            speed = s;
            aggressivity = agg;
        }
        public shellNode()
        { }

        /// <summary>
        /// MemberwiseClone copies every field. bufen is a struct and is copied by value, and name
        /// shares the same immutable string.
        /// </summary>
        public shellNode Clone()
        {
            //浅拷贝
            return (shellNode)this.MemberwiseClone();
        }
    }
}
