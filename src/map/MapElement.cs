/*
 * Describes one kind of map tile by index, picture rectangle, hurt type and life value; Map keeps
 * one template per tile id and clones it for each placed tile.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
namespace tankTest.map
{
    class MapElement
    {
        public int index;
        public Rectangle picRectangle = new Rectangle(0, 0, 1, 1);
        public HurtType hurtType = HurtType.HealthPoint;
        public int lifeValue;

        public MapElement(int index, Rectangle picRectangle, HurtType hurtType, int lifeValue)
        {
            this.index = index;
            this.picRectangle = picRectangle;
            this.hurtType = hurtType;
            this.lifeValue = lifeValue;
        }

        /// <summary>
        /// MemberwiseClone gives the copy its own field values, so lowering one tile's lifeValue
        /// leaves the template and other tiles unchanged.
        /// </summary>
        public MapElement Clone()
        {
            return (MapElement)MemberwiseClone();
        }
    }
}
