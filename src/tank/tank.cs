/*
 * Holds a tank's stats, position, animation frames and state flags, moves it in 24-pixel steps,
 * and builds Fire shells from its facing. gaiweizhi works only while zt is false. It calls
 * RunAndFire.RunFire for the sprite and flip, adds speed to X or Y on each call, and sets zt true
 * at the end of a step. The three fire builders pick a spawn point on the sprite's edge from dr
 * and differ only in shell and damage source. Clone makes a shallow copy that shares its frame
 * list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using tankTest.Action;
using tankTest.User;
using Microsoft.Xna.Framework;
using tankTest.State;
using tankTest.tank;
namespace tankTest.tank
{
    public  class Tank
    {
        public string tankName="";
        public int gongji;
        public int jiage;
        public int hp;
        public int ap;
        public int aphf;
        public float sudu;
        /// <summary>
        /// 位置
        /// </summary>
        public float X = 446.35f;
        public float Y = 414.35f;
        public Texture2D zhantu;
        /// <summary>
        /// 坦克显示的图片
        /// </summary>
        public Texture2D ShowTexture;
        
        /// <summary>
        /// 坦克图片组
        /// </summary>
        public List<Texture2D> tu = new List<Texture2D>();

        public donghuaweituo ddong = new donghuaweituo(dongzuo.kong);
        public  string leixing="";
        /// <summary>
        /// Last flip from RunFire, returned again by gaiweizhi on calls that do not move.
        /// </summary>
        public SpriteEffects xz;
        public Direction dr;
        public bool pbj=false;//判逼近
        public string xzds="";
        /// <summary>
        /// Distance moved so far in the current step, kept on the instance that gaiweizhi is called
        /// on.
        /// </summary>
        private float i;//坐标移动的累计值
        public int fpdjiange;
        /// <summary>
        /// False while a step is in progress, and gaiweizhi moves only then. Both the end of a step
        /// and the end of an animation set it back to true.
        /// </summary>
        public bool zt = true;
        private int textureNum;//资源数组个数，帧数
        private int texturechange;//滑动图片数字
        private int time;
        /// <summary>
        /// 方向坐标开始位置
        /// </summary>
        private int dirBeginNum;
        /// <summary>
        /// 坦克当前运行状态开始文件
        /// </summary>
        private int runBegin;
        /// <summary>
        /// 坦克当前运行状态结束文件
        /// </summary>
        private int runEnd;
        /// <summary>
        /// 坦克状态标志位
        /// </summary>
        private TankMode tankmode;
        public string shellName;
        
        /// <summary>
        /// 开始位置和结束位置
        /// </summary>
        public int RunBegin
        {
            get { return runBegin; }
            set { runBegin = value; }
        }
        public int RunEnd
        {
            get { return runEnd; }
            set { runEnd = value; }
        }
        /// <summary>
        /// 获取设置当前坦克状态
        /// </summary>
        public TankMode Tankmode
        {
            set { tankmode = value; }
            get { return tankmode; }
        }

        /// <summary>
        /// 属性 资源数组个数，帧数
        /// </summary>
        public int TextureNum
        {
            get { return textureNum; }
            set { textureNum = value; }
        }

        /// <summary>
        /// 属性  滑动图片数字
        /// </summary>
        /// 
        public int Texturechange
        {
            get { return texturechange; }
            set { texturechange = value; }
        }
        /// <summary>
        /// 属性
        /// </summary>
        /// 
        public int Time
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// 属性  方向开始位置
        /// </summary>
        /// 
        public int DirBeginNum
        {
            get { return dirBeginNum; }
            set { dirBeginNum = value; }
        }
        public void OnLoad()
        {
        }
        /// <summary>
        /// 移动过程和方向
        /// </summary>
        /// 
        public SpriteEffects gaiweizhi(Direction dir,Tank tank,int timeC)
        {
            if (tank.zt==false)
            {
                float su = 0;
                // The tank in User.user.chuzhan moves at User.dqzdsx.sudu; any other tank uses its
                // own sudu.
                if (User.user.chuzhan==tank)
                {
                    su = User.dqzdsx.sudu;
                }
                else
                {
                    su = tank.sudu;
                }
                // An fpdjiange strictly between 15 and 90 forces Run mode before the frame range
                // is chosen.
                if (tank.fpdjiange>15&&tank.fpdjiange<90)
                {
                    tank.Tankmode = TankMode.Run;
                }
                // RunFire runs before the position update and may itself set zt true when an
                // animation ends, which stops movement from the next call on.
                xz=RunAndFire.RunFire(dir, tank, timeC);
                if (dir==Direction.Up)
                {
                    // Each call moves su until one more move would reach 24, then moves only the
                    // remainder so the step totals exactly 24. Example: su 5 moves 5, 5, 5, 5,
                    // then 4.
                    if (i + su < 24)
                    {
                        i = i + su;
                        // Position changes go to the tank argument, while i belongs to this
                        // instance.
                        tank.Y = tank.Y - su;
                    }
                    else
                    {
                        tank.Y = tank.Y - 24 + i;
                        i = 0;
                        tank.zt = true;
                    }
                }
                else if (dir==Direction.Down)
                {
                    if (i + su < 24)
                    {
                        i = i + su;
                        tank.Y = tank.Y + su;
                    }
                    else
                    {
                        tank.Y = tank.Y + 24 - i;
                        i = 0;
                        tank.zt = true;
                    }
                }
                else if (dir==Direction.Left)
                {
                    if (i + su < 24)
                    {
                        i = i + su;
                        tank.X = tank.X - su;
                    }
                    else
                    {
                        tank.X = tank.X - 24 + i;
                        i = 0;
                        tank.zt = true;
                    }
                }
                else if (dir==Direction.Right)
                {
                    if (i + su < 24)
                    {
                        i = i + su;
                        tank.X = tank.X + su;
                    }
                    else
                    {
                        tank.X = tank.X + 24 - i;
                        i = 0;
                        tank.zt = true;
                    }
                }
            }
            return xz;
        }
        /// <summary>
        /// 查询方向子弹坐标
        /// </summary>
        /// 
        public Fire foundFire()
        {
            // A dr other than the four directions, such as stop, leaves fire null.
            Fire fire = null;
            switch (dr)
            {
                case Direction.Up:
                    // Spawn points use 0.7 of the texture size. Up is centered on the top edge and
                    // Down on the bottom edge, while Left and Right sit at the vertical middle of
                    // their edge. Damage is this tank's gongji plus the shell's Aggressivity, and
                    // the shell passed in is a Clone of the entry for shellName.
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7 / 2), Y), State.Direction.Up, gongji + jiazaifure.pdxinxi[shellName].Aggressivity, 1.5f); ;
                    break;
                case Direction.Down:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7 / 2), Y + (int)(ShowTexture.Height * 0.7)), State.Direction.Down, gongji + jiazaifure.pdxinxi[shellName].Aggressivity, 4.65f); ;
                    break;
                case Direction.Left:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X , Y + (int)(ShowTexture.Height * 0.7 / 2)), State.Direction.Left, gongji + jiazaifure.pdxinxi[shellName].Aggressivity, 0f); ;
                    break;
                case Direction.Right:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7), Y + (int)(ShowTexture.Height * 0.7/2)), State.Direction.Right, gongji + jiazaifure.pdxinxi[shellName].Aggressivity, 3.1f); ;
                    break;
            }
            return fire;
        }
        /// <summary>
        /// 机器人查询方向子弹坐标
        /// </summary>
        /// 
        public Fire JfoundFire()
        {
            Fire fire = null;
             // Damage here adds User.dqzdsx.gongji rather than this tank's gongji; spawn points
             // match foundFire.
             int gj= jiazaifure.pdxinxi[shellName].Aggressivity + User.dqzdsx.gongji ;
            switch (dr)
            {
                case Direction.Up:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X+ (int)(ShowTexture.Width * 0.7 / 2), Y), State.Direction.Up,gj, 1.55f); ;
                    break;
                case Direction.Down:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7 / 2), Y + (int)(ShowTexture.Height * 0.7)), State.Direction.Down,gj, 4.65f); ;
                    break;
                case Direction.Left:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X , Y + (int)(ShowTexture.Height * 0.7 / 2)), State.Direction.Left, gj, 0f); ;
                    break;
                case Direction.Right:
                    fire = new Fire(jiazaifure.pdxinxi[shellName].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7), Y + (int)(ShowTexture.Height * 0.7 / 2)), State.Direction.Right, gj, 3.1f); ;
                    break;
            }
            return fire;
        }
        /// <summary>
        /// 电子头查询方向子弹坐标
        /// </summary>
        /// 
        public Fire Jdz()
        {
            Fire fire = null;
            // Always uses the shell stored under "41", whatever shellName holds. The Up case
            // computes the same damage inline.
            int gj = jiazaifure.pdxinxi["41"].Aggressivity +  User.dqzdsx.gongji;
            switch (dr)
            {
                case Direction.Up:
                    fire = new Fire(jiazaifure.pdxinxi["41"].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7 / 2), Y),  State.Direction.Up, jiazaifure.pdxinxi["41"].Aggressivity + User.dqzdsx.gongji, 1.55f); ;
                    break;
                case Direction.Down:
                    fire = new Fire(jiazaifure.pdxinxi["41"].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7 / 2), Y + (int)(ShowTexture.Height * 0.7)), State.Direction.Down, gj, 4.65f); ;
                    break;
                case Direction.Left:
                    fire = new Fire(jiazaifure.pdxinxi["41"].Clone(), new Vector2(X , Y + (int)(ShowTexture.Height * 0.7 / 2)), State.Direction.Left, gj, 0f); ;
                    break;
                case Direction.Right:
                    fire = new Fire(jiazaifure.pdxinxi["41"].Clone(), new Vector2(X + (int)(ShowTexture.Width * 0.7), Y + (int)(ShowTexture.Height * 0.7 / 2)), State.Direction.Right, gj, 3.1f); ;
                    break;
            }
            return fire;
        }

        //复制
        public Tank Clone()
        {
           //浅拷贝
            return (Tank)this.MemberwiseClone();
        }
    }


}
