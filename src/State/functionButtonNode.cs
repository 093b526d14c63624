/*
 * Adds a string tag to buttonNode, and screens use this tag to decide what a tapped button does;
 * Function and GetFunction return the same stored value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using tankTest;

namespace tankTest.State
{
    class functionButtonNode:buttonNode
    {
        private string _function;
        public string Function
        {
            get { return _function; }
            set { _function = value; }
        }

        /// <summary>
        /// Everything except the tag goes straight to buttonNode; the building and menu buttons
        /// pass null for texB.
        /// </summary>
        public functionButtonNode(ContentManager content,Texture2D texB,Texture2D texC,Vector2 position,float angle,Rectangle rect,string function)
            :base(content,texB,texC,position,angle,rect)
        {
            _function = function;
        }
        public string GetFunction()
        {
            return Function;
        }
      
    }
    
}
