/*
 * Holds a piece of text together with the screen position where it is meant to be shown.
 */
namespace tankTest.State
{
    class TextNode
    {		
		//文本变量
		private string showtext;
		//文本坐标
		private Microsoft.Xna.Framework.Vector2 position;

        public string Showtext { get => showtext; set => showtext = value; }
        public Microsoft.Xna.Framework.Vector2 Position { get => position; set => position = value; }
    }
}
