/*
 * Shows one score board as a paged list under a title that names the board and shows the button
 * prompts. Setting IsLocal rebuilds the title and the list from either the local or the global
 * scores, and setting ScoreBoard reruns that rebuild for a new board. Board changes and exit are
 * not handled here: Update sends "NextBoard", "PreviousBoard" or "Exit" to the callback, and the
 * owner responds by assigning ScoreBoard.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Net;
using NorviVia.Core;
using NorviVia.Text;
using NorviVia.Text.SpecialCharacters;
using NorviVia.Input;
using NorviVia.Menus;

namespace NorviVia.ScoreBoards
{
    public class ScoreBoardScreen : GameScreen
    {
        PagedDisplayMenu scoreBoardDisplay;
        Texture2D backGround;
        FadeableBox titleBox;
        
        bool isLocal;
        List<Score> scores;

        ScoreBoard scoreBoard;
        SpriteFont spriteFont;
        Game parent;

        public ScoreBoard ScoreBoard
        {
            set
            {
                // The current mode is set again so that the title and the list are rebuilt for the
                // new board.
                scoreBoard = value;
                IsLocal = isLocal;
            }
        }
        public bool IsLocal
        {
            set
            {
                // The title is placed at the top of the title-safe area with a fixed height of 200
                // pixels, and it is rebuilt from scratch on every set.
                titleBox = new FadeableBox(new Rectangle(TitleSafeRectangle.X, TitleSafeRectangle.Y, TitleSafeRectangle.Width, 200), parent.GraphicsDevice);
                titleBox.Append(FadeableBox.Parse(scoreBoard.Title, spriteFont));
                // The line break is as tall as "Ag", which covers both ascender and descender
                // height, so the prompt line sits one text line below the title.
                titleBox.Append(new LineBreak(spriteFont.MeasureString("Ag").Y));
                titleBox.HorizontalJState = HorizontalJustify.Center;

                isLocal = value;
                if (value)
                {
                    // The prompt names the mode that X switches to, so local mode offers "Show
                    // Global".
                    titleBox.Append(FadeableBox.Parse(" [LSHOULDER] Previous ScoreBoard ----- [X] Show Global ----- Next ScoreBoard [RSHOULDER] ", spriteFont));
                    scores = scoreBoard.LocalScores;

                }
                else
                {
                    titleBox.Append(FadeableBox.Parse(" [LSHOULDER] Previous ScoreBoard ----- [X] Show Local ----- Next ScoreBoard [RSHOULDER] ", spriteFont));
                    scores = scoreBoard.GlobalScores;
                }
                
                // DoScores reads the scores field chosen just above, so it has to run last.
                DoScores();
            }
        }

        /// <summary>
        /// Default Constructor. Takes a callBack to return to main Menu
        /// </summary>
        /// <param name="callBack"></param>
        public ScoreBoardScreen(Game parent, SpriteFont spriteFont, Texture2D backGround, ScoreBoard scoreBoard, bool isLocal, CallbackAction callback) :base(callback)
        {
            this.parent = parent;
            this.spriteFont = spriteFont;
            this.backGround = backGround;
            this.scoreBoard = scoreBoard;
            // This has to come after scoreBoard is assigned, because the IsLocal setter reads
            // scoreBoard.Title and its score lists.
            IsLocal = isLocal;
        }

        public override void LoadContent(Game parent)
        {
            
        }

        public override void Update(InputManager input)
        {
            scoreBoardDisplay.Update();
            // Only player one's controller is read. The else-if chain handles at most one action
            // per frame, with X checked first.
            if (input.PlayerControllers[0].IsPressed(Buttons.X))
            {
                IsLocal = !isLocal;
                
            }
            else if(input.PlayerControllers[0].IsPressed(Buttons.RightShoulder))
            {
                callbackAction(new string[] { "NextBoard" });
            }
            else if(input.PlayerControllers[0].IsPressed(Buttons.LeftShoulder))
            {
                callbackAction(new string[] { "PreviousBoard" });
            }
            else if (input.PlayerControllers[0].IsPressed(Buttons.B))
            {
                callbackAction(new string[] { "Exit" });
            }
            else if(input.PlayerControllers[0].IsDirection(Direction.Up))
                scoreBoardDisplay.Previous(false);
            else if (input.PlayerControllers[0].IsDirection(Direction.Down))
                scoreBoardDisplay.Next(false);

        }


        public override void Draw(SpriteBatch spriteBatch)
        {
            // Items are drawn in order, so the title and the list appear on top of the background.
            spriteBatch.Draw(backGround, FullScreenRectangle, Color.White);
            titleBox.Draw(spriteBatch);
            scoreBoardDisplay.Draw(spriteBatch);
        }

        private void DoScores()
        {
            // A new menu is built on each rebuild, so the paging position returns to its start
            // when the mode or the board changes.
            scoreBoardDisplay = new PagedDisplayMenu(parent);
            if (scores.Count > 0)
            {
                for (int i = 0; i < scores.Count; i++)
                {
                    string value;
                    int time = scores.ElementAt(i).ScoreValue;

                    if (scoreBoard.IsTimed)
                    {
                        // For timed boards the value is divided by 60 and truncated to whole
                        // seconds. For example, 4530 becomes 75.5, then 75 seconds, which displays
                        // as "00:01:15".
                        TimeSpan timeSpan = new TimeSpan(0, 0, (int)(time / 60f));
                        value = timeSpan.ToString();
                    }
                    else
                    {
                        value = time.ToString();
                    }
                    string replaceValue = value;
                    // Ranks start at 1, giving lines such as "1 : name : 120".
                    scoreBoardDisplay.AddMenuItem(FadeableBox.Parse((i + 1).ToString() + " : " + scores.ElementAt(i).GamerTag + " : " + replaceValue, spriteFont));
                }
            }
            else
            {
                scoreBoardDisplay.AddMenuItem(FadeableBox.Parse("No Scores Found.", spriteFont));
            }
        }
    }
}
