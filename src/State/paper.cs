/*
 * Tracks note entries whose X step cycles with elapsed time. A paper holds a position and a
 * paperNode and forwards update time to it. CreatePaper fills a shared dictionary of named
 * paperNode entries with fixed Y values, and each paperNode counts time and advances PaperX.
 */
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace tankTest.State
{
    //纸条
    public class paper
    {
        private Vector2 position;
        public Vector2 Position
        {
            set { position = value; }
            get { return position; }
        }
        private paperNode paperNow;
        public paperNode PaperNow
        {
            get { return paperNow; }
            set { paperNow = value; }
        }
        public paper(Vector2 p,paperNode papernode)
        {
            Position = p;
            paperNow = papernode;
               
        }
          public int  swshijian;
        //纸条状态的更新方法
          public void paperUpdate(int time)
        {
            // No time is kept here; the node's own paperTime does the counting.
            paperNow.PaperUpdate(time);
          
               
          
        }

        
    }
    public class CreatePaper
    {
        public static Dictionary<string, paperNode> papers = new Dictionary<string, paperNode>();
        public static void create()
        {
            // Dictionary.Add throws on a repeated key, so a second call to create without clearing
            // papers fails on "3".
            papers.Add("3", new paperNode(0, "3"));
           
            papers.Add("1", new paperNode(4, "1"));
            papers.Add("2", new paperNode(3, "2"));
            papers.Add("5", new paperNode(5, "5"));
            papers.Add("4", new paperNode(7, "4"));
            
           
        }
    }
    public class paperNode
    {
        private int paperX;

        public int PaperX
        {
            get { return paperX; }
            set { paperX = value; }
        }
        private int paperY;
        private int paperTime = 0;
        public int PaperY
        {
            get { return paperY; }
            set { paperY = value; }
        }
        private string paperName="";

        public string PaperName
        {
            get { return paperName; }
            set { paperName = value; }
        }
        public paperNode(int y, string name) {
            paperX = 0;
            paperY = y;
            paperName = name;
        }

        public void PaperUpdate(int time)
        {

            paperTime += time;
            // PaperX runs 0 to 10 and then wraps: at 10 the next step sets it to 0, so a full
            // cycle is 11 steps of at least 60 time units each.
            if (paperTime >= 60)
            {
                if (paperX < 10)
                {
                    paperX++;

                }
                else
                {
                    paperX = 0;


                }
                paperTime = 0;
            }
        }
        

        public paperNode Clone()
        {

            // All fields are ints or a string, so the shallow copy changes independently of the
            // original.
            return (paperNode)MemberwiseClone();
        }


    }
}
