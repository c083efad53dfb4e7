using Microsoft.Xna.Framework.Graphics;
using NorviVia.Core;
using NorviVia.Text;
using Microsoft.Xna.Framework;

namespace NorviVia.Awardments
{
    /// <summary>
    /// Represents an individual awardment and stores informtionit
    /// </summary>
    public class Awardment
    {

        /// <summary>
        /// Whether the particular awardment has been received
        /// </summary>
        private bool isAchieved;

        /// <summary>
        /// Name of the awardment
        /// </summary>
        private string name;

        /// <summary>
        /// Description of the awardemt
        /// </summary>
        private string description;

        /// <summary>
        /// Awardment score
        /// </summary>
        private int score;

        /// <summary>
        /// The awardment manager instance that created this instance
        /// </summary>
        private AwardmentManager parent;

        #region Properties

        //Whether the awardment has been received
        public bool IsAcheived
        {
            get { return isAchieved; }
            // The setter ignores false, so once achieved the flag cannot be cleared here; setting
            // true this way sends no events, unlike Award.
            set { if (value == true) { isAchieved = value; } }
        }

        //Name of the awardment
        public string Name
        {
            get { return name; }
        }

        //Description of the awardemt
        public string Description
        {
            get { return description; }
        }

        //Awardment score
        public int Score
        {
            get { return score; }
        }

        #endregion

        /// <summary>
        /// Instantiates an empty awardment instance
        /// </summary>
        public Awardment() { }

        /// <summary>
        /// Creates a new awardment instance
        /// </summary>
        /// <param name="name">Name of the new awardment</param>
        /// <param name="description">Description of the new awardment</param>
        /// <param name="score">Score value of the new awardment</param>
        /// <param name="parent">The parent AwardmentManager that created this instance</param>
        public Awardment(string name, string description, int score, AwardmentManager parent)
        {
            // Award reads parent's listeners, so the parameterless constructor leaves an instance
            // whose Award needs a parent set elsewhere.
            this.parent = parent;
            this.name = name;
            this.description = description;
            this.score = score;
            this.isAchieved = false; //mark this awardment as not acheived initially
        }


        /// <summary>
        /// Gets the FadeableBox[] object to render to screen for debuging
        /// </summary>
        /// <param name="spriteFont">The sprite to use when parsing the fadeable text and to draw the model</param>
        /// <returns>Returns a FadeableBox[] object to render with</returns>
        public IFadeable[] GetDisplay(SpriteFont spriteFont)
        {
            // Achieved shows the score in lime; otherwise "--" in tomato.
            if (isAchieved == true)
            {
                return FadeableBox.Parse(name + " : " + description + " : " + score.ToString(),
                        spriteFont, Color.Lime);
            }

            else
            {
                return FadeableBox.Parse(name + " : " + description + " : " + "--",
                        spriteFont, Color.Tomato);
            }
        }

        /// <summary>
        /// Grants the awardment, marks the awardment as gained, and sends out a request or message dispatch
        /// to all registered awardment event reciever instances
        /// </summary>
        public void Award()
        {
            //if not already acheived
            if (isAchieved == false)
            {
                //mark as achieved
                isAchieved = true;

                //dispatch message via callback
                foreach (IAwardEventListener r in parent.EventListeners.Values)
                {
                    //throw message to recievers
                    r.AwardGained(name + " - " + score.ToString());
                }
            }
        }

    }
}
