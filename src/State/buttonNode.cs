/*
 * Defines touch buttons. BaseNode stores a normal texture, a pressed texture, a draw position, an
 * angle and a hit rectangle, and showTexture holds whichever texture is currently displayed.
 * buttonNode.whetherClick tests one touch location against the hit rectangle, swaps showTexture to
 * match the touch phase and reports that phase as a Motion value. Draw then renders showTexture at
 * Position. directionButtonNode adds a Direction that is set at construction and returned by
 * GetDirection.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace tankTest.State
{
    public class BaseNode
    {
        public Texture2D showTexture;


        Texture2D texturebegin;

        public Texture2D Texturebegin
        {
            get { return texturebegin; }
            set { texturebegin = value; }
        }
        Texture2D textureClick;

        public Texture2D TextureClick
        {
            get { return textureClick; }
            set { textureClick = value; }
        }

        Vector2 _position;

        public Vector2 Position
        {
            get { return _position; }
            set { _position = value; }
        }
        float _angle;

        public float Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }
        Rectangle _ButtonRect;

        public Rectangle ButtonRect
        {
            get { return _ButtonRect; }
            set { _ButtonRect = value; }
        }
        #region method
        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseNode(ContentManager content, Texture2D texB, Texture2D texC, Vector2 position, float angle, Rectangle rect)
        {
            
            texturebegin= texB;
            TextureClick = texC;
            // Starts with the unpressed look; whetherClick switches between the two textures
            // afterwards.
            showTexture = texturebegin;
            _position = position;
            _angle = angle;
            // The hit rectangle is independent of Position and of the scale passed to Draw, so
            // touches only line up when it covers the drawn image in screen pixels.
            _ButtonRect = rect;
        }
        #endregion
    }
    #region ButtonNode（类）
    public class buttonNode : BaseNode
    {
        private bool buttonClick;

        public buttonNode(ContentManager content, Texture2D texB, Texture2D texC, Vector2 position, float angle, Rectangle rect)
            : base(content, texB, texC, position, angle, rect)
        {

        }


        /// <summary>
        /// Inside ButtonRect it maps Pressed to Click, Moved to Drag and Released to Stop; outside
        /// it returns Motion.m and restores Texturebegin. For example, with rect (0,0,64,64), a
        /// press at (10,10) returns Click and shows TextureClick, and the same finger moved to
        /// (100,10) returns m.
        /// </summary>
        public Motion whetherClick(TouchLocation location)
        {
            TouchCollection touches = TouchPanel.GetState();
            // mo starts as m. The touch position is truncated to integers before the ButtonRect
            // test, so an x of 63.9 counts as 63.
            Motion mo = Motion.m;
            //通过对比单击位置判断是否单击按钮
          
            if (ButtonRect.Contains(new Point((int)location.Position.X, (int)location.Position.Y)))
            {
                // A touch inside the rectangle in any other state, such as Invalid, leaves
                // showTexture unchanged and returns Motion.m.
                switch (location.State)
                {
                    case TouchLocationState.Pressed:
                        showTexture = TextureClick;
              
                        mo = Motion.Click;
                        
                        break;
                    case TouchLocationState.Moved:
                        showTexture = TextureClick;
                      
                        mo = Motion.Drag;
                        break;
                    case TouchLocationState.Released:
                        showTexture = Texturebegin;
                        buttonClick = false;
                        mo = Motion.Stop;
                   
                        break;

                }

            }
            else
            {
                showTexture = Texturebegin;
                buttonClick = false;
                mo = Motion.m;
            }

            return mo;

        }




        public  void Draw(SpriteBatch batch, Color color,SpriteEffects SE,float Direnlarge)
        {
          
            // A null showTexture draws nothing. Rotation is always 0 and layer depth 1, with
            // Direnlarge as the uniform scale and SE as the flip.
            if (showTexture != null)
                batch.Draw(showTexture, Position
                   , null
                   , color,
                    0, Vector2.Zero, Direnlarge, SE, 1f);
        }
    }
    #endregion

    #region DirectionButtonNode（派生类）
    //方向Button
    public class directionButtonNode : buttonNode
    {
        Direction _NodeDirection;

        public Direction NodeDirection
        {
            get { return _NodeDirection; }
            set { _NodeDirection = value; }
        }

        public directionButtonNode(ContentManager content, Texture2D texB, Texture2D texC, Vector2 position, float angle, Direction direction, Rectangle rect)
            : base(content, texB, texC, position, angle, rect)
        {
            _NodeDirection = direction;
        }

        public Direction GetDirection()
        {
            return NodeDirection;
        }

    }
    #endregion










}
