using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using NorviVia.Core;

namespace NorviVia.Menus
{
    /// <summary>
    /// Menu for paging through display-only text: each Next or Previous moves a whole page, and no
    /// item is highlighted.
    /// </summary>
    public class PagedDisplayMenu : PlainTextMenu
    {
        public PagedDisplayMenu(Game parent)
            :base(Color.White, parent)
        { }

        public void AddMenuItem(IFadeable[] item)
        {
            if (isAnimated)
            {
                for (int i = 0; i < item.Length; i++)
                {
                    Color tempcolor = item[i].Color;
                    tempcolor.A = 0;
                    item[i].Color = tempcolor;
                }
            }

            // Items carry no action, since this menu only pages through content.
            AddItem(new PlainTextMenuItem(item, GraphicsDevice, true, (MenuItemAction)null));

            if ((items.Count - 1) / (itemsPerPage) == CurrentPage)
            {
                items[items.Count - 1].Name.FadeIn();
                fadingMenuItems.Add(items[items.Count - 1]);
            }

            SetYPositions();
            SetMenuBackGround();
        }

        /// <summary>
        /// Advances to the next page whether there is a next page or not. 
        /// </summary>
        public new void Next()
        {
            Next(true);
        }

        /// <summary>
        /// Advances to the next page. 
        /// </summary>
        /// <param name="loop">If set to true, menu will loop to first page when it gets to the end.
        /// If false, will stop at last page.</param>
        public new void Next(bool loop)
        {
            NextPage(loop); 
        }

        /// <summary>
        /// Advances to the Previous page whether there is a Previous page or not. 
        /// </summary>
        public new void Previous()
        {
            Previous(true);
        }

        /// <summary>
        /// Advances to the Previous page. 
        /// </summary>
        /// <param name="loop">If set to true, menu will loop to last page when it gets to the beginning.
        /// If false, will stop at first page.</param>
        public new void Previous(bool loop)
        {
            PreviousPage(loop);
        }

        /// <summary>
        /// Updates after-effects of menu selection. 
        /// </summary>
        public new void Update()
        {
            for (int i = 0; i < fadingMenuItems.Count; i++)
            {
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
    }
}
