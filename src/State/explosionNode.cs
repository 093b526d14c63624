/*
 * Plays a ten-frame explosion at a point. The constructor loads the frames into a list shared by
 * all instances, Update advances one frame per call, and Draw shows the current frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace tankTest.State
{
    class explosionNode
    {
        //存储爆炸动画
        static List<Texture2D> TexturesEx = new List<Texture2D>();
		//炸开的位置
	    Vector2 explosionPosition;

	    public Vector2 ExplosionPosition
	    {
		    get { return explosionPosition; }
		    set { explosionPosition = value; }
	    }
        //爆炸时间累计,炸动画到下一张图的计数  爆炸动画播放数量
        int ExTime, ExNum;

        public explosionNode(Vector2 ex)
        {
            // Moves the draw origin 40 pixels up and left of the given point, e.g. (200,100)
            // becomes (160,60).
            ex.X = ex.X - 40;
            ex.Y = ex.Y - 40;
            explosionPosition = ex;
            for (int i = 1; i <= 10; i++)
            {

                TexturesEx.Add(GameMain.content.Load<Texture2D>("Map\\explosion\\" + i));





            }


         }
        //time 刷新时间
        //返回爆炸动画是否完成
        public bool Update(int time)
        {
            
            
            bool zt = false;
            ExTime += time;
            // ExNum goes from 1 to 9 over the first nine calls, which return true; from the tenth
            // call on it stays 9 and Update returns false.
            if (ExNum <9)
			{

                ExNum += 1;
                zt = true;
			}

            
            return zt;

        }
       public void Draw()
       {

           // ExNum ranges 0 to 9, so only the first ten frames in the shared list are ever drawn.
           GameMain.spriteBatch.Draw(TexturesEx[ExNum], explosionPosition, Color.White);

       }
    }

}
