/*
 * Runs the stage-selection screen: OnLoad loads nine stage buttons, their name labels, an animated
 * back button and a music track, and OnUpdate turns touches into state changes. Each stage button
 * is built locked or unlocked from the player's level through IsOpen. A touch on an unlocked stage
 * starts MapManagerState with that stage's map name, and a touch on the back button returns to
 * MainScreenState. OnUpdate also steps the back button through four frames and runs each label's
 * unstableTexure step. OnDraw paints the background, back button, stage buttons and labels in that
 * order, and OnExit stops the music that OnUpdate starts.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;
using tankTest.map;

namespace tankTest.State
{
    class tollState : IState
    {
        Texture2D backTexture;//background image
        //模式按钮
        functionButtonNode backNode;
        //back状态切换时间间隔
        int backIntervalTime = 60;
        /// <summary>
        /// Accumulated GameMain.Gametime since the back button last changed frame; it is reset to 0
        /// on each change.
        /// </summary>
        int backLastTime = 0;
        /// <summary>
        /// Current back-button frame, kept in 1..4; loadBack turns it into the asset names back1 to
        /// back4.
        /// </summary>
        int backnum = 1;
        /// <summary>
        /// Stage buttons. OnLoad adds only MapNode instances, and OnUpdate and OnDraw rely on that
        /// when they cast each entry to MapNode.
        /// </summary>
        List<functionButtonNode> nodes = new List<functionButtonNode>();
        //导入列表 文字
        List<unstabletextNode> textNodes = new List<unstabletextNode>();
        
        //音乐
        Song beijing2;
        
        /// <summary>
        /// Must run before OnUpdate or OnDraw, because both use the textures, buttons and song
        /// loaded here. Each call appends another nine labels and nine buttons to the lists.
        /// </summary>
        public void OnLoad()
        {
            // Sets the shared GameMain.statenum and GameMain.nowstate values before loading;
            // nowstate receives a new tollState object, not this one.
            GameMain.statenum = "";
            GameMain.nowstate = new tollState();

            //所有关卡文字
            Texture2D t = GameMain.content.Load<Texture2D>("Map\\Name\\liexi");
            // Each label is placed near the stage button it names. For example, liexi at (155,205)
            // sits by stage one, which is drawn at (145,240). The 0.5f is passed to
            // unstabletextNode unchanged.
            textNodes.Add(new unstabletextNode(t,new Vector2(155,205), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\mori");
            textNodes.Add(new unstabletextNode(t,new Vector2(415,270), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\mengyan");
            textNodes.Add(new unstabletextNode(t,new Vector2(310,215), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\yiwang");
            textNodes.Add(new unstabletextNode(t,new Vector2(210,130), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\qianye");
            textNodes.Add(new unstabletextNode(t,new Vector2(700,250), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\lunhui");
            textNodes.Add(new unstabletextNode(t,new Vector2(420, 80), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\tingyu");
            textNodes.Add(new unstabletextNode(t,new Vector2(600,280), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\zilin");
            textNodes.Add(new unstabletextNode(t,new Vector2(150,40), 0.5f));
            t = GameMain.content.Load<Texture2D>("Map\\Name\\zilunqianyu");
            textNodes.Add(new unstabletextNode(t, new Vector2(600, 80), 0.5f));


            // The static background is drawn at the top-left in OnDraw. The back button created
            // next starts on frame 1 for both of its textures and sits at (-10,380), with a
            // 100x100 touch area at the same spot. OnUpdate replaces its showTexture every frame.
            backTexture = GameMain.content.Load<Texture2D>("jidi\\toll\\back");
            //主页按钮
            backNode = new functionButtonNode(GameMain.content, loadBack(1), loadBack(1),
                new Vector2(-10, 380), 0, new Rectangle(-10, 380, 100, 100), "start");
            // These two textures are shared by every stage button and are passed to each one
            // together with the IsOpen result as its last argument.
            Texture2D blockade = GameMain.content.Load<Texture2D>("jidi\\toll\\blockade");
            Texture2D unblock = GameMain.content.Load<Texture2D>("jidi\\toll\\unblock");
            //基地1-9
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(145, 240), 0, new Rectangle(160, 250, 60, 60), "one",IsOpen(1, User.user.dengji)));
            // Each MapNode gets a 60x60 touch rectangle offset from its draw position (here by 10
            // on both axes) and a function string that OnUpdate maps to a map name. It is open
            // when the user's dengji meets the IsOpen threshold for its stage number.
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(400, 300), 0, new Rectangle(410, 310, 60, 60), "two",IsOpen(2, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(300, 240), 0, new Rectangle(310, 250, 60, 60), "three",IsOpen(3, User.user.dengji)));
            // The string for stage four is "Four" with a capital F, and the switch in OnUpdate
            // matches that exact spelling.
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(200, 150), 0, new Rectangle(210, 160, 60, 60), "Four",IsOpen(4, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(700, 270), 0, new Rectangle(710, 280, 60, 60), "five",IsOpen(5, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(420, 100), 0, new Rectangle(430, 110, 60, 60), "six", IsOpen(6, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(600, 300), 0, new Rectangle(610, 310, 60, 60), "seven", IsOpen(7, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(150, 60), 0, new Rectangle(160, 70, 60, 60), "eight", IsOpen(8, User.user.dengji)));
            nodes.Add(new MapNode(GameMain.content, blockade, unblock,
                new Vector2(600, 100), 0, new Rectangle(610, 110, 60, 60), "nine", IsOpen(9, User.user.dengji)));
            //音乐
            beijing2 = GameMain.content.Load<Song>("yinxiao\\xuanzefuben");
        }

        /// <summary>
        /// Returns true when level LV opens stage num. The required levels are 1, 2, 3, 5, 7, 10,
        /// 13, 16 and 20. Any other num returns false.
        /// </summary>
        private bool IsOpen(int num,int LV)
        {
            // The result stays false unless the matching case finds LV at or above its threshold,
            // so a num outside 1..9 or a low LV both give false. For example, LV 6 opens stages 1
            // to 4 but not stage 5, which needs 7.
            bool isopen = false;
            switch (num)
            {
                case 1:
                    if (LV >= 1)
                    {
                        isopen = true;
                    }
                    break;
                case 2:
                    if (LV >= 2)
                    {
                        isopen = true;
                    }
                    break;
                case 3:
                    if (LV >= 3)
                    {
                        isopen = true;
                    }
                    break;
                // Stage four is the first one that skips a level: it needs 5, not 4.
                case 4:
                    if (LV >= 5)
                    {
                        isopen = true;
                    }
                    break;
                case 5:
                    if (LV >= 7)
                    {
                        isopen = true;
                    }
                    break;
                case 6:
                    if (LV >= 10)
                    {
                        isopen = true;
                    }
                    break;
                case 7:
                    if (LV >= 13)
                    {
                        isopen = true;
                    }
                    break;
                case 8:
                    if (LV >= 16)
                    {
                        isopen = true;
                    }
                    break;
                case 9:
                    if (LV >= 20)
                    {
                        isopen = true;
                    }
                    break;
                default:
                    break;
            }
            return isopen;
        }

        /// <summary>
        /// Called once per frame. It advances the back-button animation, handles every current
        /// touch, and then updates the labels.
        /// </summary>
        public void OnUpdate()
        {
            // The stage music starts again whenever nothing is playing and GameMain.yinb is true,
            // so the track is replayed each time it ends.
            if (MediaPlayer.State != MediaState.Playing && GameMain.yinb == true)
            {
                MediaPlayer.Play(beijing2);
            }
            backLastTime += GameMain.Gametime;
            // The frame steps 1, 2, 3, 4, 1, ... each time the accumulated time passes 60. For
            // example, at backnum 4 the next step wraps to 1 and the timer restarts at 0.
            if (backLastTime > backIntervalTime)
            {
                if (backnum < 4)
                {
                    backnum += 1;
                }
                else
                {
                    backnum = 1;
                }
                backLastTime = 0;
            }
            backNode.showTexture = loadBack(backnum);
            // Every active touch point is checked against the back button and against all stage
            // buttons. A Drag counts the same as a Click.
            TouchCollection TC = TouchPanel.GetState();
            foreach (TouchLocation TL in TC)
            {
                //主界面的按键
                Motion mmotion = backNode.whetherClick(TL);
                switch (mmotion)
                {
                    case Motion.Drag:
                    case Motion.Click:
                        {
                            // The touch loop is not left here, so the stage buttons are still
                            // tested for the same touch after the state change is requested.
                            StateManager.ChangeState(new MainScreenState());
                            break;
                        }
                    case Motion.Stop:
                        break;
                }
                foreach (functionButtonNode fbn in nodes)
                {
                    Motion motion = fbn.whetherClick(TL);
                    switch (motion)
                    {
                        case Motion.Drag:
                        case Motion.Click:
                            {
                                // The function string set in OnLoad selects the map name passed to
                                // MapManagerState; a locked stage ignores the touch.
                                switch (fbn.GetFunction())
                                {
                                    case "one":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("liexi"));
                                        }
                                        break;
                                    case "two":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("mori"));
                                        }
                                        break;
                                    case "three":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("mengyan"));
                                        }
                                        break;
                                    case "Four":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("yiwang"));
                                        }
                                        break;
                                    case "five":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("qianye"));
                                        }
                                        break;
                                    case "six":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("lunhui"));
                                        }
                                        break;
                                    case "seven":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("tingyu"));
                                        }
                                        break;
                                    case "eight":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("zilin"));
                                        }
                                        break;
                                    case "nine":
                                        if (((MapNode)fbn).isopen == true)
                                        {
                                            StateManager.ChangeState(new MapManagerState("zilunqianyu"));
                                        }
                                        break;
                                }
                                break;
                            }
                        case Motion.Stop:
                            break;
                    }
                }
            }
            // Labels are updated after the touches, once per frame each.
            foreach(unstabletextNode u in textNodes)
            {
                u.unstableTexure();
            }
        }

        /// <summary>
        /// Builds the asset path from the frame number; for example, 3 gives jidi\toll\back3.
        /// </summary>
        private Texture2D loadBack(int num)
        {
            return GameMain.content.Load<Texture2D>("jidi\\toll\\back" + num);
        }
        
        
        private bool LoadAndExit()
        {
            return true;
        }
        /// <summary>
        /// Must run inside an active Begin/End pair on GameMain.spriteBatch. With deferred sorting,
        /// later draws cover earlier ones, so the background goes first and the labels last.
        /// </summary>
        public void OnDraw()
        {
            GameMain.spriteBatch.Draw(backTexture, Vector2.Zero, null, Color.White);
            GameMain.spriteBatch.Draw(backNode.showTexture, backNode.Position, Color.White);
            foreach (MapNode fbn in nodes)
            {
                fbn.Draw();
            }
            foreach(unstabletextNode u in textNodes)
            {
                u.Draw();
            }
        }
        /// <summary>
        /// Stops the MediaPlayer so that the stage music started in OnUpdate ends when this state
        /// exits.
        /// </summary>
        public void OnExit()
        {
            MediaPlayer.Stop();
        }
    }
}
