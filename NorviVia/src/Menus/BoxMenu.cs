/*
 * Lays out menu columns side by side inside one rectangle, and each column shows one item at a
 * time. Switching between items in a column is animated as a vertical wipe. AddHorizontal adds a
 * column and re-splits the area through SetPositions, so a column must exist before AddMenuItem
 * fills it with items fitted to that column's inner rectangle. NextX and PreviousX move the
 * selected column, while NextY and PreviousY change the row inside it and queue a transition.
 * Update advances only the head of that queue on each call, and Draw splits the animating column
 * between the outgoing and incoming item at the transition's current Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorviVia.Core;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace NorviVia.Menus
{
    /// <summary>
    /// Pairs a column's full rectangle with an inner one inset by an eighth of the width and height
    /// on every side, leaving three quarters of each dimension; for example (0, 0, 200, 300) gives
    /// an inner (25, 37, 150, 225), with the 37.5 truncated by the int cast.
    /// </summary>
    struct BoxMenuItemPosition 
    {
        public Rectangle position;
        public Rectangle texturePosition;

        public BoxMenuItemPosition(Rectangle position) 
        {
            this.position = position;
            texturePosition = new Rectangle(
                (int)(position.X + position.Width * .125f),
                (int)(position.Y + position.Height * .125f),
                (int)(position.Width - position.Width * .25f),
                (int)(position.Height - position.Height * .25f));
        }
    }


    /// <summary>
    /// One pending slide between two items of a column: From is the item being left, To the one now
    /// selected, Horizontal the column index, Up the direction, and CurrentY the screen row where
    /// the two images meet, which Update moves on each call.
    /// </summary>
    struct TransistionInfo 
    {
        public BoxMenuItem From;
        public BoxMenuItem To;

        public bool Up;
        public int Horizontal;
        public int CurrentY;

        public TransistionInfo(BoxMenuItem from, BoxMenuItem to, int horizontal, bool up, int startY) 
        {
            From = from;
            To = to;
            Horizontal = horizontal;
            Up = up;
            CurrentY = startY;
        }
    }
    public class BoxMenu : Menu<List<BoxMenuItem>>
    {
        private Texture2D unselectableTexture;
        private Color baseBackGroundColor;

        private Texture2D selectedTexture;
        private Texture2D unselectedTexture;

        /// <summary>
        /// Screen rectangle that the columns divide equally by width; its height also sets the
        /// animation step used in Update.
        /// </summary>
        private Rectangle menuArea;
        private int selectedX;
        /// <summary>
        /// Holds one remembered row per column, added alongside each column in AddHorizontal, so
        /// moving between columns keeps each column's own row while selectedX picks which column is
        /// active.
        /// </summary>
        private List<int> selectedY;

        /// <summary>
        /// One entry per column, replaced wholesale by SetPositions; it stays empty until the first
        /// AddHorizontal, so AddMenuItem cannot run before that.
        /// </summary>
        private List<BoxMenuItemPosition> positions;

        /// <summary>
        /// First-in, first-out list of transitions; only index 0 is animated and drawn, and later
        /// entries wait until the head finishes.
        /// </summary>
        private List<TransistionInfo> transistionQueue;


        /// <summary>
        /// Uses the content asset at Menus\Padlock as the picture drawn for items that are not
        /// selectable.
        /// </summary>
        public BoxMenu(Rectangle menuArea, Game parent, Color baseBackGroundColor)
            :this(menuArea, parent, baseBackGroundColor, parent.Content.Load<Texture2D>("Menus\\Padlock"))
        {
        }

        public BoxMenu(Rectangle menuArea, Game parent, Color baseBackGroundColor, Texture2D unselectableTexture)
            : base(parent)
        {
            unselectedTexture = parent.Content.Load<Texture2D>("Menus\\CircleGradientDarkCenter");
            selectedTexture = parent.Content.Load<Texture2D>("Menus\\CircleGradientLightCenter");
            this.baseBackGroundColor = baseBackGroundColor;
            this.unselectableTexture = unselectableTexture;
            this.menuArea = menuArea;
            selectedX = 0;
            selectedY = new List<int>();

            positions = new List<BoxMenuItemPosition>();
            transistionQueue = new List<TransistionInfo>();
        }

        /// <summary>
        /// Returns the shown item of the selected column; a column with no items makes the List
        /// indexer throw.
        /// </summary>
        public MenuItem Current
        {
            get { return items[selectedX][selectedY[selectedX]]; }
        }

        /// <summary>
        /// The overloads without isSelectable pass false, and those without args pass an empty
        /// array, so every call ends in the last overload.
        /// </summary>
        public void AddMenuItem(int horizontal, IFadeable[] name, Texture2D texture, MenuItemAction action)
        {
            AddMenuItem(horizontal, name, texture, action, false, new string[0]);
        }

        public void AddMenuItem(int horizontal, IFadeable[] name, Texture2D texture, MenuItemAction action, params string[] args)
        {
            AddMenuItem(horizontal, name, texture, action, false, args);
        }

        public void AddMenuItem(int horizontal, IFadeable[] name, Texture2D texture, MenuItemAction action, bool isSelectable)
        {
            AddMenuItem(horizontal, name, texture, action, isSelectable, new string[0]);
        }

        /// <summary>
        /// The column must already exist through AddHorizontal; the item receives the column's
        /// inner rectangle as it is at this moment, and any index outside the column range throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void AddMenuItem(int horizontal, IFadeable[] name, Texture2D texture, MenuItemAction action, bool isSelectable, params string[] args)
        {
            if (horizontal >= 0 && horizontal < items.Count)
            {
                items[horizontal].Add(new BoxMenuItem(name, GraphicsDevice, positions[horizontal].texturePosition, texture, isSelectable, action, args));
            }
            else
            {
                throw new IndexOutOfRangeException("No menu at that position");
            }
        }


        /// <summary>
        /// Appends an empty column with row 0 selected, then re-splits the menu width, so every
        /// existing column becomes narrower.
        /// </summary>
        public void AddHorizontal()
        {
            items.Add(new List<BoxMenuItem>());
            selectedY.Add(0);
            SetPositions();
        }

        public void NextX()
        {
            NextX(true);
        }

        /// <summary>
        /// Moves one column to the right; past the last column, loop wraps to 0, and otherwise the
        /// selection stays on the last column. Horizontal moves queue no transition, and the
        /// parameterless NextX wraps.
        /// </summary>
        public void NextX(bool loop)
        {
            selectedX++;

            if (selectedX >= items.Count)
            {
                if (loop)
                {
                    selectedX = 0;
                }
                else
                {
                    selectedX = (items.Count) - 1;
                }
            }
        }

        /// <summary>
        /// Vertical moves default to no wrapping, unlike NextX and PreviousX.
        /// </summary>
        public void NextY()
        {
            NextY(false);
        }

        /// <summary>
        /// The row changes before the checks, so the queued transition takes From as the previous
        /// row and To as the new one, starting at the inner rectangle's bottom edge. Example: in a
        /// column of 3 at row 2 with loop, the row becomes 3, wraps to 0, and From is row 2 while
        /// To is row 0. Without loop the row is clamped to the last one and nothing is queued.
        /// </summary>
        public void NextY(bool loop)
        {
            selectedY[selectedX]++;

            if (selectedY[selectedX] >= items[selectedX].Count)
            {
                if (loop)
                {
                    selectedY[selectedX] = 0;
                    transistionQueue.Add(new TransistionInfo(items[selectedX][items[selectedX].Count - 1], items[selectedX][selectedY[selectedX]], selectedX, true, positions[selectedX].texturePosition.Bottom));
                }
                else
                {
                    selectedY[selectedX] = items[selectedX].Count - 1;
                }
            }
            else
            {
                transistionQueue.Add(new TransistionInfo(items[selectedX][selectedY[selectedX] - 1], items[selectedX][selectedY[selectedX]], selectedX, true, positions[selectedX].texturePosition.Bottom));
            }
        }

        public void PreviousX()
        {
            PreviousX(true);
        }

        public void PreviousX(bool loop)
        {
            selectedX--;

            if (selectedX < 0)
            {
                if (loop)
                {
                    selectedX = items.Count - 1;
                }
                else
                {
                    selectedX = 0;
                }
            }
        }

        public void PreviousY()
        {
            PreviousY(false);
        }

        /// <summary>
        /// Mirrors NextY: the queued transition starts at the inner rectangle's top edge with Up
        /// false. From is the row below the new one, or row 0 when wrapping to the last row, and a
        /// clamped move queues nothing.
        /// </summary>
        public void PreviousY(bool loop)
        {
            selectedY[selectedX]--;

            if (selectedY[selectedX] < 0)
            {
                if (loop)
                {
                    selectedY[selectedX] = items[selectedX].Count - 1;
                    transistionQueue.Add(new TransistionInfo(items[selectedX][0], items[selectedX][selectedY[selectedX]], selectedX, false, positions[selectedX].texturePosition.Y));
                }
                else
                {
                    selectedY[selectedX] = 0;
                }
            }
            else
            {
                transistionQueue.Add(new TransistionInfo(items[selectedX][selectedY[selectedX] + 1], items[selectedX][selectedY[selectedX]], selectedX, false, positions[selectedX].texturePosition.Y));
            }
        }


        /// <summary>
        /// Moves the head's CurrentY by a thirtieth of the menu height per call, using integer
        /// division, and drops the head once CurrentY leaves the inner rectangle so the next
        /// transition can start. Example: with a menu height of 300 and an inner height of 225, the
        /// step is 10, and an upward transition starting at Bottom passes above Y after 23 calls.
        /// </summary>
        public void Update()
        {
            if (transistionQueue.Count > 0)
            {
                TransistionInfo info = transistionQueue[0];
                if (info.Up)
                {
                    info.CurrentY -= (menuArea.Height / 30);
                }
                else
                {
                    info.CurrentY += (menuArea.Height / 30);
                }

                // The struct was copied out of the list, so this write-back is what keeps the
                // changed CurrentY; without it the transition would never advance.
                transistionQueue[0] = info;

                if (transistionQueue[0].CurrentY < positions[transistionQueue[0].Horizontal].texturePosition.Y || transistionQueue[0].CurrentY > positions[transistionQueue[0].Horizontal].texturePosition.Bottom)
                {
                    transistionQueue.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Draws in two passes, first the column backgrounds and then each non-empty column's item;
        /// as with any SpriteBatch.Draw, it must run between Begin and End.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int x = 0; x < positions.Count; x++)
            {
                // The selected column gets selectedTexture and the others get unselectedTexture,
                // all tinted with baseBackGroundColor.
                if (x == selectedX) 
                {
                    spriteBatch.Draw(selectedTexture, positions[x].position, baseBackGroundColor);
                }
                else 
                {
                    spriteBatch.Draw(unselectedTexture, positions[x].position, baseBackGroundColor);
                }
            }

            for (int x = 0; x < items.Count; x++)
            {
                if (items[x].Count > 0)
                {
                    // Columns that are not animating draw their current row's texture, or the
                    // unselectable picture with its color scaled by .5f, followed by the item's
                    // name; the animating column draws no name.
                    if (transistionQueue.Count == 0 || transistionQueue[0].Horizontal != x)
                    {
                        if (items[x][selectedY[x]].IsSelectable)
                        {
                            spriteBatch.Draw(items[x][selectedY[x]].Texture, positions[x].texturePosition, Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(unselectableTexture, positions[x].texturePosition, Color.White *.5f);
                        }

                        items[x][selectedY[x]].Name.Draw(spriteBatch);
                    }
                    else
                    {
                        // Moving up, From fills the inner rectangle above CurrentY with the bottom
                        // slice of its texture, and To fills the part below with the top slice. As
                        // CurrentY rises, the old image leaves upward and the new one enters from
                        // below. Each slice's height scales the texture by its share of the inner
                        // height. Example: with inner Y 37, height 225, CurrentY 150 and a texture
                        // height of 256, From gets a destination height of 113, a source height of
                        // 128 and a source Y of 128, while To gets a destination height of 112 and
                        // a source height of 127 starting at 0.
                        if (transistionQueue[0].Up)
                        {
                            Rectangle toRectangleFrom = new Rectangle();
                            toRectangleFrom.X = positions[x].texturePosition.X;
                            toRectangleFrom.Y = positions[x].texturePosition.Y;
                            toRectangleFrom.Width = positions[x].texturePosition.Width;
                            toRectangleFrom.Height = transistionQueue[0].CurrentY - positions[x].texturePosition.Y;

                            Rectangle sourceRectangleFrom = new Rectangle();

                            sourceRectangleFrom.X = 0;

                            if (transistionQueue[0].From.IsSelectable)
                            {
                                sourceRectangleFrom.Width = transistionQueue[0].From.Texture.Width;
                                sourceRectangleFrom.Height = (int)(transistionQueue[0].From.Texture.Height * ((float)toRectangleFrom.Height / (float)positions[x].texturePosition.Height));
                                sourceRectangleFrom.Y = transistionQueue[0].From.Texture.Height - sourceRectangleFrom.Height;
                                spriteBatch.Draw(transistionQueue[0].From.Texture, toRectangleFrom, sourceRectangleFrom, Color.White);
                            }
                            else 
                            {
                                sourceRectangleFrom.Width = unselectableTexture.Width;
                                sourceRectangleFrom.Height = (int)(unselectableTexture.Height * ((float)toRectangleFrom.Height / (float)positions[x].texturePosition.Height));
                                sourceRectangleFrom.Y = unselectableTexture.Height - sourceRectangleFrom.Height;
                                spriteBatch.Draw(unselectableTexture , toRectangleFrom, sourceRectangleFrom, Color.White * .5f);
                            }


                            Rectangle toRectangleTo = new Rectangle();
                            toRectangleTo.X = positions[x].texturePosition.X;
                            toRectangleTo.Y = transistionQueue[0].CurrentY;
                            toRectangleTo.Width = positions[x].texturePosition.Width;
                            toRectangleTo.Height = positions[x].texturePosition.Height - (transistionQueue[0].CurrentY - positions[x].texturePosition.Y);

                            Rectangle sourceRectangleTo = new Rectangle();

                            sourceRectangleTo.X = 0;
                            sourceRectangleTo.Y = 0;

                            if (transistionQueue[0].To.IsSelectable)
                            {
                                sourceRectangleTo.Width = transistionQueue[0].To.Texture.Width;
                                sourceRectangleTo.Height = (int)(transistionQueue[0].To.Texture.Height * ((float)toRectangleTo.Height / (float)positions[x].texturePosition.Height));
                                spriteBatch.Draw(transistionQueue[0].To.Texture, toRectangleTo, sourceRectangleTo, Color.White);
                            }
                            else
                            {
                                sourceRectangleTo.Width = unselectableTexture.Width;
                                sourceRectangleTo.Height = (int)(unselectableTexture.Height * ((float)toRectangleTo.Height / (float)positions[x].texturePosition.Height));
                                spriteBatch.Draw(unselectableTexture, toRectangleTo, sourceRectangleTo, Color.White * .5f);
                            }
                        }
                        else
                        {
                            // Moving down is mirrored: From fills the area below CurrentY with the
                            // top slice of its texture, and To fills the area above with the
                            // bottom slice. As CurrentY grows, the old image leaves downward and
                            // the new one enters from the top.
                            Rectangle toRectangleFrom = new Rectangle();
                            toRectangleFrom.X = positions[x].texturePosition.X;
                            toRectangleFrom.Y = transistionQueue[0].CurrentY;
                            toRectangleFrom.Width = positions[x].texturePosition.Width;
                            toRectangleFrom.Height = positions[x].texturePosition.Height - (transistionQueue[0].CurrentY - positions[x].texturePosition.Y);

                            Rectangle sourceRectangleFrom = new Rectangle();
                            sourceRectangleFrom.X = 0;
                            sourceRectangleFrom.Y = 0;

                            if (transistionQueue[0].From.IsSelectable)
                            {
                                sourceRectangleFrom.Width = transistionQueue[0].From.Texture.Width;
                                sourceRectangleFrom.Height = (int)(transistionQueue[0].From.Texture.Height * ((float)toRectangleFrom.Height / (float)positions[x].texturePosition.Height));
                                spriteBatch.Draw(transistionQueue[0].From.Texture, toRectangleFrom, sourceRectangleFrom, Color.White);
                            }
                            else 
                            {
                                sourceRectangleFrom.Width = unselectableTexture.Width;
                                sourceRectangleFrom.Height = (int)(unselectableTexture.Height * ((float)toRectangleFrom.Height / (float)positions[x].texturePosition.Height));
                                spriteBatch.Draw(unselectableTexture, toRectangleFrom, sourceRectangleFrom, Color.White * .5f);
                            }

                            Rectangle toRectangleTo = new Rectangle();
                            toRectangleTo.X = positions[x].texturePosition.X;
                            toRectangleTo.Y = positions[x].texturePosition.Y;
                            toRectangleTo.Width = positions[x].texturePosition.Width;
                            toRectangleTo.Height = transistionQueue[0].CurrentY - positions[x].texturePosition.Y;

                            Rectangle sourceRectangleTo = new Rectangle();

                            sourceRectangleTo.X = 0;
                            
                        
                            if (transistionQueue[0].To.IsSelectable)
                            {
                                sourceRectangleTo.Width = transistionQueue[0].To.Texture.Width;
                                sourceRectangleTo.Height = (int)(transistionQueue[0].To.Texture.Height * ((float)toRectangleTo.Height / (float)positions[x].texturePosition.Height));
                                sourceRectangleTo.Y = transistionQueue[0].To.Texture.Height - sourceRectangleTo.Height;
                                spriteBatch.Draw(transistionQueue[0].To.Texture, toRectangleTo, sourceRectangleTo, Color.White);
                            }
                            else
                            {
                                sourceRectangleTo.Width = unselectableTexture.Width;
                                sourceRectangleTo.Height = (int)(unselectableTexture.Height * ((float)toRectangleTo.Height / (float)positions[x].texturePosition.Height));
                                sourceRectangleTo.Y = unselectableTexture.Height - sourceRectangleTo.Height;
                                spriteBatch.Draw(unselectableTexture, toRectangleTo, sourceRectangleTo, Color.White * .5f);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Integer division splits the width evenly and leaves any remainder unused at the right;
        /// for example, a width of 800 over 3 columns gives 266 each with 2 pixels left over. With
        /// no columns, nothing changes.
        /// </summary>
        private void SetPositions()
        {
            if (items.Count > 0)
            {
                int boxWidth = menuArea.Width / items.Count;
                positions = new List<BoxMenuItemPosition>();

                for (int x = 0; x < items.Count; x++)
                {
                    positions.Add(new BoxMenuItemPosition(
                    new Rectangle(
                        (x * boxWidth) + menuArea.X,
                        menuArea.Y,
                        boxWidth,
                        menuArea.Height)));

                    // Re-places every existing item's name on the new inner rectangle; the
                    // rectangle each item was given when it was added is not changed here.
                    for (int y = 0; y < items[x].Count; y++)
                    {
                        items[x][y].Name.BoxWidth = positions[x].texturePosition.Width;
                        items[x][y].Name.Position = new Vector2(positions[x].texturePosition.X, positions[x].texturePosition.Y);
                    }
                }
            }
        }
    }
}
