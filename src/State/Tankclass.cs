/*
 * Holds a tank type's catalogue data: name, texture, weapon name, blood, speed and price. All are
 * set through the constructor and can be read or replaced through plain properties that do no
 * checks.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace tankTest.State
{
    /// <summary>
    /// 坦克属性:名称、贴图、武器(武器威力，武器速度)、血量、速度、价格
    /// </summary>
    public class TankClass
    {
        /// <summary>
        /// 坦克名称
        /// </summary>
        private string _TankName;
        public string TankName
        {
            set { _TankName = value; }
            get { return _TankName; }
        }
        /// <summary>
        /// 坦克贴图
        /// </summary>
        private Texture2D _TankTexture;
        public Texture2D TankTexture
        {
            set { _TankTexture = value; }
            get { return _TankTexture; }
        }
        /// <summary>
        /// 坦克武器
        /// </summary>
        private string _TankArm;
        /// <summary>
        /// The weapon is stored only as a string name, not as a shell object.
        /// </summary>
        public string TankArm
        {
            set { _TankArm = value; }
            get { return _TankArm; }
        }
        /// <summary>
        /// 坦克血量
        /// </summary>
        private int _TankBlood;
        public int TankBlood
        {
            set { _TankBlood = value; }
            get { return _TankBlood; }
        }
        /// <summary>
        /// 坦克速度
        /// </summary>
        private int _TankSpeed;
        public int TankSpeed
        {
            set { _TankSpeed = value; }
            get { return _TankSpeed; }
        }
        /// <summary>
        /// 坦克价格
        /// </summary>
        private int _TankPrice;
        public int TankPrice
        {
            set { _TankPrice = value; }
            get { return _TankPrice; }
        }
        /// <summary>
        /// Copies each argument straight into its backing field, so values are stored unchecked and
        /// null or negative arguments are kept as given. TankTexture keeps the same reference that
        /// was passed in.
        /// </summary>
        public TankClass(string TankName, Texture2D TankTexture, string TankArm, int TankBlood, int TankSpeed, int TankPrice)
        {
            this._TankName = TankName;
            this._TankTexture = TankTexture;
            this._TankArm = TankArm;
            this._TankBlood = TankBlood;
            this._TankSpeed = TankSpeed;
            this._TankPrice = TankPrice;
        }

    }
}
