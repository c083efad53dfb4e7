/*
 * Keeps a list of text items split into pages of ten, plus one selected index from which the
 * current page is derived. Next and Previous move item by item and skip items that can't be
 * selected, while NextPage and PreviousPage jump to the first item of another page. With animation
 * on, added items start transparent and each page change fades the old page out and the new one
 * in; fading items sit in a list that Update advances every frame. Adding an item lays out every
 * item again vertically and resizes the black background drawn behind the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Core;

namespace NorviVia.Menus
{
    public class PlainTextMenu : Menu<PlainTextMenuItem>
    {
        /// <summary>
        /// When true, added items start fully transparent and page changes start fades.
        /// </summary>
        protected bool isAnimated;

        protected int itemsPerPage = 10;

        /// <summary>
        /// Items whose fade is running; Update advances them and drops each one once its fade is
        /// complete.
        /// </summary>
        protected List<PlainTextMenuItem> fadingMenuItems;

        private Rectangle menuBackgroundRectangle;
        private Texture2D plainBlack;

        /// <summary>
        /// Index into items; CurrentPage is worked out from it rather than stored.
        /// </summary>
        private int selected;

        private Color selectedColor;
        private Color unselectedColor;

        /// <summary>
        /// Widest line of any item on any page, so the background keeps the same width across
        /// pages; 0 when the menu is empty.
        /// </summary>
        public float Width
        {
            get
            {
                float width = 0;

                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i].Name.MaxLineWidth > width)
                    {
                        width = items[i].Name.MaxLineWidth;
                    }
                }

                return width;
            }
        }

        /// <summary>
        /// Sums heights over the current page only; the index check lets a partial last page add
        /// fewer items.
        /// </summary>
        public float PageHeight
        {
            get
            {
                float height = 0;

                for (int i = CurrentPage * itemsPerPage; i < (CurrentPage + 1) * itemsPerPage; i++)
                {
                    if (i < items.Count)
                    {
                        height += items[i].Name.Height;
                    }
                }
                
                return height; 
            }
        }

        /// <summary>
        /// With no items this indexing throws.
        /// </summary>
        public MenuItem Current 
        {
            get
            {
                return items[selected];
            }
        }
   
        /// <summary>
        /// Example: 21 items with 10 per page gives (21 - 1) / 10 + 1 = 3.
        /// </summary>
        public int Pages 
        {
            get
            {
                // Integer division toward zero gives an empty menu one page: (0 - 1) / 10 + 1 = 1.
                return (items.Count - 1) / itemsPerPage + 1;
            }
        } 

        public int CurrentPage
        {
            get
            {
                // Example: selected 23 with ten items per page is page 2.
                return selected / itemsPerPage; 
            }
        }

        public PlainTextMenu(Color selectedColor, Game parent)
            : this(selectedColor, parent, Color.White)
        { }

        public PlainTextMenu(Color selectedColor, Game parent, Color unselectedColor)
            :this(selectedColor, parent, unselectedColor, true)
        { }

        public PlainTextMenu(Color selectedColor, Game parent, Color unselectedColor, bool animate)
            :base(parent)
        {
            items = new List<PlainTextMenuItem>();
            this.selectedColor = selectedColor;
            this.unselectedColor = unselectedColor;
             
            this.isAnimated = animate;

            // A one-pixel opaque black texture, stretched over the background rectangle in Draw.
            plainBlack = new Texture2D(parent.GraphicsDevice, 1, 1);
            plainBlack.SetData<Color>(new Color[] { new Color(0f, 0f, 0f, 1f) });

            fadingMenuItems = new List<PlainTextMenuItem>();

            First();
        }

        public void AddMenuItem(IFadeable[] item, MenuItemAction action)
        {
            // Same as the three-argument form, with an empty argument array.
            AddMenuItem(item, action, new string[0]);
        }

        public void AddMenuItem(IFadeable[] item, MenuItemAction action, string[] args)
        {
            if (isAnimated)
            {
                for (int i = 0; i < item.Length; i++)
                {
                    Color tempcolor = item[i].Color;
                    // Zero alpha keeps the item invisible until a fade brings it in.
                    tempcolor.A = 0;
                    item[i].Color = tempcolor;
                }
            }

            AddItem(new PlainTextMenuItem(item, GraphicsDevice, true, action, args));

            // Only an item that lands on the current page fades in now. Example: on page 0 the
            // eleventh item has index 10, and 10 / 10 = 1, so it stays transparent until a page
            // change fades page 1 in.
            if ((items.Count - 1) / (itemsPerPage) == CurrentPage)
            {
                items[items.Count - 1].Name.FadeIn();
                fadingMenuItems.Add(items[items.Count - 1]);
            }

            // Layout must come before the background, which reads the first item's position and
            // the page height.
            SetYPositions();
            SetMenuBackGround();
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first so the text appears over it; only the current page's
            // items are drawn.
            spriteBatch.Draw(plainBlack, menuBackgroundRectangle, Color.White);

            for (int i = CurrentPage * itemsPerPage; i < (CurrentPage + 1) * itemsPerPage; i++)
            {
                if (i < items.Count)
                {
                    items[i].Draw(spriteBatch);
                }
            }
        }

        public void Next()
        {
            Next(true); 
        }

        public void Next(bool loop)
        {
            // Candidate index. The selection changes only at the end, so the page check can
            // compare the old page with the new one.
            int newSelected = selected;
            bool foundSelectable = false;

            while (!foundSelectable)
            {
                newSelected++;

                // Stepping all the way round the list back to the start ends the search, so with
                // no other selectable item the selection stays put.
                if(newSelected == selected)
                {
                    foundSelectable = true;
                }

                if (newSelected < items.Count)
                {
                    if (items[newSelected].IsSelectable)
                    {
                        foundSelectable = true;
                    }
                }
                else
                {
                    if (loop)
                    {
                        // Set to -1 so the next step lands on index 0.
                        newSelected = -1;
                    }
                    else
                    {
                        // Without looping the selection stays where it was.
                        newSelected = selected;
                        foundSelectable = true; 
                    }
                }
            }
            if (isAnimated)
            {
                // A fade only happens when the move crosses a page boundary, for example from 9 to
                // 10.
                if (newSelected / itemsPerPage != selected / itemsPerPage)
                {
                    DoPageTransistion(selected / itemsPerPage, newSelected / itemsPerPage);
                }
            }

            selected = newSelected; 
        }

        public void NextPage()
        {
            NextPage(true);
        }

        public void NextPage(bool loop)
        {
            // Example: selected 13 becomes 23 and then 20, the first item of page 2. Selectability
            // isn't checked here.
            if (CurrentPage < Pages - 1)
            {
                if (isAnimated)
                    DoPageTransistion(CurrentPage, (selected + 10) / itemsPerPage);

                selected += 10;
                selected -= selected % 10; 
            }
            else
            {
                if (loop)
                {
                    // With a single page there is nothing to fade between.
                    if (isAnimated)
                        if (Pages > 1)
                            DoPageTransistion(CurrentPage, 0);

                    First();
                }
                else
                {
                    if (isAnimated)
                        if (Pages > 1)
                            DoPageTransistion(CurrentPage, Pages - 1);

                    Last(); 
                }
            }
        }

        public void PreviousPage()
        {
            PreviousPage(true); 
        }

        public void PreviousPage(bool loop)
        {
            if (CurrentPage > 0)
            {
                if (isAnimated)
                    DoPageTransistion(CurrentPage, (selected - 10) / itemsPerPage);
                
                selected -= 10;
                // Example: selected 23 becomes 13 and then 10, the first item of page 1.
                selected -= selected % 10; 
            }
            else
            {
                if (loop)
                {
                    if (isAnimated)
                        if (Pages > 1)
                            DoPageTransistion(CurrentPage, Pages - 1);

                    // Wrapping backward lands on the first item of the last page.
                    LastPage();
                }
                else
                {
                    if (isAnimated)
                        if (Pages > 1)
                            DoPageTransistion(CurrentPage, 0);

                    First();
                }
            }
        }

        public void Previous()
        {
            Previous(true); 
        }

        public void Previous(bool loop)
        {
            int newSelected = selected;
            bool foundSelectable = false;

            while (!foundSelectable)
            {
                newSelected--;

                if (newSelected == selected)
                {
                    foundSelectable = true;
                }

                if (newSelected >= 0)
                {
                    if (items[newSelected].IsSelectable)
                    {
                        foundSelectable = true;
                    }
                }
                else
                {
                    if (loop)
                    {
                        // Set to the item count so the next step lands on the last index.
                        newSelected = items.Count;
                    }
                    else
                    {
                        // Without looping, a step past the start selects index 0.
                        newSelected = 0;
                        foundSelectable = true;
                    }
                }
            }
            if (isAnimated)
            {
                if (newSelected / itemsPerPage != selected / itemsPerPage)
                {
                    DoPageTransistion(selected / itemsPerPage, newSelected / itemsPerPage);
                }
            }

            selected = newSelected; 
        }

        public void Update()
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Only the selected item, and only if it is selectable, gets the selected colour;
                // every other item gets the unselected colour.
                if(i == selected)
                    if (items[i].IsSelectable)
                    {
                        items[i].Name.SetRGB(selectedColor);
                    }
                    else
                    {
                        items[i].Name.SetRGB(unselectedColor);
                    }
                else
                {
                    items[i].Name.SetRGB(unselectedColor);
                }
            }

            // When an item is removed here, the index steps back so the following item, now at
            // index i, is still updated.
            for (int i = 0; i < fadingMenuItems.Count; i++)
            {
                // Items whose Name has no words are neither advanced nor removed.
                if (fadingMenuItems[i].Name.WordCount > 0)
                {
                    fadingMenuItems[i].Name.UpdateFade();

                    if (fadingMenuItems[i].Name.FadeComplete)
                    {
                        fadingMenuItems.RemoveAt(i--);
                    }
                }
            }
        }

        private void DoPageTransistion(int pageFrom, int pageTo)
        {
            // Every item on the old page fades out and every item on the new page fades in, and
            // both groups join the fading list that Update advances.
            for (int i = pageFrom * itemsPerPage; i < (pageFrom + 1) * itemsPerPage; i++)
            {
                if (i < items.Count)
                {
                    items[i].Name.FadeOut();
                    fadingMenuItems.Add(items[i]);
                }
            }

            for (int i = pageTo * itemsPerPage; i < (pageTo + 1) * itemsPerPage; i++)
            {
                if (i < items.Count)
                {
                    items[i].Name.FadeIn();
                    fadingMenuItems.Add(items[i]);
                }
            }
        }

        private void First()
        {
            selected = 0; 
        }

        private void Last()
        {
            selected = items.Count - 1; 
        }

        private void LastPage()
        {
            // Example: 21 items make 3 pages, so the selection becomes 20, the first item of the
            // last page.
            selected = (Pages - 1) * itemsPerPage;
            selected -= selected%10; 
        }

        protected void SetYPositions()
        {
            // Callers run this only after adding an item; an empty menu throws.
            if (items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Each page's first item restarts at 0 and each later item sits directly below
                    // the one before, so all pages stack from the same top.
                    if (i % itemsPerPage == 0)
                    {
                        items[i].Name.Position = new Vector2(items[i].Name.Position.X, 0);
                    }
                    else
                    {
                        items[i].Name.Position = new Vector2(items[i].Name.Position.X, items[i - 1].Name.Position.Y + items[i - 1].Name.Height);
                    }
                }

                //center the page in the screen
                float difference = (720 - PageHeight) / 2;

                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Name.Position = new Vector2(items[i].Name.Position.X, difference + items[i].Name.Position.Y);
                }
            }
            else
            {
                throw new InvalidOperationException("No items in menu"); 
            }
        }

        protected void SetMenuBackGround()
        {
            // Centred on x 640 with 5 pixels of padding on each side. The top of items[0] is also
            // the top of every page, because each page starts at the same offset. Example: a width
            // of 300 gives x 485 and a background 310 wide.
            menuBackgroundRectangle = new Rectangle((640 - (int)Width / 2) - 5,
                (int)items[0].Name.Position.Y - 5, (int)Width + 10, (int)PageHeight + 10);
        }
    }
}
